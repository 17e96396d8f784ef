/*
 * Logs a user in by posting form fields to the server and treating an empty status in the JSON
 * reply as success. On success it stores the user name and a login flag in both the persisted
 * application properties and the static App fields. It then sends a device log record without
 * waiting for it and replaces the main page with RootPage. On failure it shows the status text in
 * an alert. The busy spinner and login button are set by the click handler and reset by LoginAsync
 * on both outcomes.
 */
using AppAviationForm.Views;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using Plugin.DeviceInfo.Abstractions;
using Plugin.Toasts;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages.FAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        public Login()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // This makes sure a TargetUrl property exists, copying App.TargetUrl when none is
            // stored. Nothing is saved here, so the value lasts on disk only once
            // SavePropertiesAsync runs later.
            if (Application.Current.Properties.ContainsKey("TargetUrl"))
            {
                TargetUrlText.Text = Application.Current.Properties["TargetUrl"].ToString();
            }
            else
            {
                Application.Current.Properties["TargetUrl"] = App.TargetUrl;
                TargetUrlText.Text = Application.Current.Properties["TargetUrl"].ToString();
            }
        }

        /// <summary>
        /// This shows the spinner and disables the button so the login cannot be sent twice. Both
        /// branches call LoginAsync, which is async void, so this handler returns without waiting
        /// and LoginAsync must reset these controls itself.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            Loading.IsVisible = true;
            Loading.IsEnabled = true;
            Loading.IsRunning = true;
            IsBusy = true;
            LoginBut.IsEnabled = false;

            if (Application.Current.Properties.ContainsKey("TargetUrl") == false)
            {
                Application.Current.Properties["TargetUrl"] = App.TargetUrl;

                LoginAsync(UserName.Text, Pass.Text);
            }
            else
            {
                LoginAsync(UserName.Text, Pass.Text);
            }
        }

        public async void LoginAsync(string userName, string password)
        {
            var keyValues = new List<KeyValuePair<string, string>>
             {
                 new KeyValuePair<string, string>("UserName", userName),
                 new KeyValuePair<string, string>("Password", password),
                 new KeyValuePair<string, string>("RememberMe", "false"),
             };

            // The login URL is built from the static App.TargetUrlH scheme and App.TargetUrl host,
            // while SubmitUserLog reads the host from the stored TargetUrl property.
            var request = new HttpRequestMessage(HttpMethod.Post, App.TargetUrlH + "://" + App.TargetUrl + "/Account/LoginExt")
            {
                Content = new FormUrlEncodedContent(keyValues)
            };

            // Any failure, such as a network error, a bad response or a null userData, puts the
            // exception message into status, so the alert branch shows it.
            string status;
            try
            {
                var client = new HttpClient();
                var response = await client.SendAsync(request);

                var content = await response.Content.ReadAsStringAsync();
                var userData = JsonConvert.DeserializeObject<AppAutomationForm.ResultLogin>(content);
                status = userData.status;
            }
            catch (Exception ex)
            {
                status = ex.Message;
            }

            // Only an exact empty string counts as success, and any other status text is treated
            // as an error message.
            if (status == "")
            {
                Application.Current.Properties["UserName"] = userName;
                await Application.Current.SavePropertiesAsync();

                Application.Current.Properties["IsLogin"] = "1";
                await Application.Current.SavePropertiesAsync();

                App.UserName = userName;
                App.IsLogin = true;

                // This is fire-and-forget with an empty token. A failure here cannot block the
                // login, because SubmitUserLog catches every exception.
                SubmitUserLog("",userName);

                Loading.IsVisible = false;
                Loading.IsEnabled = false;
                Loading.IsRunning = false;
                LoginBut.IsEnabled = true;

                // Replacing MainPage rather than pushing a page leaves the login page out of the
                // new navigation stack.
                Application.Current.MainPage = new NavigationPage(new RootPage());
            }
            else
            {
                Loading.IsVisible = false;
                Loading.IsEnabled = false;
                Loading.IsRunning =false;
                LoginBut.IsEnabled = true;
                await DisplayAlert("خطا", status, "بستن");
            }
        }

        /// <summary>
        /// This posts a UserLog record as JSON to /api/UserLogs on the stored host. The device Id
        /// goes in DeviceSerialNo and the device Model goes in DeviceIMEI.
        /// </summary>
        private async void SubmitUserLog(string token,string UserName)
        {
            try
            {
                var CurDevice = CrossDeviceInfo.Current;

                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string Url = App.TargetUrlH + "://" + TargetIP + "/api/UserLogs";

                UserLog NewRec = new UserLog();
                NewRec.CreatedDate = DateTime.Now;
                NewRec.DeviceSerialNo = CurDevice.Id;
                NewRec.DeviceIMEI = CurDevice.Model; 
                NewRec.UserName = UserName;
                NewRec.TokenFCM = token;

                string json = JsonConvert.SerializeObject(NewRec);
                HttpContent content =new StringContent(json, Encoding.UTF8, "application/json");
                var client = new HttpClient();
                HttpResponseMessage response = await client.PostAsync(Url, content);
                var contents = await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The notifier is looked up and called on the main thread, so this can be called from
        /// background code.
        /// </summary>
        void ToastMessage(string title, string description)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var notifier = Xamarin.Forms.DependencyService.Get<IToastNotificator>();
                var options = new NotificationOptions()
                {
                    Title = title,
                    Description = description
                };
                await notifier.Notify(options);
            });
        }

        /// <summary>
        /// PushAsync needs this page to be hosted inside a NavigationPage.
        /// </summary>
        private async void ButtonForgot_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ForgotByMailPage());
        }

        private async void ToolbarItemSetting_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new  SettingPage());
        }
    }
}

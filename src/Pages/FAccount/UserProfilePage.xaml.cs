/*
 * Shows the signed-in user's profile and posts edits back to the server. When the page appears, it
 * fetches the record for App.UserName from the AspNetUserSingle endpoint and makes it the binding
 * context, so the XAML fields fill from it. The update button checks that FirstName, LastName and
 * NicName are filled in. SubmitUserProfile then posts them as JSON to UpdateUserProfile and
 * returns the response text, or "Error" on an exception. Both requests build their address from
 * App.TargetUrlH and the "TargetUrl" entry in Application.Current.Properties, which must already
 * be stored.
 */
using AppAviationForm.Models.ViewModel;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages.FAccount
{
    public partial class UserProfilePage : ContentPage
    {
        public UserProfilePage()
        {
            InitializeComponent();
        }
        private async void chklogin()
        {
            if (!Xamarin.Forms.Application.Current.Properties.ContainsKey("IsLogin"))
            {

            }
            else
            {
                if (Xamarin.Forms.Application.Current.Properties["IsLogin"].ToString() == "1")
                {

                }
            }
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Any exception while loading is caught here, such as a missing "TargetUrl" key or
                // a failed request, and the page keeps its previous binding context.
                BindingContext = await LoadUser(App.UserName);
            }
            catch (Exception ex)
            {
            }
        }
        public async void aaa(string UserName)
        {
        }
        private async Task<AspNetUsersVM> LoadUser(string UserName)
        {

            var client = new HttpClient();
            string TargetIP = Xamarin.Forms.Application.Current.Properties["TargetUrl"].ToString();

            string Url = App.TargetUrlH + "://" + TargetIP + "/api/AspNetUserSingle?UserName=" + UserName;

            var response = await client.GetStringAsync(Url);

            AspNetUsersVM user = JsonConvert.DeserializeObject<AspNetUsersVM>(response);


            if (user.ImageUrl != null)
            {
                user.ImageUrl = App.TargetUrlH + "://" + TargetIP + user.ImageUrl;
            }
            else
            {
                user.ImageUrl = App.TargetUrlH + "://" + TargetIP + "/Images/user.png";
            }
            return user;
        }

        private async void BTNUpdateProfile_Clicked(object sender, EventArgs e)
        {

            // Validation stops at the first empty field and shows an alert, so the request is sent
            // only when all three fields are filled. UserName is not checked.
            if (FirstName.Text == null || FirstName.Text == "")
            {
                await DisplayAlert("خطا", "نام را وارد کنید ", "تائید");
                return;
            }
            if (LastName.Text == null || LastName.Text == "")
            {
                await DisplayAlert("خطا", "نام خانوادگی را وارد کنید ", "تائید");
                return;
            }
            if (NicName.Text == null || NicName.Text == "")
            {
                await DisplayAlert("خطا", "نام جهت نمایش را وارد کنید ", "تائید");
                return;
            }
            string result = await SubmitUserProfile(UserName.Text, FirstName.Text, LastName.Text, NicName.Text);
            // An empty response body, or "Error" when the request failed, counts as failure. Any
            // other text shows the success alert and returns to the root page.
            if (result != "" && result != "Error")
            {
                await DisplayAlert("تائید", "پروفایل ثبت شد ", "OK");
                await Navigation.PopToRootAsync();
                return;
            }
            else
            {
                await DisplayAlert("خطا", "خطا در ثبت ", "OK");
                return;
            }
        }
        /// <summary>
        /// The Loading1 indicator is shown for the whole request and hidden on both the success and
        /// the exception path. The response body is returned whatever the HTTP status.
        /// </summary>
        private async Task<string> SubmitUserProfile(string UserName, string FirstName, string LastName, string NicName)
        {
            try
            {
                Loading1.IsVisible = true;
                Loading1.IsRunning = true;
                Loading1.IsEnabled = true;

                string TargetIP = Xamarin.Forms.Application.Current.Properties["TargetUrl"].ToString();
                Console.WriteLine("UpdateUserProfile");
                string Url = App.TargetUrlH + "://" + TargetIP + "/api/UpdateUserProfile?UserName=" + UserName;
                // Only the four edited fields are set, and the other properties of the new object
                // keep their defaults.
                AspNetUsersVM NewRec = new AspNetUsersVM();
                NewRec.UserName = UserName;
                NewRec.LastName = LastName;
                NewRec.FirstName = FirstName;
                NewRec.NicName = NicName;


                var json = JsonConvert.SerializeObject(NewRec);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var client = new HttpClient();
                var response = await client.PostAsync(string.Format(Url), content);


                string contents = await response.Content.ReadAsStringAsync();


                Loading1.IsVisible = false;
                Loading1.IsRunning = false;
                Loading1.IsEnabled = false;

                return contents;
            }
            catch (Exception ex)
            {
                Loading1.IsVisible = false;
                Loading1.IsRunning = false;
                Loading1.IsEnabled = false;
                // After the message is shown, the "Error" value makes BTNUpdateProfile_Clicked
                // show its own failure alert as well.
                await DisplayAlert("OK", "Error: " + ex.Message, "OK");
                return "Error";
            }
        }
    }
}

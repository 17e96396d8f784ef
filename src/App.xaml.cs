/*
 * When the device is online, sets up the app on start: it fills missing persistent Properties keys
 * with defaults, loads saved values into static fields, builds the root page and subscribes to
 * Firebase push events. The static fields are shared state that other pages read and write
 * directly; FullScreenScanning, for example, uses UserName, TargetUrl and the two barcode fields.
 * Each token refresh calls SubmitUserLog, which posts the token, user name and device details to
 * the server's UserLogs endpoint. The IsFirstUse key must be seeded before GetMainPage runs,
 * because GetMainPage reads that key without checking that it exists.
 */
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppAviationForm.Controls;
using AppAviationForm.Services;
using Plugin.DownloadManager.Abstractions;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.DeviceInfo.Abstractions;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

namespace AppAviationForm
{
    public partial class App : Application
    {
        public static Xamarin.Forms.MasterDetailPage MasterDetailPage;
        public static int pageSize = 20;
        public static bool NoLogin = true;
        public static bool IsLogin = false;
        public static bool IsOnline = false;
        public static bool IsSysAdmin = false;
        public static int? CompanyID = 0;
        public static int? RespondTypeID { get; set; }
        public static string UserName = null;
        public static string UserNF { get; set; }
        public static string PIMGContentURL = null;

        public static int? SLCSemat_PerssonID { get; set; }

        public static string SendToID = "";
        public static string SendTo = "";
        public static string SendTo_CCID = "";
        public static string SendTo_CC = "";

        /// <summary>
        /// Default server host, stored on first launch; on later launches the constructor replaces
        /// it with the stored value, so a saved host takes precedence.
        /// </summary>
        public static string TargetUrl = "worktrack.example";
        public static string TargetUrlH = "http";
        /// <summary>
        /// U_BarCode and T_BarCode hold the scanned user and task codes between scans; an empty
        /// string means that code has not been scanned yet.
        /// </summary>
        public static string U_BarCode = "";
        public static string T_BarCode = "";

        RootPage mPage;
        GeneralCode GeneralCode = new GeneralCode();

        public App()
        {
            // When offline at construction, only the alert page is shown. Component setup,
            // property seeding and push subscriptions are all skipped, so every static field keeps
            // its initializer value.
            if (!CrossConnectivity.Current.IsConnected)
            {
                MainPage = new Pages.AlertPage();
            }
            else
            {
                InitializeComponent();

                // TOKEN is reset on every launch, while the keys below are written only when
                // absent, so their values persist across launches.
                Application.Current.Properties["TOKEN"] = "";
                NavigationPage.SetHasNavigationBar(this, false);

                if (!Application.Current.Properties.ContainsKey("BadgeCnt"))
                {
                    Application.Current.Properties["BadgeCnt"] = "23";
                }
                if (!Application.Current.Properties.ContainsKey("IsFirstUse"))
                {
                    Application.Current.Properties["IsFirstUse"] = true;
                }
                if (!Application.Current.Properties.ContainsKey("UserName"))
                {
                    // A stored null leaves the static UserName at null, the same as a missing key.
                    Application.Current.Properties["UserName"] = null;
                }
                else
                {
                    if (Application.Current.Properties["UserName"] != null)
                    {
                        UserName = Application.Current.Properties["UserName"].ToString();
                    }
                }
                if (Application.Current.Properties.ContainsKey("CompanyID"))
                {
                    // Convert.ToInt32 accepts either a stored integer or a numeric string;
                    // CompanyID stays 0 when the key is absent.
                    CompanyID = System.Convert.ToInt32(Application.Current.Properties["CompanyID"]);
                }
                if (!Application.Current.Properties.ContainsKey("SLCSemat_PerssonID"))
                {
                    Application.Current.Properties["SLCSemat_PerssonID"] = "0";
                }

                if (!Application.Current.Properties.ContainsKey("TargetUrl"))
                {
                    Application.Current.Properties["TargetUrl"] = TargetUrl;
                }
                else
                {
                    TargetUrl = Application.Current.Properties["TargetUrl"].ToString();
                }

                // This key is only seeded here; the static TargetUrlH is not reloaded from it, and
                // SubmitUserLog reads the static field.
                if (!Application.Current.Properties.ContainsKey("TargetUrlH"))
                {
                    Application.Current.Properties["TargetUrlH"] = TargetUrlH;
                }



                if (!Application.Current.Properties.ContainsKey("IsLogin"))
                {
                    Application.Current.Properties["IsLogin"] = "0";
                }


                // Relies on IsFirstUse having been seeded above; GetMainPage indexes that key
                // directly.
                MainPage = GetMainPage();
                MainPage.SetValue(NavigationPage.BarTextColorProperty, Color.White);

                // The log uses whatever UserName holds when the token arrives, which can be null
                // if no name has been stored.
                CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
                {
                    System.Diagnostics.Debug.WriteLine($"TOKEN REC: {p.Token}");
                    SubmitUserLog(p.Token, UserName);
                };
                System.Diagnostics.Debug.WriteLine($"TOKEN: {CrossFirebasePushNotification.Current.Token}");


                CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
                {
                    try
                    {

                        System.Diagnostics.Debug.WriteLine("Received");

                        if (p.Data.ContainsKey("body"))
                        {

                            Device.BeginInvokeOnMainThread(() =>
                            {

                            });
                        }

                    }
                    catch (System.Exception)
                    {

                    }



                };
                CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
                {
                    System.Diagnostics.Debug.WriteLine("Opened");
                    foreach (var data in p.Data)
                    {
                        System.Diagnostics.Debug.WriteLine($"{data.Key} : {data.Value}");
                    }
                    if (!string.IsNullOrEmpty(p.Identifier))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {

                        });
                    }
                    else if (p.Data.ContainsKey("color"))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {

                        });
                    }
                    else if (p.Data.ContainsKey("aps.alert.title"))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {

                        });
                    }
                };
                // Logs the action payload only when an action identifier is present.
                CrossFirebasePushNotification.Current.OnNotificationAction += (s, p) =>
                {
                    System.Diagnostics.Debug.WriteLine("Action");

                    if (!string.IsNullOrEmpty(p.Identifier))
                    {
                        System.Diagnostics.Debug.WriteLine($"ActionId: {p.Identifier}");
                        foreach (var data in p.Data)
                        {
                            System.Diagnostics.Debug.WriteLine($"{data.Key} : {data.Value}");
                        }
                    }
                };
                CrossFirebasePushNotification.Current.OnNotificationDeleted += (s, p) =>
                {
                    System.Diagnostics.Debug.WriteLine("Dismissed");
                };
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it or observe its outcome; each call creates its own
        /// HttpClient and posts a single record.
        /// </summary>
        async void SubmitUserLog(string token, string UserName)
        {
            try
            {
                IDeviceInfo CurDevice = CrossDeviceInfo.Current;
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string Url = TargetUrlH + "://" + TargetIP + "/api/UserLogs";
                UserLog NewRec = new UserLog();
                NewRec.CreatedDate = System.DateTime.Now;
                NewRec.DeviceSerialNo = CurDevice.Id;
                // DeviceIMEI receives the device model string, not an IMEI.
                NewRec.DeviceIMEI = CurDevice.Model;
                NewRec.UserName = UserName;
                NewRec.TokenFCM = token;
                var json = JsonConvert.SerializeObject(NewRec);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                HttpClient client = new HttpClient();
                var response = await client.PostAsync(Url, content);
                var contents = await response.Content.ReadAsStringAsync();

            }
            catch (System.Exception ex)
            {

            }

        }

        public static Page GetMainPage()
        {
            // The stored value may be a bool or a string; ToString followed by ToBoolean parses
            // "True"/"False" in either case.
            bool IsFirstUse = System.Convert.ToBoolean(Application.Current.Properties["IsFirstUse"].ToString());
            return new RootPage(IsFirstUse);
        }

        protected override void OnStart()
        {
            // Handle when your app starts


        }

        protected override void OnSleep()
        {

            System.Diagnostics.Debug.WriteLine("OnSleep");
        }

        protected override void OnResume()
        {

            System.Diagnostics.Debug.WriteLine("OnResume");

        }
    }
}

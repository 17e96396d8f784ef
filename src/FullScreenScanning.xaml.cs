/*
 * Scanner page that pairs a user barcode (prefix "U_") with a task barcode (prefix "T_"),
 * collected in either order across separate scans into the App static fields. After each accepted
 * scan, CheckStartServer runs; once both codes are present, it strips their leading zeros, posts
 * them with the user name to the SubmitUserTask endpoint, shows a result message and clears both
 * codes so a new pair can start. Leaving the page stops scanning.
 */
using AppAviationForm.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;

namespace AppAviationForm
{
    public partial class FullScreenScanning : ZXing.Net.Mobile.Forms.ZXingScannerPage
    {
        public FullScreenScanning()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Enables scanning only when camera permission is already granted or is granted by the
        /// request.
        /// </summary>
        async void PermisionCamCheck()
        {
            var cameraStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
            if (cameraStatus != PermissionStatus.Granted)
            {

                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
                cameraStatus = results[Permission.Camera];

                IsScanning = cameraStatus == PermissionStatus.Granted;

            }
            else
            {
                IsScanning = true;
            }
        }
        public void Handle_OnScanResult(ZXing.Result result)
        {
            string ReadBarCode = result.Text;
            // Codes of two characters or fewer are ignored. A second code of the same kind is also
            // ignored while one is pending, so the first scan of each kind is kept.
            if (ReadBarCode.Length>2)
            {
                String prefix = ReadBarCode.Substring(0, 2);
                if ((prefix == "U_")&&(App.U_BarCode==""))
                {
                    // Replace removes every "U_" in the text, not only the prefix: "U_12U_3"
                    // becomes "123".
                    App.U_BarCode = ReadBarCode.Replace("U_", "");
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert("بارکد کاربر", ReadBarCode, "OK");
                    });
                    // Called after either kind, so the submission fires on whichever code arrives
                    // second.
                    CheckStartServer();
                }
                if ((prefix == "T_") && (App.T_BarCode == ""))
                {
                    App.T_BarCode = ReadBarCode.Replace("T_", "");
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert("بارکد وظیفه", ReadBarCode, "OK");
                    });
                    CheckStartServer();
                }
            }
        }
        public void CheckStartServer()
        {
            if ((App.T_BarCode != "") && (App.U_BarCode != ""))
            {
                // Finds the first non-zero character: "00420" gives index 2 and "420". With all
                // zeros, the loop never breaks, the index stays 0, and "000" is kept whole.
                int startIndex = 0;
                int k = 0;
                foreach (char c in App.T_BarCode)
                {
                    if (c != '0')
                    {
                        startIndex = k;
                        break;
                    }
                    k++;
                }

                int startIndex2 = 0;
                int k2 = 0;
                foreach (char c in App.U_BarCode)
                {
                    if (c != '0')
                    {
                        startIndex2 = k2;
                        break;
                    }
                    k2++;
                }


                String FT_BarCode = App.T_BarCode.Substring(startIndex, App.T_BarCode.Length - startIndex);
                String FU_BarCode = App.U_BarCode.Substring(startIndex2, App.U_BarCode.Length - startIndex2);
                // Blocks this handler until the HTTP response or an exception returns.
                String ReadBarCode = PostUserTask(App.UserName, FT_BarCode, FU_BarCode);

                string Restxt = "خطا در ثبت";
                // The "End" test runs last, so a response containing both words shows the end
                // message; a null response or one with neither word shows the error message.
                if (ReadBarCode != null && ReadBarCode.Contains("Start"))
                {
                    Restxt = "فعالیت شروع شد";
                }
                if (ReadBarCode != null && ReadBarCode.Contains("End"))
                {
                    Restxt = "فعالیت پایان یافت";
                }
                // Both codes are cleared whatever the outcome, so after a failed post the user
                // must rescan both.
                App.U_BarCode = "";
                App.T_BarCode = "";
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("نتیجه ثبت", Restxt, "OK");
                });
            }
        }

        public String PostUserTask(string UserName, string T_BarCode, string U_BarCode)
        {
            
                using var client = new HttpClient();
                try
                {
                    // Each value is URL-escaped, and null becomes an empty string; the request has
                    // no body, and all data travels in the query string.
                    var parameters = "?UserName=" + Uri.EscapeDataString(UserName ?? "") + "&T_BarCode=" + Uri.EscapeDataString(T_BarCode ?? "") + "&U_BarCode=" + Uri.EscapeDataString(U_BarCode ?? "");
                    // Always uses the http scheme with the static host, independent of TargetUrlH.
                    var Url = "http://" + App.TargetUrl + "/api/SubmitUserTask" + parameters;
                    HttpResponseMessage response = client.PostAsync(Url, null).Result;
                    // The body is returned even for a non-success status; null comes back only
                    // when an exception is thrown.
                    string strJson = response.Content.ReadAsStringAsync().Result;

                    return strJson;

                }
                catch (Exception ex)
                {

                    return null;
                }
            
        }



        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsScanning = false;
        }

    }



}

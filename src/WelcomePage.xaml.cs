/*
 * Start page that hides the navigation bar and asks for camera permission when it is not already
 * granted. Each time the page appears, it compares the app assembly's version with the Android
 * version the server returns, and shows a download popup when they differ. Its buttons open the
 * scanning page or the login page, and one clears the two app-wide barcode values.
 */
using System;
using System.Reflection;

using Xamarin.Forms;

namespace AppAviationForm
{
	public partial class WelcomePage : ContentPage
	{
        Controls.GeneralCode GeneralCode = new Controls.GeneralCode();
		public WelcomePage()
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);
            PermisionCamCheck();
		}

        private async void PermisionCamCheck()
        {
            var cameraStatus = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
            // The permission request is made only when the camera is not already granted.
            if (cameraStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Camera);
                cameraStatus = results[Plugin.Permissions.Abstractions.Permission.Camera];
            }
        }

        protected override void OnAppearing()
        {
            CheckVersion();
        }
        private async void CheckVersion()
        {
            try
            {
                System.Reflection.Assembly assembly = typeof(AboutPage).GetTypeInfo().Assembly;
                string appnameandversion = assembly.FullName; //get app name and version             
                var splitString = appnameandversion.Split(',');// split   
                var splitIntoVersion = splitString[1];
                var numversion = splitIntoVersion.Split('=');
                string CurrentVersion = numversion[1];
                string response = await GeneralCode.GetApiData("AppMobilesByAppName?AppName=AUT");
                var appMobile = Newtonsoft.Json.JsonConvert.DeserializeObject<AppAviationForm.AppMobile>(response);
                string ServerVersion = appMobile.AndroidVer;
                if (CurrentVersion != ServerVersion)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.PushAsync(new AppAviationForm.Pages.DownloadNewVerPage());
                }
            }
            catch (Exception ex)
            {
            }
        }
        public async void OnWalkthroughButtonTapped(object sender, EventArgs e)
		{                       
            await Navigation.PushAsync(new FullScreenScanning());
        }

        public async void OnBrowseSamplesButtonTapped(object sender, EventArgs e)
		{            
            await Navigation.PushAsync(new AppAviationForm.Pages.FAccount.Login());
        }

		async void OnCloseButtonClicked(object sender, EventArgs args)
        {
		}
        private void ResetBarCode_Clicked(object sender, EventArgs e)
        {
            // Empties both barcode fields held on App.
            App.U_BarCode = "";
            App.T_BarCode = "";
        }
    }
}

/*
 * Lets the user switch the server host between two fixed values and clear stored app properties.
 * Each toggle of the switch flips the host based on the text field's current value. It writes the
 * new host to App.TargetUrl and the TargetUrl property, marks the user logged out and restarts at
 * Login.
 */
using System;

using Xamarin.Forms;

using AppAviationForm.Pages.FAccount;
using XF.Material.Forms.Views;

namespace AppAviationForm.Views
{
    public partial class SettingPage : ContentPage
    {
        bool IsChecked = false;
        public SettingPage()
        {
            InitializeComponent();
            TargetUrl.Text = App.TargetUrl;
            TargetUrlSwitch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                // The branch follows the field's text, not the switch state. Any text other than
                // the first host, including one typed by hand, selects that first host.
                if (TargetUrl.Text == "192.168.2.7")
                {
                    TargetUrl.Text = "appserver.example";
                    App.TargetUrl = "appserver.example";
                    Application.Current.Properties["TargetUrl"] = "appserver.example";
                    Application.Current.Properties["IsLogin"] = "0";
                    Application.Current.MainPage = new MaterialNavigationPage(new Login());

                }
                else
                {
                    TargetUrl.Text = "192.168.2.7";
                    App.TargetUrl = "192.168.2.7";
                    Application.Current.Properties["TargetUrl"] = "192.168.2.7";
                    Application.Current.Properties["IsLogin"] = "0";
                    Application.Current.MainPage = new MaterialNavigationPage(new Login());
                }
            };
        }

        async void ClearCache_Clicked(object sender, System.EventArgs e)
        {
            bool answer = await DisplayAlert("پاک کردن catch?", "آیا Catch پاک شود", "بله", "خیر");
            if (answer)
            {
                // Removes every key, including TargetUrl and the login values, without restarting
                // the app. KTBL reads TargetUrl from these properties directly.
                Application.Current.Properties.Clear();
            }
        }

    }
}

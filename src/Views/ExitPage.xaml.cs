/*
 * Logs the user out when the exit button is tapped. The stored login entries in the application
 * properties are set to null and the static login flag is cleared, then the app restarts at a
 * welcome page.
 */
using System;
using Xamarin.Forms;
using AppAviationForm.Controls;

namespace AppAviationForm.Views
{
    public partial class ExitPage : ContentPage
    {
        GeneralCode GeneralCode = new GeneralCode();
        public ExitPage()
        {
            InitializeComponent();
        }

        private async void Exit1_Clicked(object sender, EventArgs e)
        {
            Application.Current.Properties["UserName"] = null;
            Application.Current.Properties["Password"] = null;
            Application.Current.Properties["IsLogin"] = null;
            Application.Current.Properties["SLCSemat_PerssonID"] = null;
            App.IsLogin = false;
            try
            {
                // If popping throws, the exception is swallowed and MainPage is not replaced, even
                // though the login values above are already cleared.
                await Navigation.PopToRootAsync();
                Application.Current.MainPage = new NavigationPage(new WelcomePage());
            }
            catch (Exception)
            {

            }
        }
    }
}

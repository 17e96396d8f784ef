/*
 * Content page loaded from XAML whose only behavior is showing a fixed alert when an item is
 * tapped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class Settings : ContentPage
    {
        public Settings()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Sender and event data are ignored, so every tap shows the same alert.
        /// </summary>
        public void OnItemTapped(object sender, System.EventArgs e)
        {
            DisplayAlert("Item Tapped", "YEAH", "OK");
        }
    }
}

using Xamarin.Forms;

namespace AppAviationForm.Pages
{
    /// <summary>
    /// Shown instead of the app when the device has no internet connection.
    /// </summary>
    public partial class AlertPage : ContentPage
    {
        public AlertPage()
        {
            InitializeComponent();
        }
    }
}

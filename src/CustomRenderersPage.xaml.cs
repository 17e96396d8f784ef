/*
 * Code-behind for a content page that does nothing beyond loading its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class CustomRenderersPage : ContentPage
    {
        public CustomRenderersPage()
        {
            InitializeComponent();
        }
    }
}

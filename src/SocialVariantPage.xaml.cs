/*
 * Page loaded from XAML whose bindings resolve against a new SocialViewModel created for each page
 * instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppAviationForm.ViewModels.Social;

namespace AppAviationForm
{
    public partial class SocialVariantPage : ContentPage
    {
        public SocialVariantPage()
        {
            InitializeComponent();
            BindingContext = new SocialViewModel();
        }
    }
}

/*
 * Code-behind for a content page whose entire layout comes from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class CommonViewsPage : ContentPage
    {
        public CommonViewsPage()
        {
            InitializeComponent();


        }
    }
}

/*
 * Shows a web view whose source is the link string passed to the constructor.
 */
using Xamarin.Forms;

namespace AppAviationForm
{
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage(string sourcelink)
        {
            InitializeComponent();
            Web1.Source = sourcelink;
        }
    }
}

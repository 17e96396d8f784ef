using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class FirstUsePage : ContentPage
    {
        public FirstUsePage()
        {
            InitializeComponent();

            // Set as soon as the page is built, so leaving early still counts as seen; App reads
            // this key at start.
            Application.Current.Properties["IsFirstUse"] = false;
        }
    }
}

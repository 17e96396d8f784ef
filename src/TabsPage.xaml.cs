/*
 * Tabbed page whose tabs and layout are loaded entirely from XAML.
 */
using Xamarin.Forms;


namespace AppAviationForm
{
    public partial class TabsPage : TabbedPage
    {
        public TabsPage()
        {
            InitializeComponent();

        }
    }
}

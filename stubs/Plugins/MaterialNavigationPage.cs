// Stand-in for the XF.Material package (not served by any registry): only the members the app calls.
using Xamarin.Forms;

namespace XF.Material.Forms.Views
{
    public class MaterialNavigationPage : NavigationPage
    {
        public MaterialNavigationPage(Page root) : base(root) { }
    }
}

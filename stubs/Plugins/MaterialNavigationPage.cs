// Stand-in for the XF.Material package (not served by any registry): only the members the app calls.
using Xamarin.Forms;

namespace XF.Material.Forms.Views
{
    public class MaterialNavigationPage : NavigationPage
    {
        public MaterialNavigationPage(Page root) : base(root) { }
    }
}

// The app has these usings but calls nothing in them.
namespace XF.Material.Forms.Models { static class Unused { } }
namespace XF.Material.Forms.Resources { static class Unused { } }
namespace XF.Material.Forms.UI.Dialogs { static class Unused { } }
namespace XF.Material.Forms.UI.Dialogs.Configurations { static class Unused { } }

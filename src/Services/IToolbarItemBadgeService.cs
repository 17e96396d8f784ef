 /*
  * Contract for showing a text badge with chosen colors on a page's toolbar item.
  */
 using Xamarin.Forms;

namespace AppAviationForm.Services
{
    public interface IToolbarItemBadgeService
    {
        void SetBadge(Page page, ToolbarItem item, string value, Color backgroundColor, Color textColor);
    }
}

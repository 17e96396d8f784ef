/*
 * A ContentPage whose constructor sets only the title shown above it.
 */
using Xamarin.Forms;

namespace AppAviationForm.Pages.FMessage
{
    public class GetMessageContent : ContentPage
    {
        public GetMessageContent()
        {
            Title = "پیوست";
        }
    }
}

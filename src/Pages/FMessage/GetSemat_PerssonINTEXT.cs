/*
 * A ContentPage whose constructor sets just the title shown above it.
 */
using Xamarin.Forms;

namespace AppAviationForm.Pages.FMessage
{
    public class GetSemat_PerssonINTEXT : ContentPage
    {
        public GetSemat_PerssonINTEXT()
        {
            Title = "انتخاب گیرنده";
        }
    }
}

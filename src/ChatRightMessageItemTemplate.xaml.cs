/*
 * Loads another reusable ContentView; everything it shows is declared in its XAML.
 */
using Xamarin.Forms;

namespace AppAviationForm
{
    public partial class ChatRightMessageItemTemplate : ContentView
    {
        public ChatRightMessageItemTemplate()
        {
            InitializeComponent();
        }
    }
}

/*
 * Loads a reusable ContentView whose whole layout comes from its XAML.
 */
using Xamarin.Forms;

namespace AppAviationForm
{
    public partial class ChatLeftMessageItemTemplate : ContentView
    {
        public ChatLeftMessageItemTemplate()
        {
            InitializeComponent();
        }
    }
}

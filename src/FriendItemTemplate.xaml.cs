/*
 * Reusable content view whose layout and visuals come entirely from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class FriendItemTemplate : ContentView
    {
        public FriendItemTemplate()
        {
            InitializeComponent();
        }
    }
}

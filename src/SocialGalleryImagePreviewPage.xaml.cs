/*
 * A page that displays the ImageSource passed to its constructor in PreviewImage.
 */
using Xamarin.Forms;

namespace AppAviationForm
{
    public partial class SocialGalleryImagePreviewPage : ContentPage
    {
        public SocialGalleryImagePreviewPage(ImageSource image)
        {
            InitializeComponent();
            PreviewImage.Source = image;
        }
    }
}

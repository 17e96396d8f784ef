/*
 * Gallery thumbnail view exposing a bindable image source. Tapping it opens that same image in a
 * preview page, pushed modally inside its own navigation page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class SocialGalleryImage : ContentView
    {
        /// <summary>
        /// Backs Image so it can be set through bindings; it has no default value and no change
        /// callback.
        /// </summary>
        public static BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(SocialGalleryImage));

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        public SocialGalleryImage()
        {
            InitializeComponent();
        }

        async void OnImageTapped(object sender, EventArgs e)
        {
            // The cast requires the event to be raised by a SocialGalleryImage; the preview
            // receives that view's current Image.
            SocialGalleryImage selectedItem = (SocialGalleryImage)sender;
            SocialGalleryImagePreviewPage socialGalleryImagePreview = new SocialGalleryImagePreviewPage(selectedItem.Image);
            // Wrapping the preview in a NavigationPage gives the modal its own navigation stack
            // and bar.
            await Navigation.PushModalAsync(new NavigationPage(socialGalleryImagePreview));

        }
    }
}

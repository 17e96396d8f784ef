/*
 * Supplies a social page with a fixed header text and icon, the sample products' images as
 * ImageSources, and SampleData's users as friends.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace AppAviationForm.ViewModels.Social
{
    public class SocialViewModel
    {
        public string HeaderText { get; } = "دوستان و تصاویر";
        public string HeaderIcon { get; } = "★";
        public List<ImageSource> Images { get; } = SampleData.Products.Select(p => (ImageSource)p.Image).ToList();
        public List<User> Friends { get; } = SampleData.Users.ToList();
    }
}

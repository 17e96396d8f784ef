/*
 * Passes the welcome popup, opens each sample kit page from menu rows 7 to 14 and checks the text
 * it renders: about, common views, custom renderers, chat, product carousel, settings list, social
 * and password pages.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace AppAviationForm.Tests
{
    public class KitPagesTests
    {
        [Fact]
        public void KitPagesOpenFromTheMenuAndShowTheirData()
        {
            using var app = new TestApp();
            app.Start();
            app.Run("back", "tap بعدا");
            // Each page is reached fresh from the side menu by its row number.
            string Open(int row) => app.Run("menu", "pick MenuList " + row);

            Assert.Contains("AboutPage \"درباره ما\"", Open(7));
            Assert.Contains("CommonViewsPage", Open(8));
            Assert.Contains("CustomRenderersPage", Open(9));

            var chat = Open(10);
            // Chat messages alternate left and right templates, starting on the left with ali's
            // first name.
            Assert.Equal(new[] { "Left", "Right", "Left", "Right" },
                Regex.Matches(chat, @"Chat(Left|Right)MessageItemTemplate").Select(m => m.Groups[1].Value));
            Assert.Matches(@"ChatLeftMessageItemTemplate\nLabel: علی\n", chat);

            Assert.Contains("ProductsCarouselPage \"کیف چرمی\"", Open(11));
            Assert.Contains("ProductsCarouselPage \"ساعت مچی\" > ProductItemViewPage", app.Run("tab 2"));

            Open(12);
            Assert.Contains("alert: Item Tapped: YEAH", app.Run("pick SettingsList 2"));

            var social = Open(13);
            Assert.Contains("Label HeaderLabel: دوستان و تصاویر", social);
            Assert.Contains("Label HeaderIcon: ★", social);
            Assert.Contains("FriendItemTemplate\nLabel: مریم", social);
            // Tapping a gallery image opens its preview, and back returns to the social page.
            Assert.Contains("Image PreviewImage: product1.png", app.Run("tap GalleryImage"));
            Assert.Contains("SocialVariantPage", app.Run("back"));

            Open(14);
            Assert.Contains("alert: رمز عبور: ثبت شد", app.Run("tap ثبت رمز جدید"));
        }
    }
}

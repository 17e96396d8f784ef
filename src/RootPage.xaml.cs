/*
 * Builds the app's master-detail shell: a menu of names taken from a name-to-factory table, beside
 * a detail area wrapped in a NavigationPage. The constructor registers the page as
 * App.MasterDetailPage and picks the first detail page from the stored IsLogin property; a menu
 * tap builds a fresh page and hides the menu.
 */
using System;
using System.Collections.Generic;
using AppAviationForm.Pages.FAccount;
using AppAviationForm.Pages.FMessage;
using AppAviationForm.Views;
using AppAviationForm.Views.Pages.FMessage;
using Xamarin.Forms;

namespace AppAviationForm
{
    /// <summary>
    /// The app's main page: a menu of its pages beside the page in use.
    /// </summary>
    public partial class RootPage : MasterDetailPage
    {
        /// <summary>
        /// Factories, not pages, so each tap builds a new page; the keys are both the menu labels
        /// and the lookup used on tap.
        /// </summary>
        readonly Dictionary<string, Func<Page>> MenuPages = new Dictionary<string, Func<Page>>
        {
            { "سمت‌ها", () => new SematIntList(App.UserName) },
            { "کارتابل", () => new TabsPage() },
            { "پیام جدید", () => new NewMessage() },
            { "پروفایل کاربر", () => new UserProfilePage() },
            { "سمت و اشخاص", () => new Semat_PerssonPage(null) },
            { "تنظیمات سرور", () => new SettingPage() },
            { "درباره ما", () => new AboutPage() },
            { "نماهای عمومی", () => new CommonViewsPage() },
            { "نماهای سفارشی", () => new CustomRenderersPage() },
            { "گفتگو", () => new ChatMessagesListPage() },
            { "محصولات", () => new ProductsCarouselPage() },
            { "فهرست تنظیمات", () => new Settings() },
            { "شبکه اجتماعی", () => new SocialVariantPage() },
            { "فراموشی رمز", () => new ForgotPage() },
            { "خروج", () => new ExitPage() },
        };

        public RootPage(bool IsFirstUse = false)
        {
            InitializeComponent();
            App.MasterDetailPage = this;
            MenuList.ItemsSource = MenuPages.Keys;

            Application.Current.Properties.TryGetValue("IsLogin", out object IsLogin);
            // A stored value whose text is "1", string or number, opens SematIntList; a missing
            // key or anything else opens WelcomePage.
            Detail = new NavigationPage(IsLogin?.ToString() == "1" ? (Page)new SematIntList(App.UserName) : new WelcomePage());
            if (IsFirstUse)
            {
                // Not awaited; FirstUsePage is pushed over that first detail page.
                Detail.Navigation.PushAsync(new FirstUsePage());
            }
        }

        void MenuList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Detail = new NavigationPage(MenuPages[(string)e.Item]());
            IsPresented = false;
        }
    }
}

/*
 * Carousel with one detail page per sample product, each page rebound from its default first
 * product to its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class ProductsCarouselPage : CarouselPage
    {
        public ProductsCarouselPage()
        {
            InitializeComponent();

            foreach (Product product in SampleData.Products)
            {
                ProductItemViewPage productPage = new ProductItemViewPage();
                productPage.BindingContext = product;

                Children.Add(productPage);
            }
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // Copies the shown page's Title to the carousel so the navigation bar follows swiping.
            Title = this.CurrentPage.Title;
        }
    }
}

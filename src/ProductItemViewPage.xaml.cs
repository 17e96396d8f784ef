/*
 * Product detail page that binds to the first sample product by default; callers such as the
 * carousel can replace BindingContext afterwards.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class ProductItemViewPage : ContentPage
    {
        public ProductItemViewPage()
        {
            InitializeComponent();

            BindingContext = SampleData.Products[0];
        }

        async void OnImageTapped(object sender, EventArgs e)
        {
        }
    }
}

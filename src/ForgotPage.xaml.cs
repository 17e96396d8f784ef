/*
 * Password-change page whose submit button only shows a confirmation alert; nothing is read or
 * sent.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm
{
    public partial class ForgotPage : ContentPage
    {
        public ForgotPage()
        {
            InitializeComponent();
        }

        void ButtonSubmitNewPass_Clicked(object sender, EventArgs e)
        {
            DisplayAlert("رمز عبور", "ثبت شد", "تائید");
        }
    }
}

/*
 * Handles a password-reset request by email. The button handler locks the email field and shows
 * the spinner. SendPassToEmailAsync then posts the address to the reset endpoint on the host
 * stored under TargetUrl, restores the controls and shows a success or error alert based on the
 * reply.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AppAviationForm
{
    public partial class ForgotByMailPage : ContentPage
    {
        public ForgotByMailPage()
        {
            InitializeComponent();

        }

        async void ButtonSendPassToEmail_Clicked(object sender, EventArgs e)
        {
            // Locks the field until the reply arrives so the address can't change mid-request;
            // SendPassToEmailAsync re-enables it on both paths.
            Email1.IsEnabled = false;

            Loading.IsVisible = true;
            Loading.IsEnabled = true;
            Loading.IsRunning = true;
            IsBusy = true;

            await SendPassToEmailAsync(Email1.Text);

        }

        /// <summary>
        /// Awaits the server's reply, so the alert appears only after it; a failed request
        /// alerts an error.
        /// </summary>
        public async Task SendPassToEmailAsync(string Email)
        {
            HttpResponseMessage response;
            try
            {
                // Throws KeyNotFoundException if TargetUrl was never stored in Properties; like a
                // failed request, that ends in the error alert below.
                string TargetUrl = Application.Current.Properties["TargetUrl"].ToString();

                // The address is escaped into the query string, with a null address sent as empty;
                // the scheme is always plain http.
                var request = new HttpRequestMessage(HttpMethod.Post, "http://" + TargetUrl + "/api/ResetPassword?Email=" + Uri.EscapeDataString(Email ?? ""));

                using var httpClient = new HttpClient();

                response = await httpClient.SendAsync(request);
            }
            catch (Exception ex)
            {
                response = null;
            }

            IsBusy = false;
            // Only a reply whose reason phrase is exactly OK counts as success; the null response
            // set in the catch goes to the error branch.
            if (response?.ReasonPhrase == "OK")
            {
                Email1.IsEnabled = true;
                Loading.IsVisible = false;
                Loading.IsEnabled = false;
                Loading.IsRunning = false;

                DisplayAlert("تغییر رمز", "رمز عبور جدید به ایمیل ثبت شده ارسال شد .", "بستن");
            }
            else
            {
                Email1.IsEnabled = true;
                Loading.IsVisible = false;
                Loading.IsEnabled = false;
                Loading.IsRunning = false;

                DisplayAlert("خطا", "خطا", "بستن");
            }
        }
    }
}

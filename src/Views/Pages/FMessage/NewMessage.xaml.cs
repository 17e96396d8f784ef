/*
 * Page for writing a new message and posting it to the server. Focusing either recipient entry
 * opens a Semat_PerssonPageM popup. When the popup disappears, its handler copies values from
 * static App properties into the visible and ID entries. fillDropdown fills three pickers from
 * JSON endpoints once, after construction. The send button checks the subject and body, then calls
 * PostNewMessage, which puts every field in the query string and reports the HTTP reason phrase.
 */
using AppAviationForm.Pages.FMessage;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace AppAviationForm.Views.Pages.FMessage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewMessage : ContentPage
    {
    
        /// <summary>
        /// Stays 0 unless App.RespondTypeID is non-null when the page is built; it is later sent as
        /// the RespondTypeID query parameter.
        /// </summary>
        int RespondTypeID1 = 0;
        public NewMessage()
        {
            if (App.RespondTypeID != null)
            {
                // Runs before InitializeComponent; a value Convert.ToInt32 cannot convert throws
                // out of the constructor.
                RespondTypeID1 = Convert.ToInt32(App.RespondTypeID);

            }
            InitializeComponent();
            // Subscribed after InitializeComponent, because the XAML-named entries exist only from
            // then on.
            this.SendTo.Focused += SendTo_Focused;
            this.SendTo_CC.Focused += SendTo_CC_Focused;
            // Not awaited, since it is async void: the constructor returns before the pickers are
            // filled, and failures surface only as the alert inside.
            fillDropdown();

        }

        private async void SendTo_CC_Focused(object sender, FocusEventArgs e)
        {
            // Each focus creates a fresh popup and attaches this page's CC handler to it. The
            // string argument is the popup's own parameter and names which field it serves.
            Semat_PerssonPageM Semat_PerssonPageMPage_CC = new Semat_PerssonPageM("SendTo_CC");
            Semat_PerssonPageMPage_CC.Disappearing += Semat_PerssonPageMPage_CC_Disappearing;
            await PopupNavigation.PushAsync(Semat_PerssonPageMPage_CC);
        }

        private void Semat_PerssonPageMPage_Disappearing(object sender, EventArgs e)
        {
            // Reads shared static App values, so the entries show whatever the popup (or any
            // earlier code) last wrote there.
            SendToID.Text = App.SendToID;
            SendTo.Text = App.SendTo;

        }
        private void Semat_PerssonPageMPage_CC_Disappearing(object sender, EventArgs e)
        {
            SendTo_CCID.Text = App.SendTo_CCID;
            SendTo_CC.Text = App.SendTo_CC;

        }

        private async void SendTo_Focused(object sender, FocusEventArgs e)
        {
            Semat_PerssonPageM Semat_PerssonPageMPage = new Semat_PerssonPageM("SendTo");
            Semat_PerssonPageMPage.Disappearing += Semat_PerssonPageMPage_Disappearing;
            await PopupNavigation.PushAsync(Semat_PerssonPageMPage);
        }

        public async void fillDropdown()
        {

            try
            { 
                    // The three loads run one after another. A fetch failure returns null, and
                    // JsonConvert.DeserializeObject throws on null, so control jumps to the alert
                    // and the remaining pickers stay empty.
                    var items = JsonConvert.DeserializeObject<List<MSGAhamiat>>(await GetMSGAhamiat());

                    MSGAhamiat.ItemsSource = items;

                    var items2 = JsonConvert.DeserializeObject<List<MSGTabaghe>>(await GetMSGTabaghe());

                    MSGTabaghe.ItemsSource = items2;

                    var items3 = JsonConvert.DeserializeObject<List<MSGArjah>>(await GetMSGArjah());

                    MSGArjah.ItemsSource = items3;

            }
            catch (System.Exception)
            {
                await DisplayAlert("خطا", "خطا در دریافت اطلاعات", "بستن");

            }
        }
        /// <summary>
        /// Each Get method uses its own HttpClient disposed at method end. GetStringAsync throws on
        /// network errors and non-success status codes, and these become a null return.
        /// </summary>
        public async Task<String> GetMSGAhamiat()
        {
            using HttpClient client = new HttpClient();
            try
            {
                string response = await client.GetStringAsync("http://" + App.TargetUrl + "/api/MSGAhamiats");
                return response;
            }
            catch (Exception e1)
            {
                return null;
            }
        }
        public async Task<String> GetMSGTabaghe()
        {
            using HttpClient client = new HttpClient();
            try
            {
                string response = await client.GetStringAsync("http://" + App.TargetUrl + "/api/MSGTabaghes");
                return response;
            }
            catch (Exception e1)
            {
                return null;
            }
        }
        public async Task<String> GetMSGArjah()
        {
            using HttpClient client = new HttpClient();
            try
            {
                string response = await client.GetStringAsync("http://" + App.TargetUrl + "/api/MSGArjahs");
                return response;
            }
            catch (Exception e1)
            {
                return null;
            }
        }

        /// <summary>
        /// Blocks the calling thread on .Result until the response arrives. A missing "CompanyID"
        /// key or any request failure returns null.
        /// </summary>
        public String GetSemat_Persson()
        {
            HttpClient client = new HttpClient();
            try
            {
                var CompanyID = Xamarin.Forms.Application.Current.Properties["CompanyID"].ToString();

                string response = client.GetStringAsync("http://" + App.TargetUrl + "/api/GetSemat_PerssonByCompany?CompanyID=" + CompanyID).Result;
                return response;
            }
            catch (Exception e1)
            {
                return null;
            }
        }

        private void ButtonReturn_Clicked(object sender, EventArgs e)
        {

        }

     

        void btnSendTo_Clicked(System.Object sender, System.EventArgs e)
        {
            // Replaces the whole MainPage with a new navigation root instead of pushing, so this
            // page leaves the navigation stack.
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new GetSemat_PerssonINTEXT());
        }

        void btnSendTo_CC_Clicked(System.Object sender, System.EventArgs e)
        {
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new GetSemat_PerssonINTEXT());
        }



     
        void btnAttached_Clicked(System.Object sender, System.EventArgs e)
        {
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new GetMessageContent());
        }

        private async void ButtonNewMessage_Clicked(object sender, EventArgs e)
        {
            // Disabled while the post is in flight to stop repeat sends; every branch below
            // re-enables it.
            this.ButtonNewMessage.IsEnabled = false;
            // Only null is rejected; an entry holding an empty string passes this check.
            if (Subj.Text == null || Body.Text == null)
            {
                this.ButtonNewMessage.IsEnabled = true;
                DisplayAlert("ارسال", "فیلدها را کامل کنید", "تایید");
            }
            else
            {
                var PostStatus = await PostNewMessage(RespondTypeID1, this.SendTo.Text, this.SendToID.Text, this.SendTo_CC.Text, this.SendTo_CCID.Text, Subj.Text, this.Body.Text);
                // Success means the response reason phrase is exactly "OK". A null from a caught
                // exception, or any other phrase, shows the error alert.
                if (PostStatus == "OK")
                {
                    this.ButtonNewMessage.IsEnabled = true;
                    DisplayAlert("ارسال", "پیام با موفقیت ارسال شد", "ok");
                    // Only subject and body are cleared, so the recipients stay filled for another
                    // send.
                    Subj.Text = null;
                    Body.Text = null;
                }
                else
                {
                    this.ButtonNewMessage.IsEnabled = true;
                    DisplayAlert("ارسال", "خطا", "ok");
                }
            }
        }
        public async Task<String> PostNewMessage(int? RespondTypeID, String SendTo, String SendToID, String SendTo_CC, String SendTo_CCID, String Subj, String Body)
        {
            using HttpClient client = new HttpClient();
            try
            {
                // Takes the host from Application properties rather than App.TargetUrl. A missing
                // key throws KeyNotFoundException, which is caught and returns null.
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                int Semat_PerssonID = Convert.ToInt32(Application.Current.Properties["SLCSemat_PerssonID"].ToString());


                var UserName = Application.Current.Properties["UserName"].ToString();
                // Uri.EscapeDataString throws on null, so the optional fields default to "" while
                // Subj and Body rely on the caller's null check. Example: Subj "a b" becomes
                // "Subj=a%20b". MessageINTEXTTypeID is fixed at 1.
                var urlParameters =
                "?RespondTypeID=" + RespondTypeID +
                "&MessageINTEXTTypeID=" + 1 +
                "&Subj=" + Uri.EscapeDataString(Subj) +
                "&Body=" + Uri.EscapeDataString(Body) +
                "&SendTo=" + Uri.EscapeDataString(SendTo ?? "") +
                "&SendToID=" + Uri.EscapeDataString(SendToID ?? "") +
                "&SendTo_CC=" + Uri.EscapeDataString(SendTo_CC ?? "") +
                "&SendTo_CCID=" + Uri.EscapeDataString(SendTo_CCID ?? "") +
                "&Semat_PerssonID=" + Semat_PerssonID +
                "&UserName=" + Uri.EscapeDataString(UserName);

                string FinalStr = "http://" + TargetIP + "/api/NewMessageMobile" + urlParameters;
                // The POST has no body, and PostAsync does not throw on error status codes, so
                // failures come back as a reason phrase.
                var result = await client.PostAsync(FinalStr, null);
                return result.ReasonPhrase;
            }
            catch (Exception e1)
            {
                return null;
            }
        }

    }
}

/*
 * Shows one message fetched by its MessageID and MessageLoopID from the server's ViewMessageJson
 * endpoint. The message is bound to the page through a ViewMessageModel. The URL of the first
 * attachment is kept, with ".docx" swapped for ".html", so ShowAttach can open it in a
 * WebViewPage. The reply and referral buttons open a NewMessage page, some pushed and some modal.
 */
using AppAviationForm.Models.ViewModel;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Views.Pages.FMessage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewMessage : ContentPage
    {
        int TBLSematID = 0;
        int Semat_PerssonID = 0;
        long? MessageID1 = 0;
        long? MessageLoopID1 = 0;
        /// <summary>
        /// Stays empty until LoadMessage finds an attachment; tapping ShowAttach earlier opens
        /// WebViewPage with "".
        /// </summary>
        String AttachUrl = "";
        public ViewMessage(long? MessageID, long? MessageLoopID, int TBLSematID1, int Semat_PerssonID1)
        {
            TBLSematID = TBLSematID1;
            Semat_PerssonID = Semat_PerssonID1;
            MessageID1 = MessageID;
            MessageLoopID1 = MessageLoopID;
            InitializeComponent();
            // LoadMessage is async void, so the constructor returns before data arrives and
            // bindings fill in later.
            LoadMessage(MessageID1, MessageLoopID1);
        }

        void webviewNavigating(object sender, WebNavigatingEventArgs e)
        {
        }
        void webviewNavigated(object sender, WebNavigatedEventArgs e)
        {
        }
  
        public async Task<string> GetFoundations(long? MessageID , long? MessageLoopID , int TBLSematID , int Semat_PerssonID)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                // A null id concatenates as an empty string, giving
                // "MessageID=&MessageLoopID=...".
                var FinalStr = "http://" + TargetIP + "/api/ViewMessageJson?MessageID="+MessageID+"&MessageLoopID=" + MessageLoopID;

                string response = await client.GetStringAsync(FinalStr);

                return response;
            }
            catch (Exception e1)
            {
                return null;
            }
        }

        private async void ButtonErja_Clicked(object sender, EventArgs e)
        {
            // A new NewMessage reads App.RespondTypeID in its constructor, so that value must be
            // set before this push.
            await Navigation.PushAsync(new NewMessage());
        }

        private async void ButtonPasokh_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new NewMessage());

        }

        private void ButtonExit_Clicked(object sender, EventArgs e)
        {



        }

        private void ButtonReturn_Clicked(object sender, EventArgs e)
        {

        }

    
     
        private async void SubmitRespond_Clicked(object sender, EventArgs e)
        {

            await Navigation.PushModalAsync(new NewMessage());

        }



        private async void SubmitErja_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new NewMessage());
        }

        protected override void OnAppearing()
        {

        }

        private async void ShowAttach_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new WebViewPage(AttachUrl));

        }

        private async void LoadMessage(long? MessageID1, long? MessageLoopID1)
        {
            // GetFoundations returns null on failure; DeserializeObject then throws inside the
            // try, and the page is left without a binding context.
            string items = await GetFoundations(MessageID1,MessageLoopID1, TBLSematID, Semat_PerssonID);
            try { 
             
                  var message = JsonConvert.DeserializeObject<MessageLoopVM>(items);

                    this.BindingContext = new ViewMessageModel(message);


                AttachUrl = "http://" + App.TargetUrl + message.MessageAttachesSub.FirstOrDefault().FileContentURL.Replace(".docx", ".html");

            }
            catch (System.Exception e1)
            {

            }
        }




    }
}

using AppAviationForm.Pages.FMessage;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace AppAviationForm.Views.Pages.FMessage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewMessage : ContentPage
    {
    
        int RespondTypeID1 = 0;
        public NewMessage()
        {
            if (App.RespondTypeID != null)
            {
                RespondTypeID1 = Convert.ToInt32(App.RespondTypeID);

            }
            InitializeComponent();
            this.SendTo.Focused += SendTo_Focused;
            this.SendTo_CC.Focused += SendTo_CC_Focused;
            fillDropdown();

        }

        private async void SendTo_CC_Focused(object sender, FocusEventArgs e)
        {
            Semat_PerssonPageM Semat_PerssonPageMPage_CC = new Semat_PerssonPageM("SendTo_CC");
            Semat_PerssonPageMPage_CC.Disappearing += Semat_PerssonPageMPage_CC_Disappearing;
            await PopupNavigation.PushAsync(Semat_PerssonPageMPage_CC);
        }

        private void Semat_PerssonPageMPage_Disappearing(object sender, EventArgs e)
        {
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

        public void fillDropdown()
        {

            try
            { 
                    var items = JsonConvert.DeserializeObject<List<MSGAhamiat>>(GetMSGAhamiat().ToString());

                    MSGAhamiat.ItemsSource = items;

                    var items2 = JsonConvert.DeserializeObject<List<MSGTabaghe>>(GetMSGTabaghe().ToString());

                    MSGTabaghe.ItemsSource = items2;

                    var items3 = JsonConvert.DeserializeObject<List<MSGArjah>>(GetMSGArjah().ToString());

                    MSGArjah.ItemsSource = items3;

            }
            catch (System.Exception)
            {


            }
        }
        public String GetMSGAhamiat()
        {
            HttpClient client = new HttpClient();
            try
            {
                string response = client.GetStringAsync("http://" + App.TargetUrl + "/api/MSGAhamiats").Result;
                return response.ToString();
            }
            catch (Exception e1)
            {
                var tmp1 = e1.Message;
                return null;
            }
        }
        public String GetMSGTabaghe()
        {
            HttpClient client = new HttpClient();
            try
            {
                string response = client.GetStringAsync("http://" + App.TargetUrl + "/api/MSGTabaghes").Result;
                return response.ToString();
            }
            catch (Exception e1)
            {
                var tmp1 = e1.Message;
                return null;
            }
        }
        public String GetMSGArjah()
        {
            HttpClient client = new HttpClient();
            try
            {
                string response = client.GetStringAsync("http://" + App.TargetUrl + "/api/MSGArjahs").Result;
                return response.ToString();
            }
            catch (Exception e1)
            {
                var tmp1 = e1.Message;
                return null;
            }
        }

        public String GetSemat_Persson()
        {
            HttpClient client = new HttpClient();
            try
            {
                var CompanyID = Xamarin.Forms.Application.Current.Properties["CompanyID"].ToString();

                string response = client.GetStringAsync("http://" + App.TargetUrl + "/api/GetSemat_PerssonByCompany?CompanyID=" + CompanyID).Result;
                return response.ToString();
            }
            catch (Exception e1)
            {
                var tmp1 = e1.Message;
                return null;
            }
        }

        private void ButtonReturn_Clicked(object sender, EventArgs e)
        {

        }

     

        void btnSendTo_Clicked(System.Object sender, System.EventArgs e)
        {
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

        private void ButtonNewMessage_Clicked(object sender, EventArgs e)
        {
            this.ButtonNewMessage.IsEnabled = false;
            if (Subj.Text == null || Body.Text == null)
            {
                this.ButtonNewMessage.IsEnabled = true;
                DisplayAlert("ارسال", "فیلدها را کامل کنید", "تایید");
            }
            else
            {
                var Subj1 = Subj.Text;
                var Body1 = this.Body.Text;
                var PostStatus = PostNewMessage(RespondTypeID1, this.SendTo.Text, this.SendToID.Text, Subj1, Body1);
                if (PostStatus == "OK")
                {
                    this.ButtonNewMessage.IsEnabled = true;
                    DisplayAlert("ارسال", "پیام با موفقیت ارسال شد", "ok");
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
        public String PostNewMessage(int? RespondTypeID, String SendTo, String SendToID, String Subj, String Body)
        {
            HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                int Semat_PerssonID = Convert.ToInt32(Application.Current.Properties["SLCSemat_PerssonID"].ToString());


                var UserName = Application.Current.Properties["UserName"].ToString();
                var urlParameters =
                "?RespondTypeID=" + RespondTypeID +
                "&MessageINTEXTTypeID=" + 1 +
                "&Subj=" + Subj +
                "&Body=" + Body +
                "&SendTo=" + SendTo +
                "&SendToID=" + SendToID +
                "&Semat_PerssonID=" + Semat_PerssonID +
                "&UserName=" + UserName;

                string FinalStr = "http://" + TargetIP + "/api/NewMessageMobile" + urlParameters;
                var result = client.PostAsync(FinalStr, null).Result;
                return result.ReasonPhrase.ToString();
            }
            catch (Exception e1)
            {
                var tmp1 = e1.Message;
                return null;
            }
        }

    }
}

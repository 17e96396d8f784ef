/*
 * Lists the positions linked to a user name and lets the user pick one. The constructor wires
 * selection first, then starts an unawaited load. That load GETs SematIntListDataJson from the
 * TargetUrl host and binds the deserialized entries. Picking an entry stores its id and company id
 * in application properties and App.CompanyID. It then replaces the main page with KTBL, which
 * reads that stored id. The exit button posts LogOffExt and returns to Login only when the reply's
 * reason phrase is OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Net.Http;
using AppAviationForm.Pages.FAccount;
namespace AppAviationForm.Views
{
    public partial class SematIntList : ContentPage
    {
        public SematIntList(String UserName)
        {
            InitializeComponent();
			listView2.ItemSelected += (sender, e) => {
                Semat_PerssonVM SelectedSemat_Pesson = e.SelectedItem as Semat_PerssonVM;
                // KTBL's constructor parses this string back to an int, so it must be stored
                // before KTBL is created below.
                Application.Current.Properties["SLCSemat_PerssonID"] = SelectedSemat_Pesson.Semat_PerssonID.ToString();
                App.CompanyID = SelectedSemat_Pesson.CompanyID;
                Application.Current.Properties["CompanyID"] = SelectedSemat_Pesson.CompanyID;
                Application.Current.MainPage = new NavigationPage(new KTBL());
            };
            GetFoundationsCall(UserName);
        }
        public async Task<string> GetFoundations(String UserName)
        {
            HttpClient client = new HttpClient();
            try
            {
                var response =await client.GetStringAsync( "http://" + Application.Current.Properties["TargetUrl"] + "/Admin/UserMobile/SematIntListDataJson?UserName=" +UserName);
                return response;
            }
            catch (Exception e)
            {
                return null;
            }
        }
        void ButtonReturn_Clicked(object sender, System.EventArgs e)
        {

        }
        void ButtonExit_Clicked(object sender, System.EventArgs e)
        {
            GetLogOffExtCall();
        }
        public async Task<string> GetLogOffExt()
        {
            HttpClient client = new HttpClient();
            try
            {
                String TargetIP= App.TargetUrl;
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "http://"+TargetIP+"/Account/LogOffExt");
                HttpResponseMessage response = await client.SendAsync(request);
                // Only the reason phrase is returned, so the caller compares text rather than the
                // status code.
                return response.ReasonPhrase;
            }
            catch (Exception e)
            {
                return null;
            }
        }
        async void GetFoundationsCall(String UserName1)
        {
            var items = await GetFoundations(UserName1);
            try
            {
                // A null result from a failed request makes deserialization throw, which lands in
                // the error alert below.
                IEnumerable<Semat_PerssonVM> positions = Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<Semat_PerssonVM>>(items);
                listView2.ItemsSource = positions.ToList();
            }
            catch (Exception ex)
            {
                await DisplayAlert("خطا", "خطا در دریافت اطلاعات", "بستن");
            }
        }
        async void GetLogOffExtCall()
        {
            String res = await GetLogOffExt();
            try
            {
                // Any other phrase, or null after a failed request, leaves the page unchanged
                // without notice.
                if (res == "OK")
                {
                    Application.Current.MainPage = new NavigationPage(new Login());
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}

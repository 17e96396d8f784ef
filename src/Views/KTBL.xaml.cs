/*
 * Shows a flow list of items for the position chosen earlier, whose id is read from the
 * application property SLCSemat_PerssonID. The constructor fetches JSON from the KTBLJson endpoint
 * on the host in the TargetUrl property. It turns each item's icon name into a full image URL on
 * that host and binds the list. Tapping an item opens MainTBL with its ids. The toolbar exit marks
 * the user logged out and shows Login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AppAviationForm.Pages;
using AppAviationForm.Pages.FAccount;
using Xamarin.Forms;
using DLToolkit.Forms.Controls;
using AppAviationForm.Controls;

namespace AppAviationForm.Views
{
    public partial class KTBL : ContentPage
    {
        public KTBL()
        {
            int? Semat_PerssonID1 = null;
            InitializeComponent();
            if (Semat_PerssonID1 == null)
            {
                // The local is always null at this point, so the id always comes from the stored
                // property. A missing key or a non-numeric value throws inside the constructor.
                Semat_PerssonID1 = Convert.ToInt32(Application.Current.Properties["SLCSemat_PerssonID"].ToString());
            }
            GetTBLSemats(Convert.ToInt32(Semat_PerssonID1));

            // As an async void local function it lets the constructor return before the download
            // ends, and callers cannot await or catch it.
            async void GetTBLSemats(int Semat_PerssonID)
            {
                LoadingArea.IsVisible = true;
                Loading.IsEnabled = true;
                Loading.IsRunning = true;
                Loading.IsVisible = true;
                String TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                // GetFoundations hides the loading indicator in its finally block, so the spinner
                // shown above is off once this resumes. On a failed request Data is null,
                // deserialization throws, and the catch shows the alert.
                var Data = await GetFoundations(Semat_PerssonID);
                try
                {
                    IEnumerable<TBLSematVM> folders = Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<TBLSematVM>>(Data);
                    foreach (TBLSematVM element in folders)
                    {
                        element.IconText = "http://" + TargetIP + "/Images/fontawesome/" + element.IconText;
                    }
                    listy.FlowItemsSource = folders.ToList();

                }
                catch (Exception ex)
                {
                    await DisplayAlert("خطا", "خطا در دریافت اطلاعات", "بستن");
                }
            }
        }

        private async void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            TBLSematVM item1= (TBLSematVM)e.Item;
            int TBLSematID1 = item1.TBLSematID;
            int? Semat_PerssonID1 = item1.Semat_PerssonID;
            if (item1 == null)
                return;
            // Convert.ToInt32 on a null nullable int gives 0, so an item without a position id
            // opens MainTBL with 0.
            await Navigation.PushAsync(new MainTBL(TBLSematID1, Convert.ToInt32(Semat_PerssonID1)));
        }
        public void FlowScrollTo(object item)
        {
            listy.FlowScrollTo(item, position: ScrollToPosition.MakeVisible, animated: true);
        }
        public async Task<string> GetFoundations(int Semat_PerssonID)
        {
            using HttpClient client = new HttpClient();
            try
            {
                String TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FinalStr = "http://" + TargetIP + "/api/KTBLJson?"+"Semat_PerssonID=" + Semat_PerssonID;
                var response =await client.GetStringAsync(FinalStr);
                return response;
            }
            catch (Exception e)
            {
                // Null tells the caller the request failed; its deserialization then throws into
                // the error alert.
                return null;
            }
            finally
            {
                LoadingArea.IsVisible = false;
                Loading.IsEnabled = false;
                Loading.IsRunning = false;
                Loading.IsVisible = false;
            }
        }

        void ToolbarItemExit_Clicked(object sender, System.EventArgs e)
        {
            // Only IsLogin changes here; the stored user name, password and selected id stay in
            // the properties.
            Application.Current.Properties["IsLogin"] = "0";
            Application.Current.MainPage = new NavigationPage(new Login());
        }
    }
}

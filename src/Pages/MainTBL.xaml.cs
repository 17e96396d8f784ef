/*
 * Lists messages for a person and position fetched as JSON from a web API, marks each one by read
 * state and due date, and opens a message's view when it is tapped. The constructor turns the
 * loading view on and starts the load without awaiting it. GetFoundations builds the request URL
 * from the "TargetUrl" application property and returns the response text, or null if anything
 * fails. Its finally block hides the loading view, so that view is switched off by GetFoundations
 * rather than by the code that showed it.
 */
using AppAviationForm.Views.Pages.FMessage;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages
{
    public partial class MainTBL : ContentPage
    {
        public MainTBL(int TBLSematID1, int Semat_PerssonID1)
        {
            InitializeComponent();

            // Captured once here, so due-date colours are judged against the time the page was
            // built, not the time the data arrives.
            DateTime DT = DateTime.Now;

            listView4.ItemSelected += async (sender, e) => //رویداد کلیک روی یک متن
            {
                var model = e.SelectedItem as MessageLoopVM; //نسبت دادن متن به ماژول متن
                long? MessageLoopID = model.MessageLoopID; //ایجاد یک متغییر برای پاس دادن داده های متن
                long? MessageID = model.MessageID; //ایجاد یک متغییر برای پاس دادن داده های متن
                // Both IDs and the constructor's position and person IDs are passed on to the
                // message view.
                await Navigation.PushAsync(new ViewMessage(MessageID, MessageLoopID, TBLSematID1, Semat_PerssonID1));  //فراخوانی صفحه مشاهده متن
            };

            // A local function may be called before its declaration. Because it is async void, the
            // constructor returns before the data has loaded.
            GetFMessages(Semat_PerssonID1);

            async void GetFMessages(int Semat_PerssonID)
            {
                LoadingArea.IsVisible = true;
                Loading.IsEnabled = true;
                Loading.IsRunning = true;
                Loading.IsVisible = true;
                var Datas = await GetFoundations(Semat_PerssonID, TBLSematID1, 1, null);

                try
                {
                    // Any exception while deserializing or marking the items falls to the catch
                    // below, which shows an alert and leaves the list unchanged.
                    var SDat = JsonConvert.DeserializeObject<System.Collections.Generic.IEnumerable<MessageLoopVM>>(Datas);

                    foreach (var foundation in SDat)
                    {
                        // An unread item (no ReadDate) gets a bold WhiteSmoke style, and a read
                        // item a plain LightGreen one.
                        if (foundation.ReadDate == null)
                        {
                            foundation.IsReadColor = "WhiteSmoke";
                            foundation.IsBold = "Bold";
                        }
                        else
                        {
                            foundation.IsReadColor = "LightGreen";
                            foundation.IsBold = "None";
                        }
                        if (foundation.DuDate == null)
                        {
                            foundation.IsDuDay = false;
                        }
                        else
                        {
                            foundation.IsDuDay = true;
                        }
                        // The branches are checked in order. With DT at 10:00 on day D, a due date
                        // on D-1 is Red, any time on D is Yellow, D+1 is Green, and a null due
                        // date matches no comparison and falls through to Black.
                        if (foundation.DuDate < DT.Date)
                        {
                            foundation.DuDateColor = "Red";
                        }
                        else if (foundation.DuDate?.Date == DT.Date)
                        {
                            foundation.DuDateColor = "Yellow";
                        }
                        else if (foundation.DuDate > DT)
                        {
                            foundation.DuDateColor = "Green";
                        }
                        else
                        {
                            foundation.DuDateColor = "Black";
                        }
                    }
                    //نمایش تمام داده های بدست آمده
                    listView4.ItemsSource = SDat.ToList();
                }
                catch (Exception ex)
                {
                    await DisplayAlert("خطا", "خطا در دریافت اطلاعات", "بستن");
                }
            }
        }
        public async Task<string> GetFoundations(int Semat_PerssonID, int TBLSematID, int page, string SearchString)
        {
            using var client = new HttpClient();
            try
            {
                //هسته آدرس
                var TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                // A null SearchString is concatenated as empty, so the query ends with
                // "&SearchString=".
                string FinalStr = "http://" + TargetIP + "/api/MainTBLJson" +
                    "?Semat_PerssonID=" + Semat_PerssonID +
                    "&TBLSematID=" + TBLSematID +
                    "&page=" + page +
                    "&SearchString=" + SearchString;
                var response = await client.GetStringAsync(FinalStr); //دسترسی به آدرس وب
                return response;
            }
            catch (Exception ex)
            {
                // Every failure, from the property lookup or the HTTP request, is reported only as
                // a null return.
                return null;
            }
            finally
            {
                // Runs on both success and failure, so the loading view is always hidden once the
                // request ends.
                LoadingArea.IsVisible = false;
                Loading.IsEnabled = false;
                Loading.IsRunning = false;
                Loading.IsVisible = false;
            }
        }

        private void ButtonExit_Clicked(object sender, EventArgs e)
        {

        }
    }
}

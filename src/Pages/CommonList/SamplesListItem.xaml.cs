/*
 * Fetches a list of items over HTTP as soon as the view is built and shows them in List_IN. The
 * constructor reads a person ID and a server host from Application.Current.Properties. It then
 * starts a local async function that downloads JSON, turns each IconText into an image URL on the
 * same host, and binds the items to the list.
 */
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages.CommonList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SamplesListItem : ContentView
    {
        public SamplesListItem()
        {
            InitializeComponent();

            // The indexer throws if the key is missing, so SLCSemat_PerssonID and TargetUrl must
            // be stored before this view is created.
            int? Semat_PerssonID = Convert.ToInt32(Application.Current.Properties["SLCSemat_PerssonID"].ToString());

            var targeturl = Application.Current.Properties["TargetUrl"].ToString();

            HttpClient httpClient = new HttpClient();

            // The local function is async void, so the constructor returns at its first await and
            // the list fills in later.
            GetTBLSemats();

            async void GetTBLSemats()
            {
                try
                {
                    var url = "http://" + targeturl + "/api/KTBLJson?Semat_PerssonID=" + Semat_PerssonID;

                    string response = await httpClient.GetStringAsync(url);
                    var items1 = JsonConvert.DeserializeObject<IEnumerable<TBLSematVM>>(response);

                    foreach (TBLSematVM item in items1)
                    {
                        item.IconText = "http://" + targeturl + "/Images/fontawesome/" + item.IconText;
                    }

                    List_IN.ItemsSource = items1;
                }
                catch (Exception ex)
                {
                }
            }
           
        }
    }
}

/*
 * Loads TBLSematVM records for the person id kept in application properties, turns each IconText
 * into a full image URL on App.TargetUrl, and shows the records in flowListView2. The constructor
 * starts the load without awaiting it, so the view first appears empty and fills in when the
 * request finishes. Tapping an item opens a MainTBL page for that item's two ids.
 */
using AppAviationForm.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages.CommonList
{
    public partial class SamplesListItem_IN : ContentView
    {
        public SamplesListItem_IN()
        {
            InitializeComponent();


            flowListView2.FlowItemTapped += async (sender, e) =>
            {
                var tappedItem = e.Item as TBLSematVM;
                var TBLSematID = tappedItem.TBLSematID;
                var Semat_PerssonID = tappedItem.Semat_PerssonID;

                // Only a positive TBLSematID opens a page; an id of zero or less does nothing.
                if (TBLSematID > 0)
                    await Navigation.PushAsync(new MainTBL(TBLSematID, Convert.ToInt32(Semat_PerssonID)));
            };

            // The property must hold numeric text before this view is built. A missing key or a
            // non-numeric value throws here and ends the constructor.
            int? _currentSemat_PerssonID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["SLCSemat_PerssonID"].ToString());

            HttpClient client = new HttpClient();

            GetTBLSemats();

            async void GetTBLSemats()
            {
                // An exception from the request, the parse or the URL loop goes to the catch
                // below, and the list source is left unset.
                try
                {
                    var uri = "http://" + App.TargetUrl + "/api/KTBLJson?Semat_PerssonID=" + _currentSemat_PerssonID + "&TableName=MessageLoop";
                    var json = await client.GetStringAsync(uri);
                    var TBLSemats = JsonConvert.DeserializeObject<IEnumerable<TBLSematVM>>(json);

                    foreach (var item in TBLSemats)
                    {
                        item.IconText = "http://" + App.TargetUrl + "/Images/fontawesome/" + item.IconText;
                    }

                    flowListView2.FlowItemsSource = TBLSemats.ToList();
                }
                catch (Exception ex)
                {
                }
            }

        }
    }
}

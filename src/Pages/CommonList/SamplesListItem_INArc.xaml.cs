/*
 * Loads TBLSematVM records filtered by IconText IN_Arc for the stored person id and shows them in
 * ListContent, with each icon turned into a full URL. The host is read from the TargetUrl
 * application property. The load starts in the constructor without being awaited, so the rows
 * appear once the response arrives. A tap on a row opens MainTBL.
 */
using AppAviationForm.Models;
using AppAviationForm.Pages;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages.CommonList
{
    public partial class SamplesListItem_INArc : ContentView
    {
        public SamplesListItem_INArc()
        {
            InitializeComponent();


            // Both properties must already be set before this view is built. A missing key throws,
            // and non-numeric person text makes Convert.ToInt32 throw.
            int? _currentSemat_PerssonID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["SLCSemat_PerssonID"].ToString());
            var TargetUrl = Xamarin.Forms.Application.Current.Properties["TargetUrl"].ToString();

            HttpClient client = new HttpClient();

            GetTBLSemats();

            async void GetTBLSemats()
            {
                try
                {

                    // For id 7, the query ends ?Semat_PerssonID=7&IconText=IN_Arc.
                    var uri = "http://" + TargetUrl + "/api/KTBLJson?Semat_PerssonID=" + _currentSemat_PerssonID + "&IconText=IN_Arc";
                    var json = await client.GetStringAsync(uri);
                    var TBLSemats = JsonConvert.DeserializeObject<IEnumerable<TBLSematVM>>(json);

                    foreach (var item in TBLSemats)
                    {
                        item.IconText = "http://" + TargetUrl + "/Images/fontawesome/" + item.IconText;
                    }

                    // ListContent receives the deserialized sequence itself, not a list copy.
                    ListContent.ItemsSource = TBLSemats;

                }
                catch (Exception ex)
                {
                }
            }



        }

        /// <summary>
        /// Reads the tapped row from ItemTappedEventArgs and pushes MainTBL with its TBLSematID and
        /// its person id converted to int.
        /// </summary>
        async void OnItemTapped_INArc(object sender, ItemTappedEventArgs e)
        {
            var item = (TBLSematVM)e.Item;
            var TBLSematID = item.TBLSematID;
            var Semat_PerssonID = item.Semat_PerssonID;

            if (item != null)
                await Navigation.PushAsync(new MainTBL(TBLSematID, Convert.ToInt32(Semat_PerssonID)));
        }
    }
}

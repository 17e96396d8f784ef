/*
 * A popup that lists a company's persons so the user can pick message recipients. The From
 * argument chooses which pair of static App strings a tap updates: SendTo/SendToID or
 * SendTo_CC/SendTo_CCID. Each tap toggles the person in both a semicolon-delimited ID list and a
 * name list, and the label shows the current names. The list reloads each time the popup appears.
 * The selection stays in the App fields after SelectSend closes the popup.
 */
using AppAviationForm.Controls;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages.FMessage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Semat_PerssonPageM : PopupPage
    {
        GeneralCode GeneralCode = new GeneralCode();    

        /// <summary>
        /// This is the page counter for LoadMoreAsync, which raises it before each fetch, so the
        /// first call asks for page 1.
        /// </summary>
        public int cntpage = 0;

        /// <summary>
        /// This holds the last loaded list. LoadData and LoadDataParent replace it, and
        /// LoadMoreAsync appends to it.
        /// </summary>
        List<Semat_PerssonVM> holders;

        /// <summary>
        /// This must be "SendTo" or "SendTo_CC". Any other value leaves the label empty and makes
        /// taps do nothing.
        /// </summary>
        string From1 = "";
        public Semat_PerssonPageM(string From)
        {
            From1 = From;
            InitializeComponent();

            if (From1 == "SendTo")
            {
                SLCList.Text = App.SendTo;
            }
            if (From1 == "SendTo_CC")
            {
                SLCList.Text = App.SendTo_CC;
            }

            this.flowListView1.FlowItemTapped += async (sender, e) =>
            {
                var item = (Semat_PerssonVM)e.Item;

                if (From1 == "SendTo")
                {
                    // Seeding with ";" keeps every entry wrapped in separators, so the ";id;"
                    // search matches whole IDs only. Example: ";" tap 12 gives ";12;", tap 7 gives
                    // ";12;7;", and tapping 12 again replaces ";12;" with ";" to give ";7;".
                    if (App.SendToID == "")
                    {
                        App.SendToID = ";";
                    }
                    if (App.SendTo == "")
                    {
                        App.SendTo = ";";
                    }

                    if (App.SendToID.IndexOf(";" + item.Semat_PerssonID.ToString() + ";") < 0)
                    {
                        App.SendToID = App.SendToID + item.Semat_PerssonID.ToString() + ";";
                    }
                    else
                    {
                        App.SendToID = App.SendToID.Replace(";" + item.Semat_PerssonID.ToString() + ";", ";");
                    }

                    // Names are toggled by their own lookup, separately from the ID list, using
                    // the same wrapped-separator scheme.
                    if (App.SendTo.IndexOf(";" + item.SN_PN.ToString() + ";") < 0)
                    {
                        App.SendTo = App.SendTo + item.SN_PN + ";";
                    }
                    else
                    {
                        App.SendTo = App.SendTo.Replace(";" + item.SN_PN.ToString() + ";", ";");
                    }
                    SLCList.Text = App.SendTo;
                }

                // This is the same toggle logic as above, applied to the CC pair of strings.
                if (From1 == "SendTo_CC")
                {
                    if (App.SendTo_CCID == "")
                    {
                        App.SendTo_CCID = ";";
                    }
                    if (App.SendTo_CC == "")
                    {
                        App.SendTo_CC = ";";
                    }

                    if (App.SendTo_CCID.IndexOf(";" + item.Semat_PerssonID.ToString() + ";") < 0)
                    {
                        App.SendTo_CCID = App.SendTo_CCID + item.Semat_PerssonID.ToString() + ";";
                    }
                    else
                    {
                        App.SendTo_CCID = App.SendTo_CCID.Replace(";" + item.Semat_PerssonID.ToString() + ";", ";");
                    }

                    if (App.SendTo_CC.IndexOf(";" + item.SN_PN.ToString() + ";") < 0)
                    {
                        App.SendTo_CC = App.SendTo_CC + item.SN_PN + ";";
                    }
                    else
                    {
                        App.SendTo_CC = App.SendTo_CC.Replace(";" + item.SN_PN.ToString() + ";", ";");
                    }
                    SLCList.Text = App.SendTo_CC;
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loading in OnAppearing refreshes the list every time the popup is shown.
            // Convert.ToInt32 throws if App.CompanyID is not numeric.
            LoadData(true, Convert.ToInt32(App.CompanyID));
        }

        public async void LoadData(bool IsINT,int CompanyID)
        {
            Loading.IsVisible = true;
            Loading.IsRunning = true;
            Loading.IsEnabled = true;
            string FilterSTR = "";

            // For example, CompanyID 5 gives the query "?CompanyID=5".
            FilterSTR = "?CompanyID=" + CompanyID.ToString();

            var items = await GeneralCode.GetApiDataWithParamNumber("GetSemat_PerssonByCompany",FilterSTR);

            // Only the parsing and binding are inside the try. A bad or null response shows the
            // error alert, and the spinner is hidden on both paths.
            try
            {
                holders = JsonConvert.DeserializeObject<List<Semat_PerssonVM>>(items);
                foreach (var holder in holders)
                {
                    // Every loaded person starts unselected with a white background, whatever the
                    // server sent.
                    holder.BackColor = "White";
                    holder.IsSelect = false;
                }

                flowListView1.FlowItemsSource = holders.ToList();
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;
            }
            catch (Exception e1)
            {
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;

                await DisplayAlert("خطا", "خطا در دریافت اطلاعات", "بستن");
            }
        }

        /// <summary>
        /// This loads GoodCategories rows whose Parent_id matches, using an OData-style $filter. It
        /// returns how many were bound, or 0 when parsing fails.
        /// </summary>
        public async Task<int> LoadDataParent(int Parent_id)
        {
            Loading.IsVisible = true;
            Loading.IsRunning = true;
            Loading.IsEnabled = true;

            var items = await GeneralCode.GetApiDataWithParamNumber("GoodCategories", "?$filter= Parent_id eq " + Parent_id);

            try
            {
                holders = JsonConvert.DeserializeObject<List<Semat_PerssonVM>>(items);
                flowListView1.FlowItemsSource = holders.ToList();
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;

                return holders.Count();
            }
            catch (Exception e1)
            {
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;

                return 0;
            }
        }

        /// <summary>
        /// Each page is appended to holders and the whole list is rebound as a new copy. If holders
        /// has not been loaded yet, AddRange throws inside the try and nothing is added.
        /// </summary>
        protected virtual async Task LoadMoreAsync()
        {
            cntpage++;
            var items = await GeneralCode.GetFoundations(cntpage, "GoodCategories", 50);

            try
            {
                holders.AddRange(JsonConvert.DeserializeObject<List<Semat_PerssonVM>>(items));
                flowListView1.FlowItemsSource = holders.ToList();
            }
            catch (Exception e1)
            {
            }
            // Clearing the infinite-loading flag after success or failure lets the list ask for
            // more again.
            flowListView1.FlowIsLoadingInfinite = false;
        }

        private void NewOnly_Clicked(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Closing is all this needs, since each tap has already written the selection into the App
        /// fields. The returned task is not awaited.
        /// </summary>
        private void SelectSend_Clicked(object sender, EventArgs e)
        {
            PopupNavigation.PopAsync();
        }
    }
}

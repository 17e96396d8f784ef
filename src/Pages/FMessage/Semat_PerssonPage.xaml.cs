/*
 * Shows categories from the GoodCategories API in a flow list, choosing service or goods
 * categories from the flag given to the constructor. On appearing, LoadData fetches the top-level
 * categories and keeps its filter in FilterSTR. Scrolling runs LoadMoreAsync, which reuses that
 * filter to append 50-row pages to holders. Tapping an item replaces the list with the categories
 * whose Parent_id is that item's id, and typing in the search box replaces it with the categories
 * whose FullName contains the text. Each fetch shows the Loading indicator and hides it again on
 * success or on a deserialization failure.
 */
using DLToolkit.Forms.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppAviationForm.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages.FMessage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Semat_PerssonPage : ContentPage
    {
        GeneralCode GeneralCode = new GeneralCode();
        List<Semat_Persson> holders;
        bool IsLoadingInfinite = false;
        /// <summary>
        /// Number of the last page fetched; LoadMoreAsync raises it before each request.
        /// </summary>
        int cntpage = 1;
        Boolean? IsService1 = null;
        StackLayout _PropArea;
        /// <summary>
        /// Set by LoadData and reused by LoadMoreAsync, which adds its paging options after an
        /// &amp;, so LoadData must have run first.
        /// </summary>
        String FilterSTR = "";
        public Semat_PerssonPage(Boolean? IsService)
        {
            InitializeComponent();
            IsService1= IsService;

            flowListView1.FlowItemTapped += async (s, e) =>
            {
                // Opens the tapped category; the child count that LoadDataParent returns is not
                // used here.
                var item = e.Item as Semat_Persson;
                var id = item.Semat_PerssonID;
                await LoadDataParent(id);
            };

            SearchGoodCategory.TextChanged += async (sender, args) =>
            {
                var name = args.NewTextValue;
                // Doubling single quotes keeps the typed text inside the quoted OData string
                // literal, so O'Neil becomes O''Neil; a null text is joined into the filter as an
                // empty string.
                var safeName = name?.Replace("'", "''");
                Loading.IsVisible = true;
                Loading.IsRunning = true;
                Loading.IsEnabled = true;
                // Search covers the page's categories (service ones when IsService is true, else
                // those whose IsService is null), at any level.
                var items = await GeneralCode.GetApiDataWithParamNumber("GoodCategories", "?$filter=IsService " + (IsService1 == true ? "ne" : "eq") + " null and substringof('" + safeName + "', FullName)");
                try
                {
                    holders = JsonConvert.DeserializeObject<List<Semat_Persson>>(items);
                    flowListView1.FlowItemsSource = null;
                    // Only the search updates the count label, which shows the number of matches.
                    SearchGoodCategoryCount.Text = holders.Count().ToString();
                    flowListView1.FlowItemsSource = holders.ToList();
                    Loading.IsVisible = false;
                    Loading.IsRunning = false;
                    Loading.IsEnabled = false;
                }
                catch (Exception e)
                {
                    // A failed search only hides the indicator and shows no alert.
                    Loading.IsVisible = false;
                    Loading.IsRunning = false;
                    Loading.IsEnabled = false;
                }
            };

            // Runs when the view reaches the end of the list, then binds holders once the page has
            // been added.
            flowListView1.FlowLoadingCommand = new Command(async arg =>
            {
                await LoadMoreAsync();
                flowListView1.FlowItemsSource = holders;
            });
        }
         protected override void OnAppearing()
        {
            base.OnAppearing();
            // LoadData is async void and is not awaited, so the search box takes focus before the
            // top-level categories arrive, and they are reloaded each time the page appears.
            LoadData(1, IsService1);
            SearchGoodCategory.Focus();
        }
        
        public async void LoadData(int CatLevel, Boolean? IsService)
        {
            Loading.IsVisible = true;
            Loading.IsRunning = true;
            Loading.IsEnabled = true;
            // Only true selects service categories; both false and null take the goods filter.
            // The filter is kept for the infinite load, which pages through the same categories.
            if (IsService == true)
            {
                FilterSTR = "?$filter=IsService ne null and CatLevel eq " + CatLevel;
            }
            else
            {
                FilterSTR = "?$filter=IsService eq null and CatLevel eq " + CatLevel;
            }

            var items = await GeneralCode.GetApiDataWithParamNumber("GoodCategories", FilterSTR);
            try
            {
                holders = JsonConvert.DeserializeObject<List<Semat_Persson>>(items);
                // ToList hands the view its own list, so later changes to holders do not alter
                // what is shown.
                flowListView1.FlowItemsSource = holders.ToList();
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;
            }
            catch (Exception e)
            {
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;
                await DisplayAlert("خطا", "خطا در دریافت اطلاعات", "بستن");
            }
        }

        /// <summary>
        /// Returns the number of children loaded, or 0 when the response cannot be deserialized,
        /// without showing an alert.
        /// </summary>
        public async Task<int> LoadDataParent(int Parent_id)
        {
            Loading.IsVisible = true;
            Loading.IsRunning = true;
            Loading.IsEnabled = true;
            var items = await GeneralCode.GetApiDataWithParamNumber("GoodCategories", "?$filter= Parent_id eq " + Parent_id);
            try
            {
                holders = JsonConvert.DeserializeObject<List<Semat_Persson>>(items);
                flowListView1.FlowItemsSource = holders.ToList();
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;
                return holders.Count();
            }
            catch (Exception e)
            {
                Loading.IsVisible = false;
                Loading.IsRunning = false;
                Loading.IsEnabled = false;
                return 0;
            }
        }
        protected virtual async Task LoadMoreAsync()
        {
            // cntpage starts at 1, so the first scroll asks for page 2, with 50 items per page,
            // newest first, of the categories LoadData filtered.
            cntpage = cntpage + 1;
            // On the second call cntpage is 3, so the request uses $skip=100 and $top=50 and asks
            // for rows 101 to 150.
            var items = await GeneralCode.GetApiDataWithParamNumber("GoodCategories", FilterSTR + "&$skip=" + (cntpage - 1) * 50 + "&$top=50&$orderby=id desc");
            try
            {
                // The fetched page is added after the rows already shown, and the command
                // handler then binds holders itself.
                holders.AddRange(JsonConvert.DeserializeObject<List<Semat_Persson>>(items));
                flowListView1.FlowItemsSource = holders.ToList();
            }
            catch (Exception e)
            {
                await DisplayAlert("خطا", "خطا در دریافت اطلاعات", "بستن");
            }
            // Cleared after both success and failure, so the view can ask for the next page again.
            flowListView1.FlowIsLoadingInfinite = false;
        }
        void NewOnly_Clicked(object sender, EventArgs e)
        {
        }

        async void Infinite_Clicked(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Exercises the message side of the app: cartable folders, folder lists and their colours,
 * viewing, replying and forwarding, composing with recipient popups, the tabbed folder view, the
 * position browser, the GeneralCode query helpers and the download helpers. Tests drive TestApp
 * with text commands. Where text is not enough, they read the live page on the UI thread through
 * Shown and Rows, or call page and helper methods directly through Platform.Ui.Invoke. Expected
 * rows and ids follow from the seeded store, where holder n owns folder ids 4(n-1)+1 to 4n:
 * received, sent, received archive and unsent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using AppAviationForm.Controls;
using AppAviationForm.Host;
using AppAviationForm.Pages;
using AppAviationForm.Pages.FMessage;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace AppAviationForm.Tests
{
    public class MessageJobsTests
    {
        /// <summary>
        /// Keeps every progress report in arrival order, so a test can check the totals and the
        /// last report.
        /// </summary>
        sealed class Sink : IProgress<DownloadBytesProgress>
        {
            public readonly List<DownloadBytesProgress> All = new List<DownloadBytesProgress>();
            public void Report(DownloadBytesProgress p) => All.Add(p);
        }

        // Position 1 (ali's "مدیر عامل"), then its cartable.
        static string Cartable(TestApp app)
        {
            app.Login();
            return app.Run("pick listView2 1");
        }

        /// <summary>
        /// Reads the current page on the UI thread; the cast throws if the main page is not a
        /// navigation page.
        /// </summary>
        static Page Shown() => Platform.Ui.Invoke(() => ((NavigationPage)Application.Current.MainPage).CurrentPage);

        /// <summary>
        /// Reads the folder list's bound rows as view models, so colours and boldness are checked
        /// directly rather than from the text output.
        /// </summary>
        static List<MessageLoopVM> Rows() => Platform.Ui.Invoke(() =>
            ((IEnumerable)Shown().FindByName<ListView>("listView4").ItemsSource).Cast<MessageLoopVM>().ToList());

        [Fact]
        public async Task CartableListsPositionFoldersOpensOneAndExitsToLogin()
        {
            using var app = new TestApp();
            var s = Cartable(app);
            Assert.Contains("NavigationPage > KTBL", s);
            // Each holder owns four folders, and their icons are served under the server's
            // Images/fontawesome path.
            Assert.Contains("listy: 4 rows", s);
            Assert.Contains("1. http://worktrack.example/Images/fontawesome/inbox.png | دریافتی", s);
            Assert.Contains("4. http://worktrack.example/Images/fontawesome/OU_Not | ارسال نشده", s);
            // Folder 2 is holder 1's sent folder, holding the meeting agenda it sent to sara's
            // position 3.
            s = app.Run("pick listy 2");
            Assert.Contains("MainTBL", s);
            Assert.Contains("1. دستور جلسه هماهنگی پرواز | مدیر عامل - علی رضایی", s);
            Assert.Contains("NavigationPage > Login", app.Run("back", "tap خروج"));
            // With the server gone the cartable stops its spinner.
            app.Run("type UserName ali", "type Pass 123456", "tap LoginBut");
            await app.Server.StopAsync();
            s = app.Run("pick listView2 1");
            Assert.Contains("KTBL", s);
            Assert.DoesNotContain("Loading: running", s);
        }

        [Fact]
        public async Task FolderListsNewestFirstWithReadAndDueColoursAndOpensMessage()
        {
            using var app = new TestApp();
            Cartable(app);
            // Holder 1 receives seed messages 1, 2 and 6. Message 6 is archived, so the received
            // folder shows message 2 (created 48 hours before the seed time) above message 1 (120
            // hours before).
            var s = app.Run("pick listy 1");
            Assert.Contains("1. درخواست مرخصی", s);
            Assert.Contains("2. گزارش عملکرد ماهانه", s);
            var r = Rows();
            // Unread, due in three days; read, overdue by two days.
            Assert.Equal(new[] { "WhiteSmoke", "Bold", "Green" }, new[] { r[0].IsReadColor, r[0].IsBold, r[0].DuDateColor });
            Assert.Equal(new[] { "LightGreen", "None", "Red" }, new[] { r[1].IsReadColor, r[1].IsBold, r[1].DuDateColor });
            Assert.True(r[0].IsDuDay);
            // The first label of each realized cell carries the bold state as well, matching
            // IsBold for the unread and read rows.
            var fonts = Platform.Ui.Invoke(() => ((ITemplatedItemsView<Cell>)Shown().FindByName<ListView>("listView4")).TemplatedItems
                .Select(c => ((Label)((StackLayout)((ViewCell)c).View).Children[0]).FontAttributes).ToArray());
            Assert.Equal(new[] { FontAttributes.Bold, FontAttributes.None }, fonts);
            // Folder 3 is the received archive, where message 6 sits alone; it has no due time, so
            // IsDuDay is false.
            app.Run("back", "pick listy 3");
            r = Rows();
            Assert.Equal("بخشنامه ساعات کاری", Assert.Single(r).Subj);
            Assert.False(r[0].IsDuDay);
            s = app.Run("back", "pick listy 1", "pick listView4 1");
            Assert.Contains("ViewMessage", s);
            Assert.Contains("لطفاً با مرخصی سه روزه", s);
            // With the server gone the folder stops its spinner.
            await app.Server.StopAsync();
            s = app.Run("back", "back", "pick listy 1");
            Assert.Contains("MainTBL", s);
            Assert.DoesNotContain("Loading: running", s);
        }

        [Fact]
        public void MessageShowsAttachmentRepliesAndIsMarkedRead()
        {
            using var app = new TestApp();
            Cartable(app);
            // Row 2 is message 1, sent by holder 3, whose full name is its position name, a dash
            // and sara's name.
            var s = app.Run("pick listy 1", "pick listView4 2");
            Assert.Contains("Label: گزارش عملکرد ماهانه", s);
            Assert.Contains("Label: مدیر مالی - سارا محمدی", s);
            Assert.Contains("Label: گزارش عملکرد ماه گذشته واحد مالی پیوست است.", s);
            s = app.Run("tap پیوست");
            Assert.Contains("modal WebViewPage", s);
            // Attachment 1 belongs to message 1, and the server serves its text at this html path.
            Assert.Contains("Web1: http://worktrack.example/UploadFiles/MessageContent/1.html", s);
            Assert.Contains("درآمد پروازها نسبت به ماه قبل", app.Get("/UploadFiles/MessageContent/1.html"));
            // Reply and forward push the compose page, while the referral button shows it modally;
            // back returns to the message each time.
            Assert.Contains("NavigationPage > NewMessage", app.Run("back", "tap پاسخ"));
            Assert.Contains("NavigationPage > NewMessage", app.Run("back", "tap ارجاع"));
            Assert.Contains("modal NewMessage", app.Run("back", "tap ثبت ارجاع"));
            // The unread one is read once viewed, on the server and when the folder opens again.
            app.Run("back", "back", "pick listView4 1", "back", "back", "pick listy 1");
            Assert.All(Rows(), x => Assert.Equal("LightGreen", x.IsReadColor));
            // TBLSematID=1 is holder 1's received folder id, and every loop row there now has a
            // read date.
            Assert.All(JArray.Parse(app.Get("/api/MainTBLJson?TBLSematID=1")), x => Assert.Equal(JTokenType.Date, x["ReadDate"].Type));
        }

        [Fact]
        public void ComposeChoosesRecipientsAndSendsOrAlerts()
        {
            using var app = new TestApp();
            // The menu's compose after a restart, with the chosen position stored.
            Cartable(app);
            // Quitting after choosing position 1 and starting again checks that the chosen
            // position is stored and used as the sender.
            app.Run("quit");
            app.Start();
            var s = app.Run("menu", "pick MenuList 3");
            // The importance, classification and urgency pickers list the store's lookup values in
            // order.
            Assert.Contains("MSGAhamiat: (اهمیت) {عادی | مهم | خیلی مهم}", s);
            Assert.Contains("MSGTabaghe: (طبقه بندی) {عادی | محرمانه | سری}", s);
            Assert.Contains("MSGArjah: (فوریت) {عادی | فوری | آنی}", s);
            // A subject without a body is refused on the page itself; the ampersand checks that
            // the subject reaches the server unaltered, as asserted after sending.
            Assert.Contains("alert: ارسال: فیلدها را کامل کنید", app.Run("type Subj جلسه فردا & پرواز", "tap ButtonNewMessage"));
            // No recipient yet: the server refuses it and the fields stay.
            s = app.Run("type Body ساعت ده", "tap ButtonNewMessage");
            Assert.Contains("alert: ارسال: خطا", s);
            Assert.Contains("Subj: جلسه فردا & پرواز", s);
            // The recipient popup lists positions by holder id, and row 3 is sara's finance head.
            s = app.Run("tap SendTo");
            Assert.Contains("popup Semat_PerssonPageM", s);
            Assert.Contains("3. مدیر مالی - سارا محمدی", s);
            // Each pick adds a full name to a semicolon-wrapped list; picking row 5 again removes
            // it, so a pick toggles.
            s = app.Run("pick flowListView1 3", "pick flowListView1 5");
            Assert.Contains("SLCList: ;مدیر مالی - سارا محمدی;مدیر فنی - مریم صادقی;", s);
            Assert.Contains("SLCList: ;مدیر مالی - سارا محمدی;\n", app.Run("pick flowListView1 5"));
            s = app.Run("tap تایید");
            Assert.Contains("Entry SendTo: ;مدیر مالی - سارا محمدی;", s);
            // Reopening the popup restores the earlier choice.
            Assert.Contains("SLCList: ;مدیر مالی - سارا محمدی;\n", app.Run("tap SendTo"));
            // The copy field has its own popup and list.
            Assert.Contains("SendTo_CC: ;مدیر فنی - مریم صادقی;", app.Run("tap تایید", "tap SendTo_CC", "pick flowListView1 5", "tap تایید"));
            // A successful send resets the subject and body to their placeholders.
            s = app.Run("tap ButtonNewMessage");
            Assert.Contains("alert: ارسال: پیام با موفقیت ارسال شد", s);
            Assert.Contains("Subj: (موضوع)", s);
            Assert.Contains("Body: (متن پیام)", s);
            // Folder 9 is holder 3's received folder, (3 - 1) * 4 + 1; SendToID holds only the
            // main recipient, wrapped in semicolons.
            var row = JArray.Parse(app.Get("/api/MainTBLJson?TBLSematID=9"))[0];
            Assert.Equal("جلسه فردا & پرواز", (string)row["Subj"]);
            Assert.Equal("مدیر عامل - علی رضایی", (string)row["Sender"]);
            Assert.Equal(";3;", (string)row["SendToID"]);
            // The copy recipient (position 5) receives it too.
            Assert.Equal("جلسه فردا & پرواز", (string)JArray.Parse(app.Get("/api/MainTBLJson?TBLSematID=17"))[0]["Subj"]);
        }

        [Fact]
        public void TabsListFolderKindsAndOpenOne()
        {
            using var app = new TestApp();
            Cartable(app);
            app.Run("quit");
            app.Start();
            // Menu row 2 opens the tabs: all folders, then the received kinds, the sent kinds, the
            // received archive only and the unsent folder only.
            var s = app.Run("menu", "pick MenuList 2");
            Assert.Contains("TabsPage \"کارتابل\" > ContentPage \"همه\"", s);
            Assert.Contains("List_IN: 4 rows", s);
            s = app.Run("tab 2");
            Assert.Contains("1. http://worktrack.example/Images/fontawesome/inbox.png | دریافتی", s);
            Assert.Contains("2. http://worktrack.example/Images/fontawesome/IN_Arc | بایگانی دریافتی", s);
            s = app.Run("tab 3");
            Assert.Contains("1. http://worktrack.example/Images/fontawesome/send.png | ارسالی", s);
            Assert.Contains("2. http://worktrack.example/Images/fontawesome/OU_Not | ارسال نشده", s);
            Assert.Contains("ListContent: 1 rows\n  1. http://worktrack.example/Images/fontawesome/IN_Arc", app.Run("tab 4"));
            Assert.Contains("ListContent: 1 rows\n  1. http://worktrack.example/Images/fontawesome/OU_Not", app.Run("tab 5"));
            // The unsent folder holds seed message 7, the draft stored with IsSend false.
            Assert.Contains("1. پیش‌نویس بودجه سال آینده", app.Run("pick ListContent 1"));
            // The second row among the received kinds is the archive, which shows message 6.
            s = app.Run("back", "tab 2", "pick flowListView2 2");
            Assert.Contains("MainTBL", s);
            Assert.Contains("1. بخشنامه ساعات کاری", s);
        }

        [Fact]
        public void BrowserListsHeadsSearchesLoadsMoreAndChildren()
        {
            using var app = new TestApp();
            app.Login();
            var s = app.Run("menu", "pick MenuList 5");
            // The browser starts with the level 1 positions, the six department heads, ordered by
            // id so that sara's holder 3 comes second.
            Assert.Contains("flowListView1: 6 rows", s);
            Assert.Contains("2. مدیر مالی | سارا محمدی", s);
            // A department word matches holder 3 and the nine holders above 7 whose id % 6 is 3
            // (9, 15 up to 57), ten in all; holder 9 is the first of these.
            s = app.Run("type SearchGoodCategory مالی");
            Assert.Contains("SearchGoodCategoryCount: 10", s);
            Assert.Contains("2. رئیس گروه مالی | لیلا قاسمی", s);
            // The apostrophe in the search text must survive the query; only holder 20 carries
            // that family name.
            s = app.Run("type SearchGoodCategory O'Neil");
            Assert.Contains("SearchGoodCategoryCount: 1\n", s);
            Assert.Contains("1. کارشناس فنی | جان O'Neil", s);
            // The six heads are all of level 1, so further pages of level 1 add nothing.
            s = app.Run("menu", "pick MenuList 5", "more flowListView1", "more flowListView1");
            Assert.Contains("flowListView1: 6 rows", s);
            Assert.Contains("6. مدیر بازرگانی | نرگس کاظمی\n", s);
            // Picking head 1 lists its children, the nine level 2 holders 12, 18 up to 60 whose id
            // % 6 is 0, with holder 12 first.
            s = app.Run("pick flowListView1 1");
            Assert.Contains("flowListView1: 9 rows", s);
            Assert.Contains("1. کاردان دفتر مدیرعامل | محمد حسینی", s);
        }

        [Fact]
        public void GeneralCodeBuildsQueriesAndReturnsBodyOrError()
        {
            using var app = new TestApp();
            app.Start();
            // GeneralCode is built and called on the UI thread, and Call blocks on the returned
            // task's result.
            var gc = Platform.Ui.Invoke(() => new GeneralCode());
            string Call(Func<GeneralCode, Task<string>> f) => Platform.Ui.Invoke(() => f(gc)).Result;
            int[] Ids(string json) => JArray.Parse(json).Select(x => (int)x["id"]).ToArray();
            // Page 2 of size 10 without sorting gives ids 11 to 20. The descending variants count
            // from the end, so their page 2 is 50 down to 41. With no size given, page 2 spans 40
            // down to 21, so those pages hold 20 rows.
            Assert.Equal(Enumerable.Range(11, 10), Ids(Call(g => g.GetTableDataNoSort(2, "GoodCategories", 10))));
            Assert.Equal(Enumerable.Range(41, 10).Reverse(), Ids(Call(g => g.GetFoundations(2, "GoodCategories", 10))));
            Assert.Equal(Enumerable.Range(21, 20).Reverse(), Ids(Call(g => g.GetTableData(2, "GoodCategories", null))));
            // Ordering by FullName descending must match an ordinal descending sort of the same
            // names.
            var names = JArray.Parse(Call(g => g.GetTableDataOrderBy(1, "GoodCategories", 60, "desc", "FullName", "", ""))).Select(x => (string)x["FullName"]).ToList();
            Assert.Equal(names.OrderByDescending(x => x, StringComparer.Ordinal), names);
            Assert.Equal(new[] { 20 }, Ids(Call(g => g.GetTableDataSearch(1, "GoodCategories", 10, "O'Neil", "FullName", "substringof"))));
            Assert.Equal(new[] { 20 }, Ids(Call(g => g.GetFoundationSearch(1, "GoodCategories", 10, "O'Neil"))));
            Assert.Equal(new[] { 3 }, Ids(Call(g => g.GetFoundationSearchNew(1, "GoodCategories", 10, "سارا", "FirstName"))));
            Assert.Equal(new[] { 20 }, Ids(Call(g => g.GetApiDataEqual("GoodCategories", "Family", "O'Neil"))));
            // DepaID 2 is department index 1: head 4 and the holders above 7 whose id % 6 is 1.
            Assert.Equal(new[] { 4, 13, 19, 25, 31, 37, 43, 49, 55 }, Ids(Call(g => g.GetApiDataEqualint("GoodCategories", "DepaID", "2"))));
            Assert.Equal(3, (int)JObject.Parse(Call(g => g.GetApiDataSingle("GoodCategories", 3)))["id"]);
            // An unknown id gives null, not error text.
            Assert.Null(Call(g => g.GetApiDataSingle("GoodCategories", 999)));
            // A malformed filter returns text with the HTTP status instead of throwing.
            Assert.Contains("400", Call(g => g.GetApiDataWithParamNumber("GoodCategories", "?$filter=bogus")));
            // Pointing the process-wide default proxy at a closed port makes the request fail with
            // a refused connection; it is then set back to the test server's address.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
            Assert.Contains("refused", Call(g => g.GetApiData("GoodCategories")), StringComparison.OrdinalIgnoreCase);
            HttpClient.DefaultProxy = new WebProxy(app.Url);
        }

        [Fact]
        public async Task DownloadHelpersReportProgressAndStoreArchive()
        {
            using var app = new TestApp();
            app.Start();
            var sink = new Sink();
            var url = "http://vendor.example/UploadFiles/Apps/com.example.AppAviationForm.apk";
            // The apk download reports progress more than once, each report with the 6144-byte
            // total of the seeded file, and the last one marked finished.
            Assert.Equal(6144, Platform.Ui.Invoke(() => DownloadNewVerPage.CreateDownloadTask(url, sink)).Result);
            Assert.True(sink.All.Count > 1);
            Assert.All(sink.All, p => Assert.Equal(6144, p.TotalBytes));
            Assert.True(sink.All.Last().IsFinished);
            Assert.Contains("popup DownloadNewVerPage", app.Run("back"));
            var archive = "http://peyk.vendor.example/UploadFiles/Apps/com.example.AppAviationForm.rar";
            // The archive download is started directly on the update popup; it saves the file
            // under Documents and closes the popup.
            Platform.Ui.Invoke(() => ((DownloadNewVerPage)PopupNavigation.PopupStack.Last()).CreateDownloadTask1(archive));
            // An empty command runs nothing and returns the current screen, here the welcome page.
            Assert.StartsWith("== RootPage > NavigationPage > WelcomePage", app.Run(""));
            var file = Path.Combine(app.DataHome, "Documents", "com.example.AppAviationForm.rar");
            var bytes = File.ReadAllBytes(file);
            Assert.Equal(5120, bytes.Length);
            // The store seeds its archive bytes to start with PK, so this checks that the saved
            // file holds those bytes.
            Assert.Equal("PK", System.Text.Encoding.ASCII.GetString(bytes, 0, 2));
            // A failed download alerts.
            await app.Server.StopAsync();
            Platform.Ui.Invoke(() => new DownloadNewVerPage().CreateDownloadTask1(archive));
            var s = app.Run("");
            Assert.Contains("alert: خطا: خطا در دریافت", s);
            Assert.DoesNotContain("!! crash", s);
        }
    }
}

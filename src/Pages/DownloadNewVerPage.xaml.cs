/*
 * Downloads an APK from a fixed URL through the plugin download manager, showing a loading view
 * while it polls the download's status once a second and closing this popup as soon as the status
 * leaves the active states. Two WebClient helpers offer other ways to fetch a URL: one runs an
 * event-driven download that updates the progress bar and saves the bytes to the documents folder,
 * the other streams the response in chunks and reports running byte counts. Choosing later simply
 * closes the popup.
 */
using Plugin.DownloadManager;
using Plugin.DownloadManager.Abstractions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Pages
{
    public partial class DownloadNewVerPage : PopupPage
    {
        public DownloadNewVerPage()
        {
            InitializeComponent();
            // The loading view stays hidden until a download is actually started.
            LoadFile1.IsVisible = false;
        }

        private async void BTNDownload_Clicked(object sender, EventArgs e1)
        {
            var durl = "http://vendor.example/UploadFiles/Apps/com.example.AppAviationForm.apk";
            LoadFile1.IsVisible = true;
            var downloadManager = CrossDownloadManager.Current;
            var file = downloadManager.CreateDownloadFile(durl);


            downloadManager.Start(file, true);
            var isDownloading = true;
            // The popup closes once the status reaches COMPLETED, FAILED or CANCELED, so a failed
            // download closes it the same way a finished one does.
            while (isDownloading)
            {
                await Task.Delay(1000);
                isDownloading = IsDownloading(file);
                if (!isDownloading)
                {
                    LoadFile1.IsVisible = false;
                    await PopupNavigation.PopAsync(true);
                }
            }
        }

        /// <summary>
        /// Null counts as not downloading, so the polling loop ends. PAUSED counts as still
        /// downloading, so a paused download keeps the loop polling. Any status outside the listed
        /// ones throws.
        /// </summary>
        private bool IsDownloading(IDownloadFile file)
        {
            if (file == null) return false;

            switch (file.Status)
            {
                case DownloadFileStatus.INITIALIZED:
                case DownloadFileStatus.PAUSED:
                case DownloadFileStatus.PENDING:
                case DownloadFileStatus.RUNNING:
                    return true;
                case DownloadFileStatus.COMPLETED:
                case DownloadFileStatus.FAILED:
                case DownloadFileStatus.CANCELED:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int CreateDownloadTask1(string urlToDownload)
        {
            WebClient webClient = new WebClient();
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WebClientDownloadProgressChanged);
            webClient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(WebClient_DownloadDataCompleted);
            // The URL string is passed as the user state so the completion handler can derive the
            // local file name from it.
            webClient.DownloadDataAsync(new Uri(urlToDownload), urlToDownload);

            // Returns 0 right away; the download carries on through the event handlers.
            return 0;
        }

        public static async void WebClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            // On an error or a cancellation, only an alert is shown and no file is written.
            if (e.Error != null || e.Cancelled)
            {
                await Application.Current.MainPage.DisplayAlert("خطا", "خطا در دریافت", "بستن");
                return;
            }
            byte[] bytes = e.Result;
            string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string localFilename = System.IO.Path.GetFileName(new Uri((string)e.UserState).LocalPath);
            string localPath = System.IO.Path.Combine(documentsPath, localFilename);
            // Writes the whole payload in one call, overwriting any file already at that path.
            System.IO.File.WriteAllBytes(localPath, bytes);

            // Clean Up
            await PopupNavigation.PopAsync(true);
        }
        public static async Task<int> CreateDownloadTask(string urlToDownload, IProgress<DownloadBytesProgress> progessReporter)
        {
            int receivedBytes = 0;
            int totalBytes = 0;
            using WebClient client = new WebClient();
            using (var stream = await client.OpenReadTaskAsync(urlToDownload)) //شروع دانلود فایل
            {
                // محتوای فایل و خواندن بصورت تکه تکه
                var buffer = new byte[4096];
                // If the Content-Length header is missing or not a number, TryParse leaves
                // totalBytes at 0.
                int.TryParse(client.ResponseHeaders[HttpResponseHeader.ContentLength], out totalBytes);
                while (true)
                {

                    // ReadAsync returns 0 only at the end of the stream, which ends the loop.
                    var bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length);
                    if (bytesRead == 0)
                    {
                        await Task.Yield();
                        break;
                    };
                    receivedBytes += bytesRead;
                    if (progessReporter != null) //بروزرسانی اطلاعات
                    {
                        // The reported count is cumulative, e.g. reads of 4096 then 1000 bytes
                        // report 4096 and then 5096, each against the same total.
                        var args = new DownloadBytesProgress(urlToDownload, receivedBytes, totalBytes);
                        progessReporter.Report(args);
                    }
                }
            }
            return receivedBytes;
        }

        public async void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Converts the 0–100 percentage to the 0–1 range the progress bar uses, e.g. 45
            // becomes 0.45.
            progress1.Progress = e.ProgressPercentage / 100.0;
        }

        private async void Later_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.PopAsync(true);
        }
    }
}

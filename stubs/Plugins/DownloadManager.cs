// Stand-in for the Plugin.DownloadManager package (not served by any registry): only the members the app calls.
// Start downloads the URL with HttpClient in the background into LocalApplicationData/AppAviationForm/Downloads.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Plugin.DownloadManager.Abstractions;

namespace Plugin.DownloadManager.Abstractions
{
    public enum DownloadFileStatus { INITIALIZED, PENDING, RUNNING, PAUSED, COMPLETED, CANCELED, FAILED }

    public interface IDownloadFile
    {
        DownloadFileStatus Status { get; }
    }

    public interface IDownloadManager
    {
        IDownloadFile CreateDownloadFile(string url);
        void Start(IDownloadFile file, bool mobileNetworkAllowed);
    }
}

namespace Plugin.DownloadManager
{
    public static class CrossDownloadManager
    {
        public static IDownloadManager Current { get; } = new HttpDownloadManager();

        sealed class DownloadFile : IDownloadFile
        {
            public string Url { get; set; }
            public DownloadFileStatus Status { get; set; }
        }

        sealed class HttpDownloadManager : IDownloadManager
        {
            public IDownloadFile CreateDownloadFile(string url) => new DownloadFile { Url = url };

            /// <summary>
            /// mobileNetworkAllowed is ignored here and any network is used, unlike the plugin,
            /// which keeps the download off mobile data when it is false.
            /// </summary>
            public void Start(IDownloadFile file, bool mobileNetworkAllowed)
            {
                var f = (DownloadFile)file;
                f.Status = DownloadFileStatus.PENDING;
                Task.Run(async () =>
                {
                    try
                    {
                        var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AppAviationForm", "Downloads");
                        Directory.CreateDirectory(dir);
                        var path = Path.Combine(dir, Uri.UnescapeDataString(Path.GetFileName(new Uri(f.Url).AbsolutePath)));
                        f.Status = DownloadFileStatus.RUNNING;
                        using (var client = new HttpClient())
                        using (var response = await client.GetAsync(f.Url, HttpCompletionOption.ResponseHeadersRead))
                        {
                            response.EnsureSuccessStatusCode();
                            using (var output = File.Create(path))
                                await response.Content.CopyToAsync(output);
                        }
                        f.Status = DownloadFileStatus.COMPLETED;
                    }
                    catch (Exception)
                    {
                        f.Status = DownloadFileStatus.FAILED;
                    }
                });
            }
        }
    }
}

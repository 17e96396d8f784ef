/*
 * Holds a snapshot of one file download: its name, the bytes received so far and the total, with
 * completion derived from those two counts.
 */
namespace AppAviationForm.Pages
{
    public class DownloadBytesProgress
    {
        public int TotalBytes { get; private set; }
        public int BytesReceived { get; private set; }
        public float PercentComplete
        {
            get
            {
                // Returns a fraction from 0 to 1, not a percentage: 50 of 200 bytes gives 0.25. A
                // TotalBytes of 0 yields NaN or Infinity rather than an exception.
                return ((float)BytesReceived / TotalBytes);
            }
        }

        public string Filename { get; private set; }

        public bool IsFinished { get { return BytesReceived == TotalBytes; } }

        public DownloadBytesProgress(string fileName, int bytesReceived, int totalBytes)
        {
            Filename = fileName;
            BytesReceived = bytesReceived;
            TotalBytes = totalBytes;
        }
    }
}

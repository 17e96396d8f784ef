// Stand-in for the ZXing.Net.Mobile.Forms package (not served by any registry): only the members the app uses,
// plus Scan(text), through which the host plays the camera.
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(ZXing.Result result);

    public class ZXingScannerPage : ContentPage
    {
        public bool IsScanning { get; set; }

        public event ScanResultDelegate OnScanResult;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
        }

        public void Scan(string text)
        {
            if (IsScanning)
                OnScanResult?.Invoke(new ZXing.Result(text, null, null, ZXing.BarcodeFormat.QR_CODE));
        }
    }
}

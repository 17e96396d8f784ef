// Stand-in for the Xam.Plugin.Connectivity package (not served by any registry): only the members the app calls.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public sealed class ConnectivityService
    {
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }

    public static class CrossConnectivity
    {
        public static ConnectivityService Current { get; } = new ConnectivityService();
    }
}

// Stand-in for the Xam.Plugin.DeviceInfo package (not served by any registry): only the members the app calls.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Id { get; }
        string Model { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new ThisMachine();

        sealed class ThisMachine : IDeviceInfo
        {
            public string Id { get; } = ReadId();
            /// <summary>
            /// Model gives the operating system's description here, where the plugin gives the
            /// device model.
            /// </summary>
            public string Model => RuntimeInformation.OSDescription;

            static string ReadId()
            {
                try { var id = File.ReadAllText("/etc/machine-id").Trim(); if (id.Length > 0) return id; }
                catch (Exception) { }
                return Environment.MachineName;
            }
        }
    }
}

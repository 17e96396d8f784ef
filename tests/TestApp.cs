using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using AppAviationForm.Host;
using AppAviationForm.Server;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppAviationForm.Tests
{
    /// <summary>
    /// One run of the app as a fresh install: the server stand-in in-process on a free port with its
    /// seed, the app's HTTP sent to it through the proxy setting, a new properties folder, the phone
    /// stand-in. The app's static fields start as a new process would have them.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        static readonly FieldInfo[] AppStatics = typeof(App).GetFields(BindingFlags.Public | BindingFlags.Static);
        static readonly object[] AppDefaults = AppStatics.Select(f => f.GetValue(null)).ToArray();

        public readonly WebApplication Server;
        public readonly string Url;
        public readonly string DataHome = Path.Combine(Path.GetTempPath(), "aaf-" + Guid.NewGuid().ToString("N"));
        public Phone Phone { get; private set; }

        public TestApp()
        {
            Server = ServerApp.Create("http://127.0.0.1:0");
            Server.StartAsync().GetAwaiter().GetResult();
            Url = Server.Urls.First();
            HttpClient.DefaultProxy = new WebProxy(Url);
            WebRequest.DefaultWebProxy = new WebProxy(Url);
            Directory.CreateDirectory(DataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            Environment.SetEnvironmentVariable("HOME", DataHome);
        }

        /// <summary>Starts the app as the phone does and returns the first screen.</summary>
        public string Start()
        {
            Phone?.Dispose();
            for (int i = 0; i < AppStatics.Length; i++)
                AppStatics[i].SetValue(null, AppDefaults[i]);
            Phone = new Phone();
            return Phone.Start();
        }

        /// <summary>Runs the commands in turn and returns what the last one printed.</summary>
        public string Run(params string[] commands)
        {
            string screen = null;
            foreach (var command in commands)
                screen = Phone.Run(command);
            return screen;
        }

        /// <summary>Starts the app and logs in as the user, landing on the positions page.</summary>
        public string Login(string user = "ali", string password = "123456")
        {
            Start();
            return Run("back", "tap بعدا", "tap ورود به سامانه", "type UserName " + user, "type Pass " + password, "tap LoginBut");
        }

        /// <summary>What the server answers to a GET, as the app's own requests reach it.</summary>
        public string Get(string pathAndQuery) => new HttpClient().GetStringAsync("http://worktrack.example" + pathAndQuery).Result;

        public void Dispose()
        {
            Phone?.Dispose();
            Server.StopAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            try { Directory.Delete(DataHome, true); } catch (IOException) { }
        }
    }
}

// Stand-in for the phone head's platform (what Xamarin.Forms.Platform.Android would install):
// the main thread, platform services, system resources, the properties store and debug output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AppAviationForm.Host
{
    // The phone's main (UI) thread: runs posted work in order and counts running async void methods.
    public sealed class UiThread : SynchronizationContext
    {
        readonly Queue<Action> queue = new Queue<Action>();
        readonly object gate = new object();
        int ops, stuck;
        bool busy;
        public readonly Thread Thread;

        public UiThread()
        {
            Thread = new Thread(Loop) { IsBackground = true, Name = "ui" };
            Thread.Start();
        }

        void Loop()
        {
            while (true)
            {
                Action a;
                lock (gate)
                {
                    while (queue.Count == 0) Monitor.Wait(gate);
                    a = queue.Dequeue();
                    busy = true;
                }
                SetSynchronizationContext(this);
                try { a(); }
                catch (Exception e) { Platform.Crash(e); }
                lock (gate) { busy = false; Monitor.PulseAll(gate); }
            }
        }

        void Enqueue(Action a) { lock (gate) { queue.Enqueue(a); Monitor.PulseAll(gate); } }
        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });
        public override void OperationStarted() => Interlocked.Increment(ref ops);
        public override void OperationCompleted() { Interlocked.Decrement(ref ops); lock (gate) Monitor.PulseAll(gate); }
        public override SynchronizationContext CreateCopy() => this;

        // Runs f on the UI thread and waits for it; its exception is rethrown to the caller.
        public T Invoke<T>(Func<T> f)
        {
            if (Thread.CurrentThread == Thread) return f();
            T r = default;
            ExceptionDispatchInfo err = null;
            using var done = new ManualResetEventSlim();
            Enqueue(() => { try { r = f(); } catch (Exception e) { err = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } });
            done.Wait();
            err?.Throw();
            return r;
        }

        // Runs a on the UI thread; an exception is printed as a crash.
        public void Run(Action a) => Invoke(() => { try { a(); } catch (Exception e) { Platform.Crash(e); } return 0; });

        // Waits until no work is queued and no async void method runs (or stop() holds); false on timeout,
        // after which the methods still running count as stuck and are no longer waited for.
        public bool Settle(Func<bool> stop, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            lock (gate)
                while (true)
                {
                    stuck = Math.Min(stuck, Volatile.Read(ref ops));
                    if (queue.Count == 0 && !busy && (Volatile.Read(ref ops) <= stuck || stop())) return true;
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) { stuck = ops; return false; }
                    Monitor.Wait(gate, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
                }
        }
    }

    public static class Platform
    {
        public static UiThread Ui { get; private set; }
        static readonly StringBuilder output = new StringBuilder();
        static readonly object installLock = new object();

        // The app's data folder (LocalApplicationData follows XDG_DATA_HOME); a phone makes it at install.
        public static string DataDir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.DoNotVerify), "AppAviationForm");

        public static void Print(string line) { lock (output) output.Append(line).Append('\n'); }
        public static string Take() { lock (output) { var s = output.ToString(); output.Clear(); return s; } }

        public static void Crash(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null) e = e.InnerException;
            var frames = (e.StackTrace ?? "").Split('\n').Select(l => l.TrimEnd()).Where(l => l.Length > 0 && !l.Contains(" AppAviationForm.Host.")).Take(3);
            Print($"!! crash: {e.GetType().FullName}: {e.Message}\n" + string.Join("\n", frames));
            for (var i = e.InnerException; i != null; i = i.InnerException) Print($"   <- {i.GetType().FullName}: {i.Message}");
        }

        // Installs the platform once per process (Xamarin.Forms keeps it in statics).
        public static void Install()
        {
            lock (installLock)
            {
                if (Ui != null) return;
                Ui = new UiThread();
                Trace.Listeners.Add(new DebugOutput());
                Device.PlatformServices = new Services();
                Device.Info = new Screen();
                Device.SetIdiom(TargetIdiom.Phone);
                Device.SetFlags(Array.Empty<string>());
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                DependencyService.Register<IDeserializer, PropertiesFile>();
                MessagingCenter.Subscribe<Page, AlertArguments>(installLock, Page.AlertSignalName, (p, a) => Phone.OnAlert(a));
            }
        }

        sealed class Services : IPlatformServices
        {
            public bool IsInvokeRequired => Thread.CurrentThread != Ui.Thread;
            /// <summary>
            /// Always the light theme here; a phone reports its current system setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            /// <summary>
            /// Fixed to Android, so Device.RuntimePlatform checks and OnPlatform values always take
            /// the Android branch.
            /// </summary>
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => Ui.Post(_ => action(), null);
            public Ticker CreateTicker() => new FrameTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Append(typeof(App).Assembly).Distinct().ToArray();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            /// <summary>
            /// Named colors always come back as Color.Default, so no platform color name resolves
            /// here.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken ct) => new HttpClient().GetStreamAsync(uri, ct);
            public IIsolatedStorageFile GetUserStoreForApplication() => new NoStore();
            /// <summary>
            /// Opening a link or quitting only prints a line; nothing is launched and the process
            /// keeps running.
            /// </summary>
            public void OpenUriAction(Uri uri) => Print("open: " + uri);
            public void QuitApplication() => Print("(app quit)");
            /// <summary>
            /// Every native size request is zero by zero here, while a renderer measures the real
            /// control.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double w, double h) => new SizeRequest(new Size(0, 0));

            public double GetNamedSize(NamedSize size, Type target, bool absolute) => size switch
            {
                NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
                NamedSize.Body => 16, NamedSize.Title => 24, NamedSize.Subtitle => 16, NamedSize.Caption => 12, _ => 14
            };

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer t = null;
                t = new Timer(_ => Ui.Post(__ => { if (callback()) t.Change(interval, Timeout.InfiniteTimeSpan); else t.Dispose(); }, null),
                    null, interval, Timeout.InfiniteTimeSpan);
            }
        }

        // Animation frames every 16 ms on the UI thread.
        sealed class FrameTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => Ui.Post(__ => SendSignals(), null), null, 16, 16);
            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }

        // Image cache store: the text screen never loads images, so it keeps nothing.
        sealed class NoStore : IIsolatedStorageFile
        {
            public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
        }

        /// <summary>
        /// A fixed portrait screen size that never changes, so no rotation or resize ever reaches
        /// the app.
        /// </summary>
        sealed class Screen : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        sealed class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// An empty dictionary, so the platform's built-in styles such as
            /// Device.Styles.BodyStyle have nothing behind them here.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        // Application.Properties as plain JSON values in the local application-data folder (XDG_DATA_HOME).
        sealed class PropertiesFile : IDeserializer
        {
            static string FilePath => Path.Combine(DataDir, "properties.json");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                var d = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    using var reader = new JsonTextReader(new StreamReader(FilePath)) { DateParseHandling = DateParseHandling.None };
                    // Numbers come back as int when they fit, else as long or double; dates stay
                    // strings because date parsing is off, and nested values come back as JSON
                    // text, whereas the phone's own store returns each value with the type it was
                    // saved with.
                    foreach (var p in JObject.Load(reader).Properties())
                        d[p.Name] = p.Value is JValue v ? (v.Value is long l && l >= int.MinValue && l <= int.MaxValue ? (int)l : v.Value) : p.Value.ToString();
                }
                return Task.FromResult<IDictionary<string, object>>(d);
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                Directory.CreateDirectory(DataDir);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(properties, Formatting.Indented));
                return Task.CompletedTask;
            }
        }

        // System.Diagnostics.Debug output reaches Trace listeners on .NET; printed as "debug: ..." lines.
        sealed class DebugOutput : TraceListener
        {
            string pending = "";
            public override void Write(string message) { lock (this) pending += message; }
            public override void WriteLine(string message)
            {
                lock (this) { Print("debug: " + pending + message); pending = ""; }
            }
        }
    }
}

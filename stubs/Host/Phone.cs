// Stand-in for the phone's screen and touch input (the renderer part of a Xamarin.Forms platform head):
// shows the visible page as text and turns typed commands into taps, typing and device events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Net.Mobile.Forms;

namespace AppAviationForm.Host
{
    public sealed class Phone : IDisposable
    {
        sealed class Oops : Exception { public Oops(string m) : base(m) { } }
        sealed class Item { public Element E; public string Kind, Name, Value, Text; }

        static volatile AlertArguments alert;
        static UiThread Ui => Platform.Ui;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly Dictionary<object, string> names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
        List<Page> live = new List<Page>();
        Task sleep;

        public bool Quit { get; private set; }

        public Phone() { Platform.Install(); alert = null; }

        // What the phone head does at launch: new App(), the push token, Start; returns the first screen.
        public string Start()
        {
            System.IO.Directory.CreateDirectory(Platform.DataDir);
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));
            Ui.Run(() => new App());
            if (Application.Current != null)
            {
                Ui.Run(() => CrossFirebasePushNotification.Current.IssueToken());
                Ui.Run(() => Application.Current.SendStart());
            }
            return Finish();
        }

        // Runs one command; returns what it printed (alerts, debug lines, crashes) and the screen.
        public string Run(string command)
        {
            if (Quit) return "?? the app has quit\n";
            command = command.Trim();
            int sp = command.IndexOf(' ');
            string verb = sp < 0 ? command : command[..sp], arg = sp < 0 ? "" : command[(sp + 1)..].Trim();
            if (verb.Length > 0)
                try { Ui.Invoke(() => { Do(verb, arg); return 0; }); }
                catch (Oops e) { Platform.Print("?? " + e.Message); }
                catch (Exception e) { Platform.Crash(e); }
            if (sleep == null) return Finish();
            Ui.Settle(() => false, TimeSpan.FromSeconds(30));
            if (!sleep.Wait(TimeSpan.FromSeconds(30))) Platform.Print("!! properties not saved");
            // Sleep is taken as the end of the app: afterwards Run refuses every command, while a
            // phone could later resume the app.
            Quit = true;
            return Platform.Take() + "(quit)\n";
        }

        public string Screen() => Ui.Invoke(Render);

        public void Dispose()
        {
            Ui.Settle(() => true, TimeSpan.FromSeconds(5));
            Ui.Run(() =>
            {
                while (PopupNavigation.PopupStack.Count > 0) PopupNavigation.PopAsync();
                object push = CrossFirebasePushNotification.Current;
                foreach (var f in push.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(push, null);
                Application.Current = null;
            });
            alert = null;
            Platform.Take();
        }

        internal static void OnAlert(AlertArguments a)
        {
            Platform.Print(AlertText(a));
            // A dialog with only a cancel button is answered false at once, so the awaiting code
            // resumes with no command; a phone keeps the dialog open until the user taps it.
            if (a.Accept == null) a.SetResult(false);
            else alert = a;
        }

        static string AlertText(AlertArguments a) =>
            $"alert: {a.Title}: {OneLine(a.Message)}" + (a.Accept != null ? $" [{a.Accept}]" : "") + (a.Cancel != null ? $" [{a.Cancel}]" : "");

        // Runs queued work until the app is idle, waits on an alert or shows a new page (which a renderer enables
        // while the page's own work still runs), sending Appearing/Disappearing as pages change.
        string Finish()
        {
            try
            {
                for (int i = 0; i < 10; i++)
                {
                    if (!Ui.Settle(() => alert != null || Visible().Any(p => !p.IsPlatformEnabled), TimeSpan.FromSeconds(30))) { Platform.Print("!! still busy after 30 s"); break; }
                    if (!Ui.Invoke(Update)) break;
                }
            }
            catch (Exception e) { Platform.Crash(e); }
            return Platform.Take() + Screen();
        }

        bool Update()
        {
            var now = new List<Page>();
            var off = Visible(now).Concat(now).Where(p => !p.IsPlatformEnabled).ToList();
            // Pages are marked platform-enabled without any native renderer, so nothing here gives
            // them a screen size or lays them out as a phone would.
            foreach (var p in off) p.IsPlatformEnabled = true;
            var gone = Enumerable.Reverse(live).Where(p => !now.Contains(p)).ToList();
            var come = now.Where(p => !live.Contains(p)).ToList();
            live = now;
            foreach (var p in gone) Send(p.SendDisappearing);
            foreach (var p in come) Send(p.SendAppearing);
            return off.Count + gone.Count + come.Count > 0;
        }

        static void Send(Action a) { try { a(); } catch (Exception e) { Platform.Crash(e); } }

        // The pages on screen, outermost first (the last one is shown); live gets every page a renderer keeps appeared.
        static List<Page> Visible(List<Page> live = null)
        {
            var vis = new List<Page>();
            var main = Application.Current?.MainPage;
            if (main == null) return vis;
            var modals = main.Navigation.ModalStack;
            Unwrap(modals.Count > 0 ? modals[^1] : main, vis, live);
            var popups = PopupNavigation.PopupStack;
            if (popups.Count > 0) { vis.Clear(); vis.Add(popups[^1]); }
            return vis;
        }

        static List<Page> Shown() { var vis = Visible(); return vis.Count > 0 ? vis : throw new Oops("no page on screen"); }

        static void Unwrap(Page p, List<Page> vis, List<Page> live)
        {
            while (p != null)
            {
                vis?.Add(p);
                live?.Add(p);
                if (p is FlyoutPage f)
                {
                    Unwrap(f.IsPresented ? f.Detail : f.Flyout, null, live);
                    p = f.IsPresented ? f.Flyout : f.Detail;
                }
                else p = (p as IPageContainer<Page>)?.CurrentPage;
            }
        }

        string Render()
        {
            var vis = Visible();
            if (vis.Count == 0) return "== (no page)\n";
            bool popup = PopupNavigation.PopupStack.Count > 0;
            bool modal = !popup && Application.Current.MainPage.Navigation.ModalStack.Count > 0;
            var sb = new StringBuilder("== ").Append(popup ? "popup " : modal ? "modal " : "")
                .AppendJoin(" > ", vis.Select(p => p.GetType().Name + (string.IsNullOrEmpty(p.Title) ? "" : $" \"{p.Title}\""))).Append('\n');
            foreach (var i in Views(vis))
                sb.Append(i.Kind == null ? "  " + i.Value : i.Kind + (i.Name != null ? " " + i.Name : "") + (i.Value != null ? ": " + i.Value : "")).Append('\n');
            if (alert != null) sb.Append(AlertText(alert)).Append(" (waiting: ok / cancel)\n");
            return sb.ToString();
        }

        // Toolbar items and visible views of the shown page, depth first.
        List<Item> Views(List<Page> vis)
        {
            names.Clear();
            foreach (var p in vis) AddNames(p);
            var list = new List<Item>();
            var shown = vis[^1];
            var bar = shown.ToolbarItems.ToList();
            if (vis.LastOrDefault(p => p is NavigationPage) is NavigationPage nav && nav.CurrentPage != null)
                bar.AddRange(nav.CurrentPage.ToolbarItems.Except(bar));
            foreach (var t in bar) Add(list, t, "Toolbar", $"[{t.Text}]", t.Text);
            if (shown is ContentPage cp) Walk(cp.Content, list);
            return list;
        }

        void Add(List<Item> list, Element e, string kind, string value, string text = null) =>
            list.Add(new Item { E = e, Kind = kind, Value = value, Text = text, Name = names.TryGetValue(e, out var n) ? n : null });

        // x:Name fields (and other view fields) of the app's pages and views.
        void AddNames(object o)
        {
            for (var t = o.GetType(); t != null && t.Assembly != typeof(Element).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Element).IsAssignableFrom(f.FieldType) && !f.Name.StartsWith("<") && f.GetValue(o) is Element e)
                        names.TryAdd(e, f.Name);
        }

        void Walk(Element e, List<Item> list)
        {
            if (e == null || e is VisualElement v && !v.IsVisible) return;
            AddNames(e);
            if (e is ListView lv)
            {
                var rows = Rows(lv);
                Add(list, lv, "ListView", rows.Count + " rows");
                for (int i = 0; i < rows.Count; i++) list.Add(new Item { E = rows[i], Value = $"{i + 1}. {CellText(rows[i])}" });
                return;
            }
            var (kind, value, text) = Leaf(e);
            if (kind != null)
            {
                if (value != null) Add(list, e, kind, value, text);
                return;
            }
            bool tap = e is View w && w.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
            if (tap || e.GetType().Assembly != typeof(Element).Assembly) Add(list, e, e.GetType().Name, tap ? "(tap)" : null);
            if (e is Layout l) foreach (var c in ((IElementController)l).LogicalChildren) Walk(c, list);
        }

        static (string kind, string value, string text) Leaf(Element e) => e switch
        {
            Label l => ("Label", LabelText(l), LabelText(l)),
            Button b => ("Button", $"[{b.Text}]", b.Text),
            Entry x => ("Entry", Input(x.Text, x.Placeholder), x.Text),
            Editor x => ("Editor", Input(x.Text, x.Placeholder), x.Text),
            SearchBar x => ("SearchBar", Input(x.Text, x.Placeholder), x.Text),
            Switch s => ("Switch", s.IsToggled ? "on" : "off", null),
            Picker p => ("Picker", (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : $"({p.Title})")
                + " {" + string.Join(" | ", p.Items) + "}", null),
            Image i => ("Image", Src(i.Source), null),
            WebView w => ("WebView", w.Source is UrlWebViewSource u ? u.Url : w.Source is HtmlWebViewSource h ? "html " + OneLine(h.Html) : "", null),
            ProgressBar p => ("ProgressBar", p.Progress.ToString("0.##", Inv), null),
            ActivityIndicator a => ("ActivityIndicator", a.IsRunning ? "running" : null, null),
            _ => (null, null, null)
        };

        static string LabelText(Label l) => OneLine(l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text);
        static string Input(string text, string placeholder) => !string.IsNullOrEmpty(text) ? OneLine(text) : string.IsNullOrEmpty(placeholder) ? "" : $"({placeholder})";
        static string OneLine(string s) => (s ?? "").Replace("\r", "").Replace('\n', ' ');
        static string Join(IEnumerable<string> parts) => string.Join(" | ", parts.Where(s => !string.IsNullOrEmpty(s)));

        static string Src(ImageSource s) => s switch
        {
            FileImageSource f => f.File,
            UriImageSource u => u.Uri?.ToString(),
            null => "",
            _ => "(" + s.GetType().Name + ")"
        };

        string CellText(Cell c) => c switch
        {
            TextCell t => Join(new[] { t.Text, t.Detail }),
            ViewCell v => Join(Leaves(v.View)),
            _ => c.GetType().Name
        };

        IEnumerable<string> Leaves(View v)
        {
            var list = new List<Item>();
            Walk(v, list);
            return list.Select(i => i.Value == "(tap)" ? null : i.Value);
        }

        // The list's cells, made from its template with each item as BindingContext.
        static List<Cell> Rows(ListView lv)
        {
            // Every row is built up front from the templated items, whereas a native list builds
            // only the rows it shows.
            var t = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
            return Enumerable.Range(0, t.Count).Select(i => t[i]).ToList();
        }

        void Do(string verb, string arg)
        {
            var app = Application.Current ?? throw new Oops("no app");
            if (alert != null && verb == "back") verb = "cancel";
            if (alert != null && verb != "ok" && verb != "cancel" && verb != "push" && verb != "quit") throw new Oops("an alert waits: ok or cancel");
            int n;
            switch (verb)
            {
                case "tap":
                    Tap(arg);
                    break;
                case "type":
                    {
                        var (name, text) = Split(arg);
                        var e = Find(name);
                        // The whole text is set in one step, so TextChanged fires once with the
                        // final value, not once per key as typing on a keyboard would.
                        if (e is Entry x) x.Text = text;
                        else if (e is Editor y) y.Text = text;
                        else if (e is SearchBar z) z.Text = text;
                        else throw new Oops(name + " is not an entry");
                        break;
                    }
                case "pick":
                    {
                        var (name, num) = Split(arg);
                        var e = Find(name);
                        n = Number(num);
                        if (e is ListView lv)
                        {
                            var rows = Rows(lv);
                            if (n < 1 || n > rows.Count) throw new Oops($"no row {n}");
                            lv.NotifyRowTapped(n - 1, rows[n - 1]);
                        }
                        else if (e is Picker p)
                        {
                            if (n < 1 || n > p.Items.Count) throw new Oops($"no item {n}");
                            // The index is set directly; the selection dialog a phone opens for a
                            // picker never appears.
                            p.SelectedIndex = n - 1;
                        }
                        else throw new Oops(name + " is not a list or picker");
                        break;
                    }
                case "toggle":
                    {
                        var e = Find(arg);
                        if (e is Switch s) s.IsToggled = !s.IsToggled;
                        else throw new Oops(arg + " is not a switch");
                        break;
                    }
                case "tab":
                    {
                        n = Number(arg);
                        var m = Visible().LastOrDefault(p => p is TabbedPage || p is CarouselPage) ?? throw new Oops("no tabs on screen");
                        if (m is TabbedPage t) t.CurrentPage = t.Children.ElementAtOrDefault(n - 1) ?? throw new Oops($"no tab {n}");
                        else if (m is CarouselPage c) c.CurrentPage = c.Children.ElementAtOrDefault(n - 1) ?? throw new Oops($"no tab {n}");
                        break;
                    }
                case "menu":
                    {
                        var f = Visible().OfType<FlyoutPage>().LastOrDefault() ?? throw new Oops("no menu on screen");
                        f.IsPresented = !f.IsPresented;
                        break;
                    }
                case "more":
                    {
                        var lv = Find(arg) as ListView ?? throw new Oops(arg + " is not a list");
                        var rows = Rows(lv);
                        if (rows.Count == 0) throw new Oops("the list is empty");
                        // Only the last row gets ItemAppearing; a scrolled native list raises it
                        // for each row as it comes into view.
                        lv.SendCellAppearing(rows[^1]);
                        break;
                    }
                case "scan":
                    if (!(Visible().LastOrDefault() is ZXingScannerPage scanner)) throw new Oops("not on a scanner page");
                    scanner.Scan(arg);
                    break;
                case "push":
                    {
                        var d = new Dictionary<string, object>();
                        foreach (var kv in arg.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                        {
                            int eq = kv.IndexOf('=');
                            if (eq < 1) throw new Oops("push KEY=VALUE ...");
                            d[kv[..eq]] = kv[(eq + 1)..];
                        }
                        var push = CrossFirebasePushNotification.Current;
                        push.Receive(d);
                        if (d.TryGetValue("action", out var a)) push.Act((string)a, d);
                        else if (d.ContainsKey("dismiss")) push.Delete(d);
                        else push.Open(d);
                        break;
                    }
                case "back":
                    if (PopupNavigation.PopupStack.Count > 0) Watch(PopupNavigation.PopAsync());
                    else if (app.MainPage?.Navigation.ModalStack.Count > 0) Watch(app.MainPage.Navigation.PopModalAsync());
                    else if (app.MainPage?.SendBackButtonPressed() != true) Platform.Print("(back: nothing to go back to)");
                    break;
                case "ok":
                case "cancel":
                    {
                        var a = alert ?? throw new Oops("no alert");
                        alert = null;
                        a.SetResult(verb == "ok");
                        break;
                    }
                case "quit":
                    sleep = app.SendSleepAsync();
                    break;
                default:
                    throw new Oops($"unknown command {verb} (tap, type, pick, toggle, tab, menu, more, scan, push, back, ok, cancel, quit)");
            }
        }

        void Tap(string arg)
        {
            var items = Views(Shown());
            var hit = items.FirstOrDefault(i => i.Name == arg) ?? items.FirstOrDefault(i => i.Text == arg) ?? throw new Oops("no view named " + arg);
            for (var e = hit.E; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement ve && !ve.IsEnabled || e is MenuItem mi && !mi.IsEnabled) throw new Oops(arg + " is disabled");
                if (e is MenuItem m) { ((IMenuItemController)m).Activate(); return; }
                // Only Clicked is raised; the Pressed and Released events that a real touch on a
                // button brings are skipped.
                if (e is IButtonController b) { b.SendClicked(); return; }
                if (e is Entry || e is Editor || e is SearchBar)
                {
                    // Focus moves by setting IsFocused from the renderer side, which raises
                    // Unfocused and Focused, but no keyboard opens.
                    foreach (var i in items)
                        if (i.E is VisualElement f && f.IsFocused) ((IVisualElementController)f).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    ((IVisualElementController)e).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    return;
                }
                // Only the first tap recognizer fires, and just once whatever its
                // NumberOfTapsRequired, while a phone would wait for that many taps.
                if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer g) { g.SendTapped(v); return; }
            }
            throw new Oops(arg + " does not react to a tap");
        }

        Element Find(string name)
        {
            var items = Views(Shown());
            return (items.FirstOrDefault(i => i.Name == name) ?? items.FirstOrDefault(i => i.Text == name && i.Kind != null))?.E
                ?? throw new Oops("no view named " + name);
        }


        static (string, string) Split(string arg)
        {
            int sp = arg.IndexOf(' ');
            return sp < 0 ? (arg, "") : (arg[..sp], arg[(sp + 1)..]);
        }

        static int Number(string s) => int.TryParse(s.Trim(), out var n) ? n : throw new Oops("not a number: " + s);

        static void Watch(Task t) => t.ContinueWith(x => Platform.Crash(x.Exception), TaskContinuationOptions.OnlyOnFaulted);
    }
}

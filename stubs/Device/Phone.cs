// Stand-in for the phone: launches the Android app's launcher activity on the UI loop and performs typed
// touches on what the screen shows. The program's Main and the tests drive the app through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Android.App;
using Android.Text;
using MotionEvent = Android.Views.MotionEvent;
using MotionEventActions = Android.Views.MotionEventActions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace BriteNo.Phone
{
    public sealed class Phone : IDisposable
    {
        public Phone(string dataDirectory, string server = null)
        {
            DataDirectory = Path.GetFullPath(dataDirectory);
            Server = server;
        }

        public string DataDirectory { get; }
        // "HOST:PORT" of the game's servers, for the app's settings before it starts.
        public string Server { get; set; }
        // The activity to launch; found by its [Activity(MainLauncher = true)] when left null.
        public Type ActivityType { get; set; }
        public Activity Activity { get; private set; }
        public UiLoop Loop { get; private set; }
        // The activity called Finish() (back on the first page, Application.Quit) or the phone quit.
        public bool Finished { get; private set; }
        public TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(10);

        // Starts the app as a fresh process; returns what the phone printed meanwhile (errors, uris).
        public string Launch()
        {
            if (Loop != null) throw new InvalidOperationException("This phone has already launched the app.");
            Directory.CreateDirectory(DataDirectory);
            Android.Content.Context.DataDirectory = DataDirectory;
            Xamarin.Essentials.Platform.AppDataDirectory = DataDirectory;
            if (Server != null)
            {
                // The app's settings name its servers: the web API at HOST:PORT, the lobby socket at HOST:PORT+1.
                string[] hostPort = Server.Split(':');
                Xamarin.Essentials.Preferences.Set("APIServer", Server);
                Xamarin.Essentials.Preferences.Set("LobbyServer", hostPort[0] + ":" + (int.Parse(hostPort[1]) + 1));
            }
            var type = ActivityType ?? FindLauncher() ?? throw new InvalidOperationException("No class with [Activity(MainLauncher = true)] found.");
            Loop = UiLoop.StartNew();
            Activity = Loop.Invoke(() =>
            {
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Finished += (s, e) => Finished = true;
                // Only OnCreate is called, with a null Bundle; a real launch goes on to OnStart
                // and OnResume, which are not called here.
                var onCreate = type.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Android.OS.Bundle) }, null);
                try { onCreate.Invoke(activity, new object[] { null }); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return activity;
            });
            return After(new StringBuilder(), null);
        }

        // Runs one command (show, tap, type, pick, back, wait, quit) and returns what it prints.
        public string Run(string commandLine)
        {
            string line = commandLine?.Trim() ?? "";
            if (line.Length == 0) return "";
            if (Finished) return "(app closed)";
            if (Loop == null) throw new InvalidOperationException("Launch() first.");
            int space = line.IndexOf(' ');
            string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            var output = new StringBuilder();
            string before = verb == "show" ? null : TitleOrNull();
            try
            {
                switch (verb)
                {
                    case "show": Settle(output); output.Append(Ui(Show)); return After(output, null, settle: false);
                    case "tap": output.Append(Ui(() => Tap(Unquote(arg)))); break;
                    case "type": output.Append(Ui(() => TypeInto(arg))); break;
                    case "pick": output.Append(Ui(() => Pick(arg))); break;
                    case "back": output.Append(Ui(Back)); break;
                    case "wait":
                        if (!int.TryParse(arg, out int ms)) return "usage: wait MS";
                        Thread.Sleep(ms);
                        output.Append("waited " + ms + " ms");
                        break;
                    case "quit": Quit(); return "(quit)";
                    default: return "unknown command " + verb + " (show, tap NAME-or-TEXT, type NAME TEXT, pick LIST INDEX, back, wait MS, quit)";
                }
            }
            catch (Exception e) { Line(output, "error: " + Text(e)); }
            return After(output, before);
        }

        // Runs on the UI thread, giving up when it stays blocked past IdleTimeout.
        T Ui<T>(Func<T> func) => Loop.Invoke(func, IdleTimeout);

        string TitleOrNull()
        {
            try { return Ui(ScreenText.Title); }
            catch (TimeoutException) { return null; }
        }

        public void Quit()
        {
            Loop?.Stop();
            Finished = true;
        }

        public void Dispose() => Quit();

        // Waits for the UI to settle, then appends errors, opened uris, the new page and whether the app closed.
        string After(StringBuilder output, string before, bool settle = true)
        {
            if (settle) Settle(output);
            while (Loop.Errors.TryDequeue(out var e)) Line(output, "!! exception on the UI thread: " + Text(e));
            while (Loop.Slow.TryDequeue(out var slow)) Line(output, "(the UI thread was busy " + slow + ")");
            while (Screen.OpenedUris.TryDequeue(out var uri)) Line(output, "(opened " + uri + ")");
            while (Android.Widget.Toast.Shown.TryDequeue(out var toast)) Line(output, "(toast \"" + toast + "\")");
            while (Android.Media.MediaPlayer.Played.TryDequeue(out var sound)) Line(output, "(sound " + sound + ")");
            while (Plugin.Share.CrossShare.Shared.TryDequeue(out var shared)) Line(output, "(shared " + System.IO.Path.GetFileName(shared) + ")");
            if (Finished) { Loop.Stop(); Line(output, "(app closed)"); }
            else if (before != null && TitleOrNull() is string now && now != before) Line(output, "now: " + now);
            return output.ToString();
        }

        void Settle(StringBuilder output)
        {
            if (!Finished && !Loop.WaitIdle(IdleTimeout)) Line(output, "(the UI thread is still busy after " + IdleTimeout.TotalSeconds + " s)");
        }

        static void Line(StringBuilder sb, string text) => sb.Append(sb.Length > 0 ? "\n" : "").Append(text);

        static string Text(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            var stack = (e.StackTrace ?? "").Split('\n').Take(4).Select(s => "\n     " + s.Trim());
            return e.GetType().Name + ": " + e.Message + string.Concat(stack);
        }

        static string Unquote(string s) => s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;

        string Show()
        {
            var sb = new StringBuilder(ScreenText.Title());
            foreach (var item in ScreenText.Scan().Where(i => i.Line != null))
                sb.Append('\n').Append(' ', 2 + 2 * item.Depth).Append(item.Line);
            return sb.ToString();
        }

        // The first item named key (exactly, then ignoring case), else showing key as its text, else containing it.
        static ScreenItem Find(string key, Func<ScreenItem, bool> filter = null)
        {
            var items = ScreenText.Scan().Where(i => i.Target != null && (filter == null || filter(i))).ToList();
            return items.FirstOrDefault(i => i.Name == key)
                ?? items.FirstOrDefault(i => string.Equals(i.Name, key, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(i => i.Text == key || i.Alt == key)
                ?? items.FirstOrDefault(i => (i.Target is Image im ? ScreenText.Source(im.Source) : null) == key)
                ?? items.FirstOrDefault(i => (i.Text ?? "").Contains(key, StringComparison.OrdinalIgnoreCase) || (i.Alt ?? "").Contains(key, StringComparison.OrdinalIgnoreCase));
        }

        string Tap(string key)
        {
            if (key.Length == 0) return "usage: tap NAME-or-TEXT";
            var item = Find(key);
            if (item == null) return "nothing named or showing \"" + key + "\" on the screen";
            switch (item.Target)
            {
                case object dialog when Screen.Dialogs.Contains(dialog):
                    if (item.Text == null) return "the prompt's field takes typing";
                    Screen.Answer(dialog, item.Text);
                    return "tapped \"" + item.Text + "\"";
                case Page tab when tab.Parent is TabbedPage tabs:
                    tabs.CurrentPage = tab;
                    return "tapped tab \"" + tab.Title + "\"";
                case ToolbarItem t:
                    ((IMenuItemController)t).Activate();
                    return "tapped " + ScreenText.Describe(t);
            }
            var e = (Element)item.Target;
            if (e is VisualElement v && !v.IsEnabled) return ScreenText.Describe(e) + " is disabled";
            for (var at = e; at != null && !(at is Page); at = at.Parent)
            {
                // A finger lands on what is drawn on top: a later sibling that covers this element.
                var cover = Cover(at);
                if (cover != null && TapOne(cover) is string covered) return "tapped " + ScreenText.Describe(e) + " under " + ScreenText.Describe(cover) + " (" + covered + ")";
                string how = TapOne(at);
                if (how != null) return "tapped " + ScreenText.Describe(e) + (at == e ? "" : " in " + ScreenText.Describe(at)) + " (" + how + ")";
            }
            return ScreenText.Describe(e) + " takes no taps";
        }

        // The topmost later BoxView in the same grid cell whose area holds this element's centre and that takes taps.
        static View Cover(Element at)
        {
            if (!(at is View view) || !(at.Parent is Layout<View> layout)) return null;
            var children = layout.Children;
            var centre = Drawn(view).Center;
            for (int i = children.Count - 1; i > children.IndexOf(view); i--)
            {
                var sibling = children[i];
                // The pages lay a transparent BoxView over a row to take its taps.
                if (!sibling.IsVisible || !(sibling is BoxView) || !sibling.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) continue;
                bool covers = layout is Grid && SameCell(view, sibling)
                    && (view.Bounds.Width <= 0 || sibling.Bounds.Width <= 0 ? !AtOtherEdge(view, sibling) : Drawn(sibling).Contains(centre));
                if (covers) return sibling;
            }
            return null;
        }

        // Not laid out: a narrow sibling held to one edge of the cell misses what is centred or at the other edge.
        static bool AtOtherEdge(View view, View sibling) =>
            sibling.WidthRequest > 0 && sibling.HorizontalOptions.Alignment is LayoutAlignment a
            && (a == LayoutAlignment.Start || a == LayoutAlignment.End) && view.HorizontalOptions.Alignment != a;

        static Rectangle Drawn(View v) => v.Bounds.Offset(v.TranslationX, v.TranslationY);

        static bool SameCell(View a, View b) =>
            Grid.GetRow(b) <= Grid.GetRow(a) && Grid.GetRow(a) < Grid.GetRow(b) + Grid.GetRowSpan(b) &&
            Grid.GetColumn(b) <= Grid.GetColumn(a) && Grid.GetColumn(a) < Grid.GetColumn(b) + Grid.GetColumnSpan(b);

        // Fires what a finger on this element fires, or returns null when it takes no taps.
        static string TapOne(Element at)
        {
            if (at is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() is var taps && taps.Count > 0)
            {
                // Every tap recognizer fires, whatever its NumberOfTapsRequired; on a device a
                // single tap fires only the recognizers that ask for one tap.
                foreach (var tap in taps) tap.SendTapped(view);
                return "tap gesture";
            }
            if (at is Button button)
            {
                var b = (IButtonController)button;
                b.SendPressed(); b.SendReleased(); b.SendClicked();
                return "clicked";
            }
            if (at is ImageButton ib)
            {
                ib.SendPressed(); ib.SendReleased(); ib.SendClicked();
                return "clicked";
            }
            // A finger on a view whose renderer takes touches (a SubmitImage's TouchViewRenderer): down, then up.
            if (Screen.RendererOf(at) is IVisualElementRenderer r && r.View.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0)))
            {
                r.View.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 0, 0, 0));
                return "touched";
            }
            for (var t = at.GetType(); t != null; t = t.BaseType)
            {
                var raise = t.GetMethod("RaiseCompleted", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (raise != null) { raise.Invoke(at, null); return "touch completed"; }
            }
            switch (at)
            {
                case Switch s: s.IsToggled = !s.IsToggled; return "toggled";
                case CheckBox c: c.IsChecked = !c.IsChecked; return "toggled";
                case Cell cell when cell.Parent is ListView list:
                    list.NotifyRowTapped(((ITemplatedItemsView<Cell>)list).TemplatedItems.GetGlobalIndexOfItem(cell.BindingContext), cell);
                    return "row tapped";
                case View row when row.Parent is SelectableItemsView list:
                    list.SelectedItem = row.BindingContext;
                    return "row selected";
            }
            return null;
        }

        string TypeInto(string arg)
        {
            int space = arg.IndexOf(' ');
            string key = space < 0 ? arg : arg.Substring(0, space), text = space < 0 ? "" : Unquote(arg.Substring(space + 1));
            if (key.Length == 0) return "usage: type NAME TEXT";
            var item = Find(key, i => i.Target is InputView || i.Target is PromptArguments);
            if (item == null) return "no entry named \"" + key + "\" on the screen";
            if (item.Target is PromptArguments prompt) { Screen.Answer(prompt, prompt.Accept, text); return "typed into the prompt, then " + prompt.Accept; }
            var input = (InputView)item.Target;
            if (!input.IsEnabled || input.IsReadOnly) return ScreenText.Describe(input) + " is read-only";
            input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            // The whole text is set at once, after dropping characters the field's keys lack, and
            // Completed is always sent. A real keyboard changes the text key by key and sends
            // Completed only when its action key is pressed.
            input.Text = Keyboard(ScreenText.NativeView(input) as Android.Widget.TextView, text);
            if (input is Entry entry) ((IEntryController)entry).SendCompleted();
            else if (input is Editor editor) ((IEditorController)editor).SendCompleted();
            else if (input is SearchBar bar) ((ISearchBarController)bar).OnSearchButtonPressed();
            input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            return "typed into " + ScreenText.Describe(input);
        }

        // The keys the phone's keyboard has for a native field: the digits its key listener takes, else those of its
        // input class (numbers, a phone number); any key for text.
        static string Keyboard(Android.Widget.TextView field, string text)
        {
            string keys = (field?.KeyListener as Android.Text.Method.DigitsKeyListener)?.Accepted ?? ((field?.InputType ?? 0) & InputTypes.MaskClass) switch
            {
                InputTypes.ClassNumber => "0123456789" + (field.InputType.HasFlag(InputTypes.NumberFlagDecimal) ? "." : ""),
                InputTypes.ClassPhone => "0123456789+*#()-./,; N",
                _ => null,
            };
            return keys == null ? text : new string(text.Where(c => keys.Contains(c)).ToArray());
        }

        string Pick(string arg)
        {
            int space = arg.LastIndexOf(' ');
            if (space < 0 || !int.TryParse(arg.Substring(space + 1), out int index)) return "usage: pick LIST INDEX";
            var item = Find(arg.Substring(0, space).Trim(), i => i.Target is Picker || i.Target is ListView || i.Target is ItemsView);
            if (item == null) return "no list named \"" + arg.Substring(0, space) + "\" on the screen";
            switch (item.Target)
            {
                case Picker picker when index < picker.Items.Count:
                    picker.SelectedIndex = index;
                    return "picked \"" + picker.Items[index] + "\" in " + ScreenText.Describe(picker);
                case ListView list when index < ((ITemplatedItemsView<Cell>)list).TemplatedItems.Count:
                    list.NotifyRowTapped(index, ((ITemplatedItemsView<Cell>)list).TemplatedItems[index]);
                    return "tapped row " + index + " of " + ScreenText.Describe(list);
                case SelectableItemsView view when index < ScreenText.ItemsOf(view).Count:
                    view.SelectedItem = ScreenText.ItemsOf(view)[index];
                    return "selected row " + index + " of " + ScreenText.Describe(view);
            }
            return ScreenText.Describe(item.Target) + " has no item " + index;
        }

        // The hardware back button: a dialog, else the top popup, else the top modal page or MainPage; else the app ends.
        string Back()
        {
            var dialog = Screen.Dialogs.LastOrDefault();
            if (dialog != null) { Screen.Answer(dialog, null); return "back: dismissed the dialog"; }
            var popup = Screen.Popups.LastOrDefault();
            if (popup != null)
            {
                if (popup.SendBackButtonPressed()) return "back: handled by " + ScreenText.Describe(popup);
                Screen.PopPopup();
                return "back: closed " + ScreenText.Describe(popup);
            }
            var root = Screen.Root;
            if (root != null && root.SendBackButtonPressed()) return "back: handled by " + ScreenText.Describe(root);
            Activity.Finish();
            return "back: nothing to go back to";
        }

        static Type FindLauncher()
        {
            static bool Launcher(Type t) => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true;
            var loaded = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            var found = loaded.SelectMany(Types).FirstOrDefault(Launcher);
            if (found != null) return found;
            var names = new HashSet<string>(loaded.Select(a => a.GetName().Name));
            foreach (var path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                if (names.Contains(Path.GetFileNameWithoutExtension(path)) || !UsesAndroid(path)) continue;
                found = Types(Assembly.Load(AssemblyName.GetAssemblyName(path))).FirstOrDefault(Launcher);
                if (found != null) return found;
            }
            return null;
        }

        static bool UsesAndroid(string path)
        {
            using var pe = new PEReader(File.OpenRead(path));
            if (!pe.HasMetadata) return false;
            var md = pe.GetMetadataReader();
            return md.AssemblyReferences.Any(h => md.GetString(md.GetAssemblyReference(h).Name) == "Mono.Android");
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}

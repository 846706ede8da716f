// Stand-in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): Init installs the platform services
// Xamarin.Forms needs (UI thread, timers, ticker, device info, sizes, storage) and reads the app's renderer registry.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static bool _registered;

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static global::Android.Content.Context Context { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            if (!_registered)
            {
                // The renderer and effect registries: the [assembly: ExportRenderer] and [assembly: ExportEffect] attributes
                // of the loaded assemblies, the app's own head and what it references among them (all of them are in an APK).
                _registered = true;
                foreach (var name in activity.GetType().Assembly.GetReferencedAssemblies()) Assembly.Load(name);
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    if (!assembly.IsDynamic && Array.Exists(assembly.GetReferencedAssemblies(), a => a.Name == "Xamarin.Forms.Core" || a.Name == "Xamarin.Forms.Platform.Android"))
                    {
                        Registrar.RegisterRenderers((HandlerAttribute[])assembly.GetCustomAttributes(typeof(HandlerAttribute), true));
                        foreach (var group in assembly.GetCustomAttributesData())
                            if (group.AttributeType == typeof(ResolutionGroupNameAttribute))
                                Registrar.RegisterEffects((string)group.ConstructorArguments[0].Value, (ExportEffectAttribute[])assembly.GetCustomAttributes(typeof(ExportEffectAttribute), true));
                    }
            }
            var loop = UiLoop.Main is UiLoop main && !main.IsStopped ? main : UiLoop.StartNew();
            Device.PlatformServices = new PhoneServices(loop);
            Device.Info = new PhoneInfo();
            // Always Phone in this stub, whereas Xamarin.Forms picks Tablet or Phone from the
            // device's smallest screen width.
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(new LoopTicker(loop));
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Screen.Attach(loop);
        }

        // What a new process would start with: no app, no messaging subscribers, no dependency instances.
        internal static void ResetStatics()
        {
            const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(MessagingCenter).GetMethod("ClearSubscribers", Static).Invoke(null, null);
            var deps = typeof(DependencyService);
            ((System.Collections.IDictionary)deps.GetField("DependencyImplementations", Static).GetValue(null)).Clear();
            deps.GetField("s_initialized", Static).SetValue(null, false);
            Application.ClearCurrent();
            Screen.Reset();
        }

        sealed class PhoneInfo : DeviceInfo
        {
            public PhoneInfo() { CurrentOrientation = DeviceOrientation.Portrait; }
            /// <summary>
            /// Fixed display numbers in this stub, whereas Xamarin.Forms reads the device's display
            /// metrics; a scaling factor of 3 maps the 360x640 units to these 1080x1920 pixels.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        // Animations run to their end in one frame; a repeating one gets a new frame every 30 ms.
        sealed class LoopTicker : Ticker
        {
            readonly UiLoop _loop;
            bool _on, _scheduled;
            public LoopTicker(UiLoop loop) { _loop = loop; }
            protected override void EnableTimer()
            {
                _on = true;
                if (!_scheduled) { _scheduled = true; _loop.Post(Frame); }
            }
            protected override void DisableTimer() => _on = false;
            void Frame()
            {
                _scheduled = false;
                if (!_on) return;
                SendFinish();
                if (_on && !_scheduled)
                {
                    _scheduled = true;
                    _loop.StartTimer(TimeSpan.FromMilliseconds(30), () => { Frame(); return false; }, counts: false);
                }
            }
        }

        sealed class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = LabelStyle(24),
                [Device.Styles.SubtitleStyleKey] = LabelStyle(16),
                [Device.Styles.BodyStyleKey] = LabelStyle(14),
                [Device.Styles.CaptionStyleKey] = LabelStyle(12),
                [Device.Styles.ListItemTextStyleKey] = LabelStyle(16),
                [Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14),
            };

            static Style LabelStyle(double size) =>
                new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
        }

        sealed class PhoneServices : IPlatformServices
        {
            static readonly HttpClient Http = new HttpClient();
            readonly UiLoop _loop;
            public PhoneServices(UiLoop loop) { _loop = loop; }

            public bool IsInvokeRequired => !_loop.IsOnLoopThread;
            /// <summary>
            /// Always Light in this stub, whereas Xamarin.Forms reads the night mode from the app's
            /// configuration.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            // Work left running by an app that has since ended posts to its own stopped loop, never to a newer app's.
            public void BeginInvokeOnMainThread(Action action) => (UiLoop.OwnerOfCurrentWork ?? _loop).Post(action);
            public void StartTimer(TimeSpan interval, Func<bool> callback) => (UiLoop.OwnerOfCurrentWork ?? _loop).StartTimer(interval, callback);
            public Ticker CreateTicker() => new LoopTicker(_loop);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);
            /// <summary>
            /// Only queued for Screen.OpenedUris in this stub, whereas Xamarin.Forms starts an
            /// Android activity to view the uri.
            /// </summary>
            public void OpenUriAction(Uri uri) => Screen.OpenedUris.Enqueue(uri);
            public void QuitApplication() => FormsAppCompatActivity.Current?.Finish();

            /// <summary>
            /// A plain folder under the app's data directory, or a temp folder when that is null,
            /// whereas Xamarin.Forms wraps the .NET isolated storage store.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() =>
                new FolderStore(global::Android.Content.Context.DataDirectory ?? Path.Combine(Path.GetTempPath(), "phone-data"));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
                NamedSize.Body => 16, NamedSize.Header => 96, NamedSize.Title => 24, NamedSize.Subtitle => 16,
                NamedSize.Caption => 12, _ => 14,
            };

            // A rough text measure: 0.55 em a character, 1.3 em a line, wrapped to the width given.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                string text;
                double padW = 0, minH = 0;
                switch (view)
                {
                    case Label l: text = l.FormattedText?.ToString() ?? l.Text; break;
                    case Button b: text = b.Text; padW = 32; minH = 48; break;
                    case Entry e: text = string.IsNullOrEmpty(e.Text) ? e.Placeholder : e.Text; padW = 8; minH = 45; break;
                    case Editor e: text = string.IsNullOrEmpty(e.Text) ? e.Placeholder : e.Text; padW = 8; minH = 45; break;
                    case SearchBar s: text = s.Text ?? s.Placeholder; minH = 45; break;
                    case Picker p: text = p.SelectedItem?.ToString() ?? p.Title; padW = 8; minH = 45; break;
                    case DatePicker _: case TimePicker _: text = "00/00/0000"; minH = 45; break;
                    case Switch _: return new SizeRequest(new Size(51, 31));
                    case ActivityIndicator _: return new SizeRequest(new Size(48, 48));
                    // Any other view gets a fixed 40x40 in this stub, whereas Xamarin.Forms asks
                    // the element's native view to measure itself.
                    default: return new SizeRequest(new Size(40, 40));
                }
                double em = view is IFontElement f && f.FontSize > 0 ? f.FontSize : 14, width = 0, lines = 0;
                foreach (var line in (text ?? "").Split('\n'))
                {
                    double w = line.Length * em * 0.55 + padW;
                    bool wrap = widthConstraint > 0 && !double.IsInfinity(widthConstraint) && w > widthConstraint;
                    lines += wrap ? Math.Ceiling(w / widthConstraint) : 1;
                    width = Math.Max(width, wrap ? widthConstraint : w);
                }
                var size = new Size(width, Math.Max(minH, lines * em * 1.3));
                return new SizeRequest(size, new Size(Math.Min(width, em), size.Height));
            }
        }

        sealed class FolderStore : IIsolatedStorageFile
        {
            readonly string _root;
            public FolderStore(string root) { _root = root; Directory.CreateDirectory(root); }
            string Full(string path) => Path.Combine(_root, path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}

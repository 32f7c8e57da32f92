// Part of the stand-in for Xamarin.Forms' Android platform: the services Forms.Init would install
// (Device.PlatformServices, Device.Info, the system resources, the Application.Properties store).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public class HostPlatformServices : IPlatformServices
    {
        private readonly MainThread _mainThread;
        private static readonly HttpClient Http = new HttpClient();

        public HostPlatformServices(MainThread mainThread)
        {
            _mainThread = mainThread;
        }

        /// <summary>
        /// What the app asked the device to open (a browser, the store).
        /// </summary>
        public event Action<Uri> UriOpened;

        public bool IsInvokeRequired => !_mainThread.IsCurrent;
        /// <summary>
        /// Always Light in this stub, unlike Android, where Xamarin.Forms reports the system's dark
        /// or light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _mainThread.BeginInvoke(action);

        public Ticker CreateTicker() => new HostTicker(_mainThread);

        /// <summary>
        /// Android loads every assembly of the app at start; so does this, for the registrations
        /// ([assembly: Dependency]) that DependencyService looks for.
        /// </summary>
        public Assembly[] GetAssemblies()
        {
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "Eltetec.*.dll"))
                Assembly.Load(AssemblyName.GetAssemblyName(file));
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
        }

        /// <summary>
        /// Kept under the system temp folder in this stub, unlike Android, which uses the app's
        /// private files folder.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(Path.Combine(Path.GetTempPath(), "androidhost-store"));

        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("[device] open " + uri);
            UriOpened?.Invoke(uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _mainThread.BeginInvoke(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Console.WriteLine("[device] quit");

        /// <summary>
        /// Every view measures 100 by 20 here, whatever its content and constraints, unlike
        /// Android, which measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
    }

    /// <summary>
    /// The app's private storage (Forms keeps its image cache there): a folder.
    /// </summary>
    public class FolderStorage : IIsolatedStorageFile
    {
        private readonly string _root;

        public FolderStorage(string root)
        {
            _root = root;
            Directory.CreateDirectory(root);
        }

        private string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTime(Full(path)));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult((Stream)File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult((Stream)File.Open(Full(path), mode, access, share));
    }

    /// <summary>
    /// Animation ticks on the main thread, 60 a second while anything animates.
    /// </summary>
    public class HostTicker : Ticker
    {
        private readonly MainThread _mainThread;
        private Timer _timer;

        public HostTicker(MainThread mainThread)
        {
            _mainThread = mainThread;
        }

        protected override void EnableTimer() => _timer = new Timer(_ => _mainThread.BeginInvoke(() => SendSignals()), null, 16, 16);

        protected override void DisableTimer() => _timer?.Dispose();
    }

    public class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen at scale 3 in this stub, unlike Android, which reads the
        /// real display's size and density.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    public class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            // These are empty Label styles with no setters, unlike Android, whose system styles
            // set font size and text colour.
            foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey, Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                resources[key] = new Style(typeof(Label));
            return resources;
        }
    }

    /// <summary>
    /// Keeps Application.Properties in a JSON file, each value with its type (as Android's store
    /// does), so a restart of the host remembers them.
    /// </summary>
    public class FilePropertiesStore : IDeserializer
    {
        private readonly string _path;

        public FilePropertiesStore(string path)
        {
            _path = path;
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(_path))
                foreach (var entry in JsonConvert.DeserializeObject<Dictionary<string, string[]>>(File.ReadAllText(_path)))
                    properties[entry.Key] = entry.Value[0] == null ? null : JsonConvert.DeserializeObject(entry.Value[1], Type.GetType(entry.Value[0]));
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllText(_path, JsonConvert.SerializeObject(properties.ToDictionary(p => p.Key, p => new[] { p.Value?.GetType().AssemblyQualifiedName, JsonConvert.SerializeObject(p.Value) })));
            return Task.CompletedTask;
        }
    }
}

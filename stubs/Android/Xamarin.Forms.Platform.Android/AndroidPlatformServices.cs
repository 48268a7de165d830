// Stand-in for the Android IPlatformServices, DeviceInfo, Ticker and system resources of Xamarin.Forms.Platform.Android.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using AndroidOS = global::Android.OS.AndroidOS;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();

        public bool IsInvokeRequired => !AndroidOS.IsMainThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => AndroidOS.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => AndroidOS.StartTimer(interval, callback);

        public Ticker CreateTicker() => new AndroidTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>Android's text sizes in dp, by NamedSize (Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption).</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            return new[] { 14, 10, 14, 17, 22, 16, 96, 24, 16, 12 }[(int)size];
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);

        /// <summary>Only image caching of URI sources uses it, and no renderer loads images here.</summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>Opening a link is shown on the phone.</summary>
        public void OpenUriAction(Uri uri) => Plugins.Device.Phone.Show("Openen: " + uri);

        public void QuitApplication() => AndroidOS.CurrentActivity?.Finish();

        /// <summary>No native view measures here: text takes 8 x 20 per character, anything else 40 x 40.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = view.GetType().GetProperties().FirstOrDefault(p => p.Name == "Text")?.GetValue(view) as string;
            var size = new Size(Math.Min(text == null ? 40 : Math.Max(8, 8 * text.Length), widthConstraint),
                Math.Min(text == null ? 40 : 20, heightConstraint));
            return new SizeRequest(size, size);
        }
    }

    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(AndroidOS.ScreenWidthPixels, AndroidOS.ScreenHeightPixels);

        public override Size ScaledScreenSize => new Size(AndroidOS.ScreenWidthPixels / ScalingFactor, AndroidOS.ScreenHeightPixels / ScalingFactor);

        public override double ScalingFactor => AndroidOS.ScreenDensity;
    }

    /// <summary>Animations are switched off on the stand-in phone, so they finish at once.</summary>
    internal sealed class AndroidTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    internal sealed class AndroidSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}

// Stand-in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): installs the platform services of the stand-in phone.
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// RuntimePlatform "Android", the main-thread queue and timers of AndroidOS, the phone's screen
        /// size, and the system resources an Application needs.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new AndroidSystemResources());
        }
    }
}

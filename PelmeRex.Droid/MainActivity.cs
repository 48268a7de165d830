using Android.App;
using Android.Content.PM;
using Android.OS;
using AltBeaconOrg.BoundBeacon;
using PelmeRex.PCL;
using Xamarin.Forms.Platform.Android;

namespace PelmeRex.Droid
{
    /// <summary>
    /// The main screen, started by SplashScreen. Instance is set before the app loads, because the
    /// services read it while the first page and its view model are built.
    /// </summary>
    [Activity(Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity, IBeaconConsumer
    {
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            Instance = this;
            base.OnCreate(bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App(new AndroidInitializer()));

            // The beacon service is bound once, here. iBeaconManager only ranges after the service
            // has connected (OnBeaconServiceConnect).
            BeaconManager.GetInstanceForApplication(this).Bind(this);
        }

        public void OnBeaconServiceConnect()
        {
            Services.iBeaconManager.IsInitialized = true;
        }
    }
}

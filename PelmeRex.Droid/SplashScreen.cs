/*
 * Launcher activity shown with the splash theme that immediately starts MainActivity; NoHistory
 * drops it from the back stack, so Back from MainActivity does not return here.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;

namespace PelmeRex.Droid
{
    [Activity(Theme = "@style/SplashTheme", MainLauncher = true, NoHistory = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class SplashScreen : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            //Create and start main activity
            var intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
        }
    }
}

using System;
using System.IO;
using System.Threading.Tasks;
using Android.Screen;
using Newtonsoft.Json;
using PelmeRex.Droid;
using PelmeRex.PCL;
using Plugins.Device;

namespace PelmeRex.Tests
{
    /// <summary>
    /// A new phone (its own data folder, nobody signed in) with the app started on the screen, and
    /// the screen commands a user types to sign in.
    /// </summary>
    internal static class TestPhone
    {
        public const string Pin = "135799";

        public static async Task<Screen> Start()
        {
            await TestBackEnd.EnsureStarted();
            Phone.DataDir = Path.Combine(Path.GetTempPath(), "pelmerex-tests-" + Guid.NewGuid().ToString("N"));
            App.Signout();
            return Screen.Start(typeof(MainActivity).Assembly);
        }

        /// <summary>A new phone signed in with the admin seed account, on the main tabs.</summary>
        public static async Task<Screen> MainTabs()
        {
            var screen = await Start();
            screen.SignIn("beheer@pelmerex.nl", "Beheer01");
            screen.Tap("Toestaan");
            return screen;
        }

        /// <summary>
        /// The back end started again by WhileStopped knows no session: an expired token makes the
        /// app sign in again with its stored password.
        /// </summary>
        public static void ExpireToken()
        {
            var token = App.Token;
            token.ExpirationDate = DateTime.UtcNow.AddMinutes(-1);
            App.Account.Properties["token"] = JsonConvert.SerializeObject(token);
        }

        /// <summary>Starts the app again on the same phone.</summary>
        public static Screen Restart() => Screen.Start(typeof(MainActivity).Assembly);

        public static string Tap(this Screen screen, string text) => screen.Run("tap " + screen.NumberOf(text));

        public static string EnterPin(this Screen screen, string pin)
        {
            string page = null;
            foreach (var digit in pin)
            {
                page = screen.Tap(digit.ToString());
            }
            return page;
        }

        /// <summary>Logs in on LoginPage, then chooses the PIN; returns the page that follows.</summary>
        public static string SignIn(this Screen screen, string email, string password)
        {
            screen.Run("type 1 " + email);
            screen.Run("type 2 " + password);
            screen.Tap("Inloggen");
            screen.EnterPin(Pin);
            return screen.EnterPin(Pin);
        }
    }
}

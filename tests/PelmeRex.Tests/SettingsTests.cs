/*
 * Covers the settings tab and the POI monitor. AgentTabs signs in and passes both onboarding
 * pages. Agent finds the signed-in account in the back end's store by the current token, so a test
 * sees what reached the server. South moves the phone due south of a seed POI by whole metres. The
 * monitor tests read the notification that the phone prints as a "phone:" line.
 */
using System.Globalization;
using System.Threading.Tasks;
using Android.Screen;
using PelmeRex.PCL;
using Xamarin.Forms.GoogleMaps;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The settings tab and background POI monitoring, signed in with the police seed account.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>The seed POI "Bureau Utrecht".</summary>
        private const double PoiLatitude = 52.0894, PoiLongitude = 5.1101;

        private static async Task<Screen> AgentTabs()
        {
            var screen = await TestPhone.Start();
            screen.SignIn("agent@politie.nl", "Welkom01");
            screen.Tap("Toestaan");
            screen.Run("type 1 123");
            screen.Tap("btn_next");
            return screen;
        }

        /// <summary>Moves the phone the given metres due south of the POI (GetDistance's earth radius).</summary>
        private static string South(Screen screen, int metres) =>
            screen.Run(string.Format(CultureInfo.InvariantCulture, "gps {0} {1}", PoiLatitude - metres / 111194.93, PoiLongitude));

        private static Server.Account Agent() => TestBackEnd.Store.Authenticate("Bearer " + App.Token.AccessToken).Account;

        [Fact]
        public async Task SettingsAreSavedOnLeavingTheTabAndReachTheServer()
        {
            var screen = await AgentTabs();
            // Details that failed to load are not sent on leaving.
            await TestBackEnd.WhileStopped(() => Task.FromResult(screen.Tap("Instellingen")));
            // Leaving the tab after the failed load must not overwrite the seed phone number or
            // the mail setting.
            TestPhone.ExpireToken();
            screen.Tap("Apparaten");
            Assert.Equal("+31612345678", Agent().PhoneNumber);
            Assert.True(Agent().EmailNotificationsEnabled);

            Assert.Contains("Deel eigen locatie", screen.Tap("Instellingen"));
            // Controls 8, 9 and 11 are expected to be the phone number, the mail switch and the
            // POI range. Their values reach the server and AppSettings only when the tab is left.
            screen.Run("type 8 0201234567");
            screen.Run("tap 9");
            screen.Run("type 11 120");
            screen.Tap("Apparaten");

            var page = screen.Tap("Instellingen");
            Assert.Contains("\"Telefoonnummer\": 0201234567", page);
            Assert.Contains("120 meter", page);
            // The range is kept on the phone in AppSettings. The phone number and the mail switch
            // go to the account on the server.
            Assert.Equal(120, AppSettings.Instance.POIDistance);
            Assert.Equal("0201234567", Agent().PhoneNumber);
            Assert.False(Agent().EmailNotificationsEnabled);

            // Control 6 changes TrackerEnabled at once, without leaving the tab. While tracking is
            // on, the phone number field is disabled.
            Assert.Contains("\"Telefoonnummer\": 0201234567 (disabled)", screen.Run("tap 6"));
            Assert.True(Agent().TrackerEnabled);
            screen.Run("tap 6");
            Assert.False(Agent().TrackerEnabled);

            screen.Tap("Kaartweergave");
            Assert.Contains("Hybride | image list_check", screen.Tap("Hybride"));
            // The chosen map type shows under Kaartweergave and is stored in AppSettings.MapType.
            Assert.Contains("Kaartweergave\nHybride", screen.Run("back"));
            Assert.Equal(MapType.Hybrid, AppSettings.Instance.MapType);
        }

        [Fact]
        public async Task PoiMonitorNotifiesOnceWhenThePhoneComesNearAPoi()
        {
            var screen = await AgentTabs();
            screen.Tap("Instellingen");
            // Control 12 is the switch this test turns on before moving the phone, and turns off
            // again at the end.
            screen.Run("tap 12");

            // South lowers the latitude by metres / 111194.93 degrees, the length of one degree on
            // a sphere of radius 6371 km. For 100 m that is about 0.000899 degrees. The notice
            // names the distance. A second fix at 90 m, still in range, gives no new notice.
            Assert.DoesNotContain("phone:", South(screen, 2000));
            Assert.Contains("phone: Melding: POI in de buurt / Bureau Utrecht ligt op 100 meter afstand.", South(screen, 100));
            Assert.DoesNotContain("phone:", South(screen, 90));
            screen.Run("tap 12");
        }

        [Fact]
        public async Task PoiRangeIsTheSettingInMetresUpToItsBoundary()
        {
            var screen = await AgentTabs();
            // The monitor is started directly, without the settings switch, and stopped after the
            // loop.
            await LocationService.Start(LocationServiceType.POIBackGround);
            foreach (var metres in new[] { 50, 500 })
            {
                AppSettings.Instance.POIDistance = metres;
                // Two metres outside the range gives no notice, and two metres inside gives one,
                // so POIDistance is read in metres. Leaving the range at 502 m lets the same POI
                // notify again at 498 m after its notice at 48 m.
                Assert.DoesNotContain("Bureau Utrecht", South(screen, metres + 2));
                Assert.Contains($"Bureau Utrecht ligt op {metres - 2} meter", South(screen, metres - 2));
            }
            await LocationService.Stop(LocationServiceType.POIBackGround);
        }
    }
}

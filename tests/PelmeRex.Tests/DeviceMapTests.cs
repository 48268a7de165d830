using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PelmeRex.PCL;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The device map on the screen, signed in with the admin seed account. The map polls for
    /// ever, so every command on it waits Screen.Limit (1 s). On 1001's map [5] is the device pin,
    /// [6] the LoRa pin and [7] the GSM pin.
    /// </summary>
    public class DeviceMapTests
    {
        [Fact]
        public async Task DeviceMapShowsTheTrackerAndActsOnItsFences()
        {
            var screen = await TestPhone.MainTabs();
            try
            {
                // 1003 has moved on since its article 9 fence was armed: the circle stays where it was armed.
                TestBackEnd.Store.FindDevice(TestBackEnd.Store.Authenticate("Bearer " + App.Token.AccessToken).Account, "1003").Position.Latitude = 51.93;
                var timeLeft = Regex.Match(screen.Tap("PR-T2-1003"), @"(?m)^\d\d:\d\d$").Value;
                Assert.Contains("356938035643811", screen.Tap("Details"));
                var page = screen.Run("back");
                Assert.True(string.CompareOrdinal(Regex.Match(page, @"(?m)^\d\d:\d\d$").Value, timeLeft) < 0, page);
                Assert.Contains("circle at 51.9235, 4.4806", page);
                Assert.DoesNotContain("Artikel 9 modus", screen.Tap("Reset"));
                Assert.False((await AppServices.GetArticle9Data("1003")).IsActivated);

                screen.Run("back");
                page = screen.Tap("PR-T3-1001");
                Assert.Contains("[5] pin \"\" at 52.1003, 5.1394 icon map_tracker_direction turned 45 deg", page);
                Assert.Contains("at 52.1241, 5.1779 icon ic_lora", page);
                Assert.Contains("at 52.1205, 5.1702 icon ic_gsm_tower", page);
                Assert.Matches(@"(?m)^33$", page);

                Assert.Contains("Quickfence", screen.Run("tap 5"));
                Assert.Contains("\"Aanmelden\"", screen.Tap("Afmelden"));
                Assert.False((await AppServices.GetArticle9Data("1001")).IsSubscribed);
                Assert.DoesNotContain("circle", screen.Tap("Verwijder"));
                Assert.Null((await AppServices.GetDevicePosition("1001")).ArmLatitude);

                Assert.Contains("Binnenstad", screen.Tap("polygon"));
                Assert.DoesNotContain("52.0967, 5.1118", screen.Tap("Verwijderen"));
                Assert.Single((await AppServices.GetGeofences("1001")).Geofences);
                Assert.Contains("Science Park", screen.Tap("polygon"));
                Assert.Contains("== GeofenceMapPage", screen.Tap("Bewerken"));
            }
            finally
            {
                // Back to the seed's state for the other tests.
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }

        [Fact]
        public async Task AutoCentreFollowsTheDeviceUntilTheMapIsMovedAway()
        {
            var screen = await TestPhone.MainTabs();
            screen.Tap("PR-T3-1002");
            // The GSM pin is 0.0014 degrees off: the camera goes there, auto-centre stays on.
            Assert.DoesNotContain("map_center", screen.Run("tap 6"));
            screen.Tap("Details");
            Assert.Contains("centre 52.3738, 4.8908", screen.Run("back"));

            screen.Run("back");
            screen.Tap("PR-T3-1001");
            // The LoRa pin is 0.02 degrees off: auto-centre goes off and the map stays there.
            Assert.Contains("map_center", screen.Run("tap 6"));
            screen.Tap("Details");
            Assert.Contains("centre 52.1241, 5.1779", screen.Run("back"));
            Assert.Contains("centre 52.1003, 5.1394", screen.Tap("map_center"));
        }

        [Fact]
        public async Task OnlyTheDevicePinSetsAQuickFenceAndOnlyWhileNoneIsDrawn()
        {
            var screen = await TestPhone.MainTabs();
            screen.Tap("PR-T3-1001");

            Assert.DoesNotContain("circle", screen.Run("tap 6"));
            Assert.Contains("circle at 52.1003, 5.1394 radius 75 m", screen.Run("tap 5"));
            Assert.Contains("circle at 52.1003, 5.1394", screen.Run("tap 5"));
            Assert.NotNull((await AppServices.GetDevicePosition("1001")).ArmLatitude);

            Assert.DoesNotContain("Quickfence", screen.Tap("Verwijder"));
            Assert.Null((await AppServices.GetDevicePosition("1001")).ArmLatitude);
        }
    }
}

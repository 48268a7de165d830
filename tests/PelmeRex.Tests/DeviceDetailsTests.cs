/*
 * Drives the device details page through the phone screen and checks the outcome against the back
 * end's store. OpenDetails taps a device row and then Details, and returns the printed details
 * page. Rows pulls the row keys out of that page. Device1001 finds device 1001 in the store, under
 * the account that owns the current access token, so a test can see what a screen action changed
 * on the server.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Screen;
using PelmeRex.PCL;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The device details page and locating a device by its beacon, signed in with the admin seed
    /// account.
    /// </summary>
    public class DeviceDetailsTests
    {
        [Fact]
        public async Task DetailsShowTheRowsSendSmsSaveArticle9AndSendARestart()
        {
            var screen = await TestPhone.MainTabs();
            var page = OpenDetails(screen, "PR-T3-1001");
            // The geofence count is part of the row key, so a change in the number of fences
            // changes this list.
            Assert.Equal(new[] { "Telefoonnummer", "IMEI", "Artikel 9 modus", "Log overzicht", "Geofences (2)", "Route overzicht", "Type", "Firmware" }, Rows(page));
            Assert.Contains("Telefoonnummer | +31687654321", page);

            Assert.Contains("phone: SMS verstuurd naar +31687654321", screen.Tap("+31687654321"));

            // The row's switch has the number after the row's.
            var toggle = "tap " + (screen.NumberOf("Artikel 9 modus") + 1);
            // The same tap turns the switch on, and run again turns it off. Each change must show
            // at once in the store's Article9.IsActivated.
            Assert.Contains("switch on", screen.Run(toggle));
            Assert.True(Device1001().Article9.IsActivated);
            screen.Run(toggle);
            Assert.False(Device1001().Article9.IsActivated);

            screen.Tap("Opties");
            // Apparaat herstarten first asks for confirmation. Only after Ja is the reset sent,
            // and it must then be the device's latest command.
            Assert.Contains("Weet u zeker dat u het baken wilt resetten", screen.Tap("Apparaat herstarten"));
            Assert.Contains("Reset is verzonden", screen.Tap("Ja"));
            Assert.Equal("reset", Device1001().Commands.Last().Command);
        }

        [Fact]
        public async Task UitpeilenShowsTheBeaconSignalUntilClosed()
        {
            var screen = await TestPhone.MainTabs();
            OpenDetails(screen, "PR-T3-1001");
            screen.Tap("Opties");
            Assert.Contains("== LocateDevicePage", screen.Tap("Uitpeilen"));

            // The distance is formatted with the current culture, as the expected text here is
            // too, so the check holds on any decimal separator.
            var page = screen.Run("beacon -60 2.5");
            Assert.Contains("-60 dBm", page);
            Assert.Contains($"{2.5:0.0} m", page);

            Assert.Contains("== DeviceDetailsPage", screen.Tap("Sluiten"));
            // After Sluiten the ranging must have stopped, so the same beacon input finds no
            // region.
            Assert.Contains("No beacon region is being ranged", screen.Run("beacon -60 2.5"));
        }

        [Fact]
        public async Task Article9RowComesThirdOnlyForADeviceWithArticle9AndTheNavigationRowsFollow()
        {
            var screen = await TestPhone.MainTabs();
            // Device 1002 has no Artikel 9 row and no Firmware row, while 1003 below has Artikel 9
            // but neither Type nor Firmware. The expected list therefore differs per device.
            Assert.Equal(new[] { "Telefoonnummer", "IMEI", "Log overzicht", "Geofences (1)", "Route overzicht", "Type" }, Rows(OpenDetails(screen, "PR-T3-1002")));

            // Two backs leave the details page and then the device map that tapping a row opens,
            // returning to the list.
            screen.Run("back");
            screen.Run("back");
            var page = OpenDetails(screen, "PR-T2-1003");
            Assert.Equal(new[] { "Telefoonnummer", "IMEI", "Artikel 9 modus", "Log overzicht", "Geofences (0)", "Route overzicht" }, Rows(page));
            // Device 1003's Artikel 9 switch is expected to start on.
            Assert.Contains("switch on", page);
        }

        /// <summary>
        /// The screen stays on the details page, so callers can go on tapping its rows and options.
        /// </summary>
        private static string OpenDetails(Screen screen, string device)
        {
            screen.Tap(device);
            return screen.Tap("Details");
        }

        /// <summary>The keys of the list rows on the printed page, in order.</summary>
        private static string[] Rows(string page) =>
            page.Split('\n').Where(line => line.StartsWith("  [")).Select(line => line.Substring(line.IndexOf(']') + 2).Split(" | ")[0]).ToArray();

        /// <summary>
        /// The token is authenticated against the store to find its account, then "1001" is looked
        /// up within that account. This reads the same record that the screen changes.
        /// </summary>
        private static PelmeRex.Server.Device Device1001() =>
            TestBackEnd.Store.FindDevice(TestBackEnd.Store.Authenticate("Bearer " + App.Token.AccessToken).Account, "1001");
    }
}

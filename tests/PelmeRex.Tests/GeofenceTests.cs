/*
 * Drives the geofence list and the geofence map of device 1001, and checks each change through
 * AppServices.GetGeofences. GeofencesList opens the list from the main tabs via the device's
 * details. Every test runs its steps inside try, and in finally passes an empty action to
 * TestBackEnd.WhileStopped. That reset happens even when an assertion fails, so a deleted, added
 * or moved fence never reaches the next test.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Screen;
using PelmeRex.PCL;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The geofence jobs on the screen: device 1001 (fences Binnenstad and Science Park) through its
    /// details page. The back end goes back to the seed's state after each test.
    /// </summary>
    public class GeofenceTests
    {
        private static async Task<Screen> GeofencesList()
        {
            var screen = await TestPhone.MainTabs();
            screen.Tap("PR-T3-1001");
            screen.Tap("Details");
            screen.Tap("Geofences (2)");
            return screen;
        }

        [Fact]
        public async Task GeofencesListDeletesARowAndOpensTheMapForANewFence()
        {
            var screen = await GeofencesList();
            try
            {
                // Deleting Binnenstad must leave only Science Park on the server as well as on the
                // screen.
                Assert.DoesNotContain("Binnenstad", screen.Tap("Verwijderen"));
                Assert.Equal(new[] { "Science Park" }, (await AppServices.GetGeofences("1001")).Geofences.Select(g => g.Description));

                // A new fence starts as a four-corner polygon whose first corner is expected at
                // 52.1023, 5.1374.
                Assert.Contains("polygon of 4 points: 52.1023, 5.1374", screen.Tap("Toevoegen"));
                Assert.Contains("Science Park", screen.Tap("Sluiten"));
            }
            finally
            {
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }

        [Fact]
        public async Task NewFenceIsDrawnSearchedDescribedAndSaved()
        {
            var screen = await GeofencesList();
            try
            {
                screen.Tap("Toevoegen");
                // Control 7 drags the polygon's first corner, and control 8 in the edit test drags
                // the second. Here the first point moves to 52.105, 5.136.
                Assert.Contains("polygon of 4 points: 52.105, 5.136;", screen.Run("drag 7 52.105 5.136"));
                screen.Run($"type {screen.NumberOf("Zoek naar adres")} 52.09, 5.12");
                Assert.Contains("centre 52.09, 5.12", screen.Tap("Zoek naar adres"));

                screen.Tap("Volgende");
                screen.Run($"type {screen.NumberOf("Omschrijving")} Thuis");
                // The mail field is found by its placeholder text. The count (1) shows that the
                // address was taken.
                Assert.Contains("E-mailadres (1)", screen.Run($"type {screen.NumberOf("info@company.example")} Agent@Politie.NL"));
                Assert.Contains("== GeofenceMapPage", screen.Tap("Opslaan"));
                Assert.Contains("Thuis", screen.Tap("Sluiten"));
                var saved = (await AppServices.GetGeofences("1001")).Geofences.Single(g => g.Description == "Thuis");
                // Item1 of a stored position is the latitude, so the dragged first corner is what
                // was saved.
                Assert.Equal(52.105, saved.Positions[0].Item1);
                // Adding a mail address is expected to leave mail notification on for the saved
                // fence.
                Assert.True(saved.MailNotificationEnabled);
            }
            finally
            {
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }

        [Fact]
        public async Task EditedFenceFollowsItsDraggedCornerAndKeepsItsId()
        {
            var screen = await GeofencesList();
            try
            {
                // Binnenstad opens with its stored corners. The second point is 52.0967, 5.131
                // before the drag.
                Assert.Contains("polygon of 4 points: 52.0967, 5.1118; 52.0967, 5.131", screen.Tap("Binnenstad"));
                // Only the second corner follows the drag; the third, 52.0847, 5.131, stays where
                // it was.
                Assert.Contains("polygon of 4 points: 52.0967, 5.1118; 52.1, 5.135; 52.0847, 5.131", screen.Run("drag 8 52.1 5.135"));

                // Volgende shows the fence's description. After Sluiten the drag is done again,
                // and this time it is saved with Opslaan.
                Assert.Contains(": Binnenstad", screen.Tap("Volgende"));
                Assert.Contains("Binnenstad", screen.Tap("Sluiten"));
                screen.Tap("Binnenstad");
                screen.Run("drag 8 52.1 5.135");
                screen.Tap("Volgende");
                screen.Tap("Opslaan");
                var fences = (await AppServices.GetGeofences("1001")).Geofences;
                // Saving the edit must update fence g1 in place rather than add a third fence.
                // Item2 is the longitude of the dragged second corner.
                Assert.Equal(2, fences.Count);
                Assert.Equal(5.135, fences.Single(g => g.Id == "g1").Positions[1].Item2);
            }
            finally
            {
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }
    }
}

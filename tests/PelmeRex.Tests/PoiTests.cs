/*
 * Drives the POI map from sign-in onward and checks changes through AppServices.GetPOIs. PoiMap
 * signs in, allows location, enters a personal number and opens the POI tab. StoredPoi finds a
 * saved POI by title, or null when there is none. The phone's position comes from "gps" commands
 * and long presses from "press". Each test's finally stops the back end with an empty action,
 * which resets it even after a failed assertion.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Android.Screen;
using PelmeRex.Models.Models;
using PelmeRex.PCL;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The POI jobs on the screen, signed in with the agent seed account (7 POIs around Utrecht).
    /// The back end goes back to the seed's state after each test.
    /// </summary>
    public class PoiTests
    {
        private static async Task<Screen> PoiMap()
        {
            var screen = await TestPhone.Start();
            screen.SignIn("agent@politie.nl", "Welkom01");
            // Toestaan answers the location prompt. The number typed into control 1 is the
            // personal number that the second onboarding page asks for.
            screen.Tap("Toestaan");
            screen.Run("type 1 123");
            screen.Tap("btn_next");
            screen.Tap("POI");
            return screen;
        }

        private static async Task<POIModel> StoredPoi(string title) => (await AppServices.GetPOIs()).SingleOrDefault(p => p.Title == title);

        [Fact]
        public async Task MapShowsPinsAndOwnPositionMailsEditsRemovesAndLongPressOpensANewPoi()
        {
            var screen = await PoiMap();
            try
            {
                // Each POI is drawn as a pin with its title, its position and an icon for its
                // type.
                Assert.Contains("pin \"Getuige\" at 52.095, 5.13 icon poi_person", screen.Render());
                // A gps fix puts the phone's own position on the map with the map_tracker icon.
                Assert.Contains("icon map_tracker", screen.Run("gps 52.2 5.3"));

                Assert.Contains("Hoofdbureau", screen.Tap("Bureau Utrecht"));
                // The mail goes to the signed-in account's own address, with "POI - " and the
                // POI's title.
                Assert.Contains("phone: E-mail verstuurd naar agent@politie.nl: POI - Bureau Utrecht", screen.Tap("Stuur e-mail"));
                Assert.Contains("== POIDetailsPage: Bureau Utrecht", screen.Tap("Bewerken"));
                screen.Tap("Sluiten");
                screen.Tap("Bureau Utrecht");
                // Removing the POI must delete it on the server too, not only from the map.
                Assert.DoesNotContain("Bureau Utrecht", screen.Tap("Verwijderen"));
                Assert.Null(await StoredPoi("Bureau Utrecht"));

                // A long press opens an empty details page for a new POI, and Sluiten returns to
                // the map.
                Assert.Contains("== POIDetailsPage ==", screen.Run("press 52.09 5.12"));
                Assert.Contains("== POIMapPage", screen.Tap("Sluiten"));

                screen.Tap("Apparaten");
                // Reopening the tab while the back end is stopped must not leave the loading
                // dialog up or print an error line.
                await TestBackEnd.WhileStopped(() =>
                {
                    var page = screen.Tap("POI");
                    Assert.DoesNotContain("Bezig met", page);
                    Assert.DoesNotMatch("(?m)^! ", page);
                    return Task.CompletedTask;
                });
            }
            finally
            {
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }

        [Fact]
        public async Task NewPoiTakesItsIconDaysAndTimesAndIsSavedOnTheMap()
        {
            var screen = await PoiMap();
            try
            {
                // The long-press position becomes the new POI's position, as the saved pin shows.
                screen.Run("press 52.09 5.12");
                screen.Run($"type {screen.NumberOf("Titel van de POI")} Nieuw punt");
                screen.Tap("Icoon");
                screen.Tap("Camera");
                Assert.Contains("Icoon | image poi_camera", screen.Run("back"));
                screen.Tap("Dag(en)");
                // Tapping Maandag clears it and leaves Di to Vr. This shows that a new POI starts
                // with Monday to Friday selected.
                screen.Tap("Maandag");
                Assert.Contains("Dag(en) | Di, Wo, Do, Vr", screen.Run("back"));
                // The time fields are found by their placeholder texts.
                screen.Run($"type {screen.NumberOf("Geen starttijd")} 07:30");
                screen.Run($"type {screen.NumberOf("Geen eindtijd")} 18:00");

                Assert.Contains("pin \"Nieuw punt\" at 52.09, 5.12 icon poi_camera", screen.Tap("Opslaan"));
                var saved = await StoredPoi("Nieuw punt");
                Assert.Equal(POIIcon.Camera, saved.Icon);
                // SelectedDays holds one "0" or "1" per day from Monday to Sunday, so Di to Vr are
                // positions 1 to 4.
                Assert.Equal(new[] { "0", "1", "1", "1", "1", "0", "0" }, saved.SelectedDays);
                // The format hh yields 18 here rather than 06, because in TimeSpan formats hh
                // means hours of the day. StartTime and EndTime therefore hold times of day.
                Assert.Equal("07:30-18:00", $"{saved.StartTime:hh\\:mm}-{saved.EndTime:hh\\:mm}");
            }
            finally
            {
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }

        [Fact]
        public async Task DaysMakeTheRoundTripAndOnlyTheNearestPoiInRangeShowsItself()
        {
            var screen = await PoiMap();
            try
            {
                // Observatie: Tuesday and Thursday; Sunday is added on the days page.
                screen.Tap("Observatie");
                screen.Tap("Bewerken");
                screen.Tap("Dag(en)");
                Assert.Contains("Donderdag | image list_check", screen.Tap("Zondag"));
                screen.Run("back");
                screen.Tap("Opslaan");
                // Sunday is the last of the seven, so Di, Do and Zo give 0,1,0,1,0,0,1.
                Assert.Equal(new[] { "0", "1", "0", "1", "0", "0", "1" }, (await StoredPoi("Observatie")).SelectedDays);
                screen.Tap("Observatie");
                // Reopened, the days summary is read back from the stored days.
                Assert.Contains("Dag(en) | Di, Do, Zo", screen.Tap("Bewerken"));
                screen.Tap("Sluiten");

                // Camera Vredenburg lies 151 m away, Bureau Utrecht 329 m.
                AppSettings.Instance.POIDistance = 100;
                // With a 100 m range neither point is within reach, so no card opens.
                Assert.DoesNotContain("Verwijderen", screen.Run("gps 52.0915 5.1135"));
                // At 400 m both points are in range, but only the nearer one, the camera, shows.
                // Its display is timed from here.
                AppSettings.Instance.POIDistance = 400;
                var shown = Stopwatch.StartNew();
                var page = screen.Run("gps 52.0915 5.1135");
                Assert.Contains("Flitser", page);
                Assert.DoesNotContain("Hoofdbureau", page);

                // Left out of range within its 10 seconds, the point still closes by itself.
                screen.Run("gps 52.2 5.3");
                // Waits until 10.5 s after the card showed, half a second past its 10 s, however
                // long the test has taken since.
                await Task.Delay(TimeSpan.FromSeconds(10.5) - shown.Elapsed);
                // The far fix brings no other point into range, so the card's absence shows it
                // closed on its timer.
                Assert.DoesNotContain("Flitser", screen.Run("gps 52.2 5.3"));
            }
            finally
            {
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }
    }
}

/*
 * Exercises the log list and the route map of device 1001. DeviceDetails reaches the main tabs and
 * opens 1001's details. Each test fetches the expected logs straight from AppServices and compares
 * them with what the screen prints: Row rebuilds a printed log row, and ShowRoute types a date
 * range into four pickers. The failure test stops the back end around a screen action, then calls
 * TestPhone.ExpireToken before the next one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Screen;
using PelmeRex.Models.Models;
using PelmeRex.PCL;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The log overview and the route overview of device 1001, opened from its details page.
    /// </summary>
    public class DeviceLogTests
    {
        private static async Task<Screen> DeviceDetails()
        {
            var screen = await TestPhone.MainTabs();
            screen.Tap("PR-T3-1001");
            screen.Tap("Details");
            return screen;
        }

        /// <summary>
        /// The voltage uses "#.##", so it has at most two decimals and no leading zero: 0.5 prints
        /// as ".5". The image is list_check with a GPS fix and list_false without one.
        /// </summary>
        private static string Row(DeviceLogModel log) =>
            $"{log.LogDate:dd-MM} | {log.LogDate:HH:mm:ss} | image {(log.HasGPSFix ? "list_check" : "list_false")}.png | {log.Voltage:#.##}v";

        /// <summary>Types the route's begin and end (date and time pickers, numbered one after the other) and shows it.</summary>
        private static string ShowRoute(Screen screen, DateTime from, DateTime to)
        {
            // The dates use dd-MM-yyyy and the times HH:mm. The pickers are filled in order: from
            // date, from time, to date, to time.
            screen.Tap("Tijdstip");
            var number = screen.NumberOf("date");
            screen.Run($"type {number} {from:dd-MM-yyyy}");
            screen.Run($"type {number + 1} {from:HH:mm}");
            screen.Run($"type {number + 2} {to:dd-MM-yyyy}");
            screen.Run($"type {number + 3} {to:HH:mm}");
            return screen.Tap("Toon route");
        }

        [Fact]
        public async Task LogOverviewShowsTheFirstPageAndLoadsTheNextAtItsEnd()
        {
            var screen = await DeviceDetails();
            // Page 2 comes after page 1, so its last log is the last row of the whole list.
            var first = await AppServices.GetDeviceLogs("1001", 1);
            var second = await AppServices.GetDeviceLogs("1001", 2);

            var page = screen.Tap("Log overzicht");
            // The list shows ten rows at a time. The first page gives 20 rows. Scrolling to rows
            // 11-20 reaches their end and loads page 2, which raises the total to 24. A second
            // scroll shows the last four rows.
            Assert.Contains("rows 1-10 of 20 (scroll for more)", page);
            Assert.Contains(Row(first[0]), page);

            Assert.Contains("rows 11-20 of 24", screen.Run("scroll " + screen.NumberOf("list")));
            page = screen.Run("scroll " + screen.NumberOf("list"));
            Assert.Contains("rows 21-24 of 24", page);
            Assert.Contains(Row(second.Last()), page);
        }

        [Fact]
        public async Task FailedLoadsCloseTheDialogKeepTheRowsAndTheFailedPageIsAskedForAgain()
        {
            var screen = await DeviceDetails();
            // With the back end stopped, opening the list must leave it empty. The loading dialog
            // must be gone (no "Bezig met" text) and no line may start with "! ". Going back must
            // still show the details page.
            await TestBackEnd.WhileStopped(() =>
            {
                var page = screen.Tap("Log overzicht");
                Assert.Contains("list: no rows", page);
                Assert.DoesNotContain("Bezig met", page);
                Assert.DoesNotMatch("(?m)^! ", page);
                page = screen.Run("back");
                Assert.Contains("Geofences (2)", page);
                Assert.DoesNotMatch("(?m)^! ", page);
                return Task.CompletedTask;
            });
            // The list is reopened with the back end running, so its first 20 rows load before the
            // next outage.
            TestPhone.ExpireToken();
            screen.Tap("Log overzicht");
            var scroll = "scroll " + screen.NumberOf("list");

            // A scroll whose page load fails must keep the rows already loaded and the old total
            // of 20.
            await TestBackEnd.WhileStopped(() =>
            {
                var page = screen.Run(scroll);
                Assert.Contains("rows 11-20 of 20", page);
                Assert.DoesNotContain("Bezig met", page);
                Assert.DoesNotMatch("(?m)^! ", page);
                return Task.CompletedTask;
            });
            TestPhone.ExpireToken();
            // The total reaches 24 only on later scrolls, so page 2, which failed during the
            // outage, is asked for again rather than skipped.
            screen.Run(scroll);
            Assert.Contains("rows 11-20 of 24", screen.Run(scroll));
        }

        [Fact]
        public async Task RouteOverviewDrawsTheLogsOfTheChosenRange()
        {
            var screen = await DeviceDetails();
            // Noon yesterday to noon today crosses midnight. The test requires the back end to
            // hold logs in that range.
            var from = DateTime.Today.AddDays(-1).AddHours(12);
            var to = DateTime.Today.AddHours(12);
            var logs = await AppServices.GetDeviceLogs("1001", from, to);
            Assert.NotEmpty(logs);

            screen.Tap("Route overzicht");
            var page = ShowRoute(screen, from, to);

            Assert.Contains($"line of {logs.Count} points", page);
            // Splitting on the pin label gives one part more than there are pins, so each log must
            // have exactly one pin.
            Assert.Equal(logs.Count, page.Split("pin \"Datum: ").Length - 1);
            Assert.Contains($"pin \"Datum: {logs[0].LogDate:dd-MM-yyyy HH:mm:ss}\"", page);
            Assert.Contains($"pin \"Datum: {logs.Last().LogDate:dd-MM-yyyy HH:mm:ss}\"", page);
        }

        [Fact]
        public async Task RouteRangeStartsAtMidnightOfTodayAndARangeWithoutLogsClearsTheRoute()
        {
            var screen = await DeviceDetails();
            // Today's logs, from midnight to the next midnight, are what the route page must draw
            // before any range is chosen.
            var today = await AppServices.GetDeviceLogs("1001", DateTime.Today, DateTime.Today.AddDays(1));

            var page = screen.Tap("Route overzicht");
            Assert.Contains($"line of {today.Count} points", page);
            Assert.Contains($"pin \"Datum: {today[0].LogDate:dd-MM-yyyy HH:mm:ss}\"", page);
            // No pin from yesterday may appear, which shows the default range starts at today's
            // midnight.
            Assert.DoesNotContain($"Datum: {DateTime.Today.AddDays(-1):dd-MM-yyyy}", page);

            // A range two to three days ahead holds no logs, so the line and every pin from the
            // earlier range must be gone.
            page = ShowRoute(screen, DateTime.Today.AddDays(2), DateTime.Today.AddDays(3));
            Assert.DoesNotContain("line of", page);
            Assert.DoesNotContain("Datum: ", page);
        }
    }
}

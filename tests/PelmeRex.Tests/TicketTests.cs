/*
 * Drives the ticket screens through a text-rendered Screen. Each test reaches the ticket list
 * through TicketsList, then taps labels, types into numbered elements and checks the rendered
 * text. It also reads the saved data back through AppServices. TestBackEnd.WhileStopped runs a
 * step with the back end down, to check that a failed load or refresh leaves no busy dialog or
 * error line. The tests that change data also call it with an empty step in finally, so that call
 * runs even when an assertion fails.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Screen;
using PelmeRex.PCL;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The ticket jobs on the screen, signed in with the admin seed account, which sees every
    /// ticket. The back end goes back to the seed's state after each test.
    /// </summary>
    public class TicketTests
    {
        /// <summary>
        /// Every test starts here and keeps using the returned screen, so later taps act on the
        /// ticket list page.
        /// </summary>
        private static async Task<Screen> TicketsList()
        {
            var screen = await TestPhone.MainTabs();
            screen.Tap("Instellingen");
            screen.Tap("Tickets");
            return screen;
        }

        [Fact]
        public async Task TicketsListIsGroupedBySearchedAndOpensTickets()
        {
            var screen = await TicketsList();
            // (?s) lets .* cross lines, so the three group headers must appear in this order, each
            // followed by its ticket.
            Assert.Matches("(?s)-- Open --.*Ticket 1.*-- Wachtend --.*Ticket 2.*-- Afgesloten --.*Ticket 3", screen.Render());

            // NumberOf gives the element number shown for the search field. The term typed there
            // then filters the list so that Ticket 2 matches and Ticket 1 does not.
            screen.Run($"type {screen.NumberOf("Zoek")} baken");
            var page = screen.Tap("Zoek");
            Assert.Contains("Ticket 2", page);
            Assert.DoesNotContain("Ticket 1", page);

            Assert.Contains("== TicketDetailsPage: Ticket 2", screen.Tap("Ticket 2"));
            screen.Run("back");
            await TestBackEnd.WhileStopped(() =>
            {
                // A ticket that fails to load leaves no dialog: back on the list.
                var page = screen.Tap("Ticket 2");
                Assert.Contains("== TicketsListPage", page);
                Assert.DoesNotContain("Bezig met", page);
                // (?m) makes ^ match at every line start, so no rendered line may begin with "! ".
                Assert.DoesNotMatch("(?m)^! ", page);
                return Task.CompletedTask;
            });
            // With the back end running again, Nieuw opens a details page for a new ticket.
            Assert.Contains("== TicketDetailsPage: Nieuw", screen.Tap("Nieuw"));
        }

        [Fact]
        public async Task TicketDetailsTakeSubjectDeviceAndStateFromTheItemPageAndAreSaved()
        {
            var screen = await TicketsList();
            try
            {
                screen.Tap("Nieuw");
                screen.Tap("Onderwerp");
                // The device row ([5], "Apparaat") shows once the subject is Apparaat.
                Assert.Contains("[5] Apparaat", screen.Tap("Apparaat"));
                screen.Run("tap 5");
                Assert.Contains("Apparaat | PR-T3-1002", screen.Tap("PR-T3-1002"));
                // The description field is taken as the element numbered one below Opslaan.
                screen.Run($"type {screen.NumberOf("Opslaan") - 1} Tracker meldt zich niet");
                Assert.Contains("Tracker meldt zich niet", screen.Tap("Opslaan"));
                var inserted = (await AppServices.GetTickets()).Single(ticket => ticket.Description == "Tracker meldt zich niet");
                // The subject and device chosen on the item pages are stored as Type 3 and
                // DeviceId "1002".
                Assert.Equal((3, "1002"), (inserted.Type, inserted.DeviceId));

                screen.Tap("Ticket 1");
                screen.Tap("Status");
                Assert.Contains("Status | Gesloten", screen.Tap("Gesloten"));
                Assert.Matches("(?s)-- Afgesloten --.*Ticket 1", screen.Tap("Opslaan"));
                // Gesloten is saved as State 3, and the list then shows Ticket 1 under Afgesloten.
                Assert.Equal(3, (await AppServices.GetTicket(1)).State);
            }
            finally
            {
                // Runs even when an assertion above fails.
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }

        [Fact]
        public async Task NewMessageWithPhotosIsSentAndShowsInTheMessages()
        {
            var screen = await TicketsList();
            try
            {
                screen.Tap("Ticket 2");
                // Messages are grouped under a date header. \S+ accepts any single token before
                // the sender.
                Assert.Matches("-- 10-06-2025 --\\s*\\S+ beheer@pelmerex.nl \\| 10:30 \\| Wij kijken ernaar", screen.Tap("Reacties"));
                screen.Tap("Reactie toevoegen");
                screen.Tap("Afbeelding toevoegen");
                screen.Tap("Maak foto");
                screen.Tap("Afbeelding toevoegen");
                // The camera photo and the gallery pick each render as an image line with an IMG_
                // png name, so two lines are expected.
                Assert.Equal(2, Regex.Matches(screen.Tap("Kies uit gallerij"), "image .*IMG_.*png").Count);
                screen.Run("type 4 Baken herstart");
                // The new message is not shown right after saving. It only appears once element 5
                // is refreshed.
                Assert.DoesNotContain("Baken herstart", screen.Tap("Opslaan"));
                Assert.Contains("Baken herstart", screen.Run("refresh 5"));
                Assert.Contains("Baken herstart", (await AppServices.GetTicketMessages(2)).Select(message => message.Message));
                // A refresh that fails keeps the messages shown.
                await TestBackEnd.WhileStopped(() =>
                {
                    // This refresh runs with the back end down, yet the messages loaded earlier
                    // stay on the page.
                    var page = screen.Run("refresh 5");
                    Assert.Contains("Baken herstart", page);
                    Assert.DoesNotMatch("(?m)^! ", page);
                    return Task.CompletedTask;
                });
            }
            finally
            {
                await TestBackEnd.WhileStopped(() => Task.CompletedTask);
            }
        }
    }
}

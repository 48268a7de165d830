/*
 * Checks the display text that TicketModel and TicketMessageModel derive: a ticket's title from
 * its id, its state's name from its number, and a message's date key.
 */
using System;
using PelmeRex.Models.Models;
using Xunit;

namespace PelmeRex.Tests
{
    public class ModelsTests
    {
        [Theory]
        [InlineData(0, "Nieuw")]
        [InlineData(42, "Ticket 42")]
        public void TicketTitleShowsNewUntilSaved(int id, string title)
        {
            // Id 0 stands for a ticket that is not yet saved and gives "Nieuw". Any other id gives
            // "Ticket" and the number.
            Assert.Equal(title, new TicketModel { Id = id }.Title);
        }

        [Theory]
        [InlineData(1, "Open")]
        [InlineData(2, "Wachtend")]
        [InlineData(3, "Afgesloten")]
        public void TicketStateNames(int state, string name)
        {
            Assert.Equal(name, new TicketModel { State = state }.NameSort);
        }

        [Fact]
        public void MessageDateKeyKeepsTheOffsetsOwnDate()
        {
            // 01:00 at +02:00 is still 4 March in UTC; the key is the local 5 March.
            var message = new TicketMessageModel { MessageDate = new DateTimeOffset(2024, 3, 5, 1, 0, 0, TimeSpan.FromHours(2)) };

            Assert.Equal("05-03-2024", message.NameSort);
        }
    }
}

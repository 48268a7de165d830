/*
 * Holds a support ticket and its messages, with read-only properties that derive a display title
 * and sort labels from the stored id, state and dates.
 */
using System;
using System.Collections.Generic;

namespace PelmeRex.Models.Models
{
    public class TicketModel
    {
        public int Id { get; set; }

        public string DeviceName { get; set; }

        public string DeviceId { get; set; }

        public int State { get; set; }

        public int Type { get; set; }

        public string Title
        {
            get
            {
                // An id of zero or less marks an unsaved ticket, so Id 0 gives "Nieuw" while Id 12
                // gives "Ticket 12".
                return Id <= 0 ? "Nieuw" : $"Ticket {Id}";
            }
        }

        public string Description { get; set; }

        public System.DateTimeOffset InsertDate { get; set; }

        public System.DateTimeOffset? UpdateDate { get; set; }

        public string EmailAddress { get; set; }

        public IEnumerable<TicketMessageModel> Messages { get; set; }

        public string NameSort
        {
            get
            {
                // State 1 maps to Open and 2 to Wachtend; every other value, including 0 or
                // negatives, falls through to Afgesloten.
                switch (State)
                {
                    case 1:
                        return "Open";
                    case 2:
                        return "Wachtend";
                    default:
                        return "Afgesloten";
                }
            }
        }
    }

    public class TicketMessageModel
    {
        public string Message { get; set; }

        public string User { get; set; }

        public System.DateTimeOffset MessageDate { get; set; }

        public string NameSort
        {
            get
            {
                // Drops the time of day, so all messages from one calendar day share the same
                // day-month-year label.
                return MessageDate.Date.ToString("dd-MM-yyyy");
            }
        }
    }
}

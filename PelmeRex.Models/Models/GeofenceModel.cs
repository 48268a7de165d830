using System;
using System.Collections.Generic;

namespace PelmeRex.Models.Models
{
    public class GeofenceModel
    {
        public string Id { get; set; }

        public string DeviceId { get; set; }

        public string Description { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Phone numbers separated by ";".
        /// </summary>
        public string PhoneNumbers { get; set; }

        /// <summary>
        /// E-mail addresses separated by ";".
        /// </summary>
        public string EmailAddresses { get; set; }

        public bool SMSNotificationEnabled { get; set; }

        public bool MailNotificationEnabled { get; set; }

        public int GeofenceTypeId { get; set; }

        /// <summary>
        /// The corners of the fence as latitude (Item1) and longitude (Item2).
        /// </summary>
        public List<Tuple<double, double>> Positions { get; set; }
    }
}

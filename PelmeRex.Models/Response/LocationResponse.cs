/*
 * A position together with the time it was updated; that time may be null.
 */
using System;

namespace PelmeRex.Models.Response
{
    public class LocationResponse
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime? UpdateDate { get; set; }
    }
}

/*
 * Carries one point of interest between the app and the server; LocationService measures its
 * distance from Latitude and Longitude in degrees and notifies with Title.
 */
using System;

namespace PelmeRex.Models.Models
{
    public class POIModel
    {
        /// <summary>
        /// Zero marks a new point when posted.
        /// </summary>
        public int Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string EmailAddress { get; set; }

        public TimeSpan? StartTime { get; set; }

        public TimeSpan? EndTime { get; set; }

        /// <summary>
        /// Seven entries, "1" for a selected day and "0" otherwise, Monday first.
        /// </summary>
        public string[] SelectedDays { get; set; }

        public POIIcon Icon { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}

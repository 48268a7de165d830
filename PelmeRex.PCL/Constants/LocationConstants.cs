using System;

namespace PelmeRex.PCL.Constants
{
    /// <summary>
    /// Values used by LocationService.
    /// </summary>
    internal static class LocationConstants
    {
        /// <summary>
        /// Mean earth radius, for the haversine distance.
        /// </summary>
        internal const double EarthRadiusKilometres = 6371;

        internal static readonly TimeSpan ListenerMinimumTime = TimeSpan.FromSeconds(5);

        internal const double ListenerMinimumDistanceMetres = 10;

        /// <summary>
        /// Background POI monitoring fetches the POIs again after this time, so edits reach it.
        /// </summary>
        internal static readonly TimeSpan POIRefreshInterval = TimeSpan.FromMinutes(5);
    }
}

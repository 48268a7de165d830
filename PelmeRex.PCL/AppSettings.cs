/*
 * Stores user preferences as key/value pairs through the cross-platform settings plugin and
 * exposes each one as a typed property on a single shared instance. Every getter and setter goes
 * straight to the settings store under the property's own name as the key, so the object caches no
 * values. The map type is kept as an integer and converted to and from the MapType enum.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using PelmeRex.Models;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL
{
    /// <summary>
    /// The getters and setters will use the current implementation of ISettings to retrieve
    /// and save the settings.
    /// </summary>
    public class AppSettings
    {
        private static AppSettings _instance = null;

        /// <summary>
        /// Read again on every access, so whichever implementation is current at call time is used.
        /// </summary>
        private static ISettings Settings => CrossSettings.Current;

        /// <summary>
        /// Created on first access; later calls return the same object.
        /// </summary>
        public static AppSettings Instance => _instance ?? (_instance = new AppSettings());

        #region GuardID Settings

        public string PersonalNumber
        {
            // Yields an empty string until a number has been saved.
            get => Settings.GetValueOrDefault(nameof(PersonalNumber), string.Empty);
            set => Settings.AddOrUpdateValue(nameof(PersonalNumber), value);
        }

        #endregion

        #region App Settings

        public int POIDistance
        {
            // Defaults to 250 when no value has been stored.
            get => Settings.GetValueOrDefault(nameof(POIDistance), 250);
            set => Settings.AddOrUpdateValue(nameof(POIDistance), value);
        }

        public bool ShowOwnLocation
        {
            get => Settings.GetValueOrDefault(nameof(ShowOwnLocation), false);
            set => Settings.AddOrUpdateValue(nameof(ShowOwnLocation), value);
        }

        public bool ShowCustomDeviceNames
        {
            get => Settings.GetValueOrDefault(nameof(ShowCustomDeviceNames), false);
            set => Settings.AddOrUpdateValue(nameof(ShowCustomDeviceNames), value);
        }

        public bool BackgroundMonitoringPOI
        {
            get => Settings.GetValueOrDefault(nameof(BackgroundMonitoringPOI), false);
            set => Settings.AddOrUpdateValue(nameof(BackgroundMonitoringPOI), value);
        }

        private int MapTypeId
        {
            // Stored under the key "MapType", not "MapTypeId". If nothing was saved, the map type
            // is Street.
            get => Settings.GetValueOrDefault(nameof(MapType), (int)MapType.Street);
            set => Settings.AddOrUpdateValue(nameof(MapType), value);
        }

        public MapType MapType
        {
            // Any stored integer casts to MapType, even one with no matching member.
            get => (MapType)MapTypeId;
            set => MapTypeId = (int)value;
        }
        #endregion
    }
}

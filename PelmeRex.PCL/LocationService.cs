using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelmeRex.Models.Models;
using PelmeRex.Models.Request;
using PelmeRex.PCL.Constants;
using PelmeRex.PCL.ExtensionMethods;
using PelmeRex.PCL.Helpers;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.LocalNotifications;

namespace PelmeRex.PCL
{
    /// <summary>
    /// One GPS listener shared by the location types that run: it starts with the first type and
    /// stops with the last. Each type is one value; POIBackGround is 0, so no bit tests are used.
    /// </summary>
    public static class LocationService
    {
        private static readonly HashSet<LocationServiceType> _running = new HashSet<LocationServiceType>();
        private static readonly HashSet<int> _poisInRange = new HashSet<int>();
        private static List<POIModel> _pois;
        private static DateTime _poisLoadedAt;
        private static bool _isCheckingPOIs;

        /// <summary>
        /// Every position the GPS reports while any type runs.
        /// </summary>
        public static event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>
        /// True while the PersonalTracker type runs.
        /// </summary>
        public static bool ShareOwnLocation => _running.Contains(LocationServiceType.PersonalTracker);

        /// <summary>
        /// Starting a type that already runs does nothing. PersonalTracker tells the server that the
        /// own location is shared.
        /// </summary>
        internal static async Task Start(LocationServiceType type)
        {
            if (!_running.Add(type))
            {
                return;
            }
            if (type == LocationServiceType.POIBackGround)
            {
                _pois = null;
                _poisInRange.Clear();
            }
            if (_running.Count == 1)
            {
                CrossGeolocator.Current.PositionChanged += OnPositionChanged;
                await CrossGeolocator.Current.StartListeningAsync(LocationConstants.ListenerMinimumTime, LocationConstants.ListenerMinimumDistanceMetres);
            }
            if (type == LocationServiceType.PersonalTracker)
            {
                await AppServices.SetPersonalTrackerStatus(new SetPersonalTrackerStatusRequest { IsEnabled = true });
            }
        }

        internal static async Task Stop(LocationServiceType type)
        {
            if (!_running.Remove(type))
            {
                return;
            }
            if (_running.Count == 0)
            {
                CrossGeolocator.Current.PositionChanged -= OnPositionChanged;
                await CrossGeolocator.Current.StopListeningAsync();
            }
            if (type == LocationServiceType.PersonalTracker)
            {
                await AppServices.SetPersonalTrackerStatus(new SetPersonalTrackerStatusRequest { IsEnabled = false });
            }
        }

        /// <summary>
        /// Great-circle (haversine) distance in kilometres.
        /// </summary>
        public static double GetDistance(double lat1, double lon1, double lat2, double lon2)
        {
            var dLat = (lat2 - lat1).ToRadians();
            var dLon = (lon2 - lon1).ToRadians();
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                    Math.Cos(lat1.ToRadians()) * Math.Cos(lat2.ToRadians()) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return LocationConstants.EarthRadiusKilometres * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        private static async void OnPositionChanged(object sender, PositionEventArgs args)
        {
            PositionChanged?.Invoke(sender, args);
            if (!_running.Contains(LocationServiceType.POIBackGround) || _isCheckingPOIs)
            {
                return;
            }
            _isCheckingPOIs = true;
            try
            {
                await CheckPOIs(args.Position);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
            }
            finally
            {
                _isCheckingPOIs = false;
            }
        }

        /// <summary>
        /// Notifies each POI once when it comes within AppSettings.POIDistance metres; it can notify
        /// again after the phone has left its range.
        /// </summary>
        private static async Task CheckPOIs(GeoPosition position)
        {
            if (_pois == null || DateTime.UtcNow - _poisLoadedAt > LocationConstants.POIRefreshInterval)
            {
                // A failed fetch keeps the previous list; with none it is tried on the next position.
                var pois = await AppServices.GetPOIs();
                if (pois != null)
                {
                    _pois = pois;
                    _poisLoadedAt = DateTime.UtcNow;
                }
            }
            if (_pois == null)
            {
                return;
            }
            var range = AppSettings.Instance.POIDistance / 1000d;
            foreach (var poi in _pois)
            {
                var distance = GetDistance(poi.Latitude, poi.Longitude, position.Latitude, position.Longitude);
                if (distance > range)
                {
                    _poisInRange.Remove(poi.Id);
                }
                else if (_poisInRange.Add(poi.Id))
                {
                    CrossLocalNotifications.Current.Show("POI in de buurt", $"{poi.Title} ligt op {Math.Round(distance * 1000)} meter afstand.", poi.Id);
                }
            }
        }
    }
}

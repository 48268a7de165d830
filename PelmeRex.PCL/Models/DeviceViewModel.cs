/*
 * Holds display data for a tracker device and derives image file names from its battery level and
 * status. DevicePositionModel pairs a map position with a direction. Neither class raises change
 * notifications, so a binding only picks up new values when the object is bound again.
 */
using System;
using PelmeRex.Models.Models;
using PelmeRex.PCL.Helpers;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.Models
{
    public class DeviceViewModel
    {
        public string Id { get; set; }

        public string DeviceName { get; set; }

        public string Label { get; set; }

        public DateTime? LatestContact { get; set; }

        public int BatteryLevel { get; set; }

        public DeviceStatus DeviceStatus { get; set; }

        public BeaconInfo BeaconInfo { get; set; }

        #region Properties

        public string BatteryStatusImage
        {
            // Levels of 50 and up give green, 25 to 49 give orange, and anything below 25 gives
            // red. For example, 49 gives orange and 24 gives red.
            get
            {
                // Levels 50 and up show green, 25 to 49 orange, and anything below 25, including
                // negative values, red.
                if (BatteryLevel >= 50)
                {
                    return "battery_green.png";
                }
                else if (BatteryLevel >= 25)
                {
                    return "battery_orange.png";
                }

                return "battery_red.png";
            }
        }

        public string DeviceStatusImage
        {
            get
            {
                // Online and Offline have their own images; every other status shows the
                // maintenance image.
                switch (DeviceStatus)
                {
                    case DeviceStatus.Online:
                        return "tracker_on.png";

                    case DeviceStatus.Offline:
                        return "tracker_off.png";

                    default:
                        return "tracker_maintenance.png";
                }
            }
        }
        #endregion
    }

    public class DevicePositionModel
    {
        public DevicePositionModel(double latiude, double longitude, float direction)
        {
            // The constructor builds the Position from the two coordinates; later changes go
            // through the settable Position property.
            Position        = new Position(latiude, longitude);
            Direction       = direction;
        }

        public Position Position { get; set; }

        public float Direction { get; set; }
    }
}

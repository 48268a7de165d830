/*
 * A device's position with its direction and speed, plus the subscription and IsArticle9 flags.
 */
namespace PelmeRex.Models.Response
{
    public class DevicePositionResponse
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double Direction { get; set; }

        public double Speed { get; set; }

        /// <summary>
        /// The arm coordinates are nullable, so a reply may carry none.
        /// </summary>
        public double? ArmLatitude { get; set; }

        /// <summary>
        /// Spelled as the device map reads it.
        /// </summary>
        public double? ArmLongiude { get; set; }

        public bool IsSubscribed { get; set; }

        public bool IsArticle9 { get; set; }
    }
}

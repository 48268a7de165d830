/*
 * One logged report of a device: its time and position, whether GPS had a fix, HDOP, voltage,
 * RSSI, and the IsBuffer flag.
 */
using System;

namespace PelmeRex.Models.Models
{
    public class DeviceLogModel
    {
        public DateTime LogDate { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public bool HasGPSFix { get; set; }

        public double Voltage { get; set; }

        public double HDOP { get; set; }

        public int RSSI { get; set; }

        public bool IsBuffer { get; set; }
    }
}

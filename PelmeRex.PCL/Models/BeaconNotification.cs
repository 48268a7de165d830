/*
 * Event data wrapping a BeaconModel, which is set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace PelmeRex.PCL.Models
{
    /// <summary>
    /// Event data of IBeaconManager.OnBeaconChanged.
    /// </summary>
    public class BeaconNotification : EventArgs
    {
        public BeaconNotification(BeaconModel beacon)
        {
            Beacon = beacon;
        }

        public BeaconModel Beacon { get; }
    }
}

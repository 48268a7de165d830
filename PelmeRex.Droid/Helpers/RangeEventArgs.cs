/*
 * Event data for one ranging pass: the region that was ranged and the beacons found in it.
 */
using System;
using System.Collections.Generic;
using AltBeaconOrg.BoundBeacon;

namespace PelmeRex.Droid.Helpers
{
    public class RangeEventArgs : EventArgs
    {
        public Region Region { get; set; }

        public ICollection<Beacon> Beacons { get; set; }
    }
}

using System;
using System.Collections.Generic;
using AltBeaconOrg.BoundBeacon;

namespace PelmeRex.Droid.Helpers
{
    /// <summary>
    /// Passes every ranging result of the beacon service on as an event, empty ones included.
    /// </summary>
    public class RangeNotifier : Java.Lang.Object, IRangeNotifier
    {
        public event EventHandler<RangeEventArgs> DidRangeBeaconsInRegionComplete;

        public void DidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region)
        {
            DidRangeBeaconsInRegionComplete?.Invoke(this, new RangeEventArgs { Beacons = beacons, Region = region });
        }
    }
}

// Stand-in for AltBeaconOrg.BoundBeacon.IBeaconConsumer and IRangeNotifier (AltBeacon binding).
using System.Collections.Generic;
using Android.Runtime;

namespace AltBeaconOrg.BoundBeacon
{
    /// <summary>
    /// Unlike the AltBeacon interface, this one asks only for OnBeaconServiceConnect, with no
    /// ApplicationContext, BindService or UnbindService.
    /// </summary>
    public interface IBeaconConsumer : IJavaObject
    {
        void OnBeaconServiceConnect();
    }

    public interface IRangeNotifier : IJavaObject
    {
        void DidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region);
    }
}

// Stand-in for AltBeaconOrg.BoundBeacon.BeaconManager (AltBeacon binding): the phone's beacon service.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace AltBeaconOrg.BoundBeacon
{
    /// <summary>
    /// One per application. Bind connects the service (the consumer's OnBeaconServiceConnect runs on
    /// the main thread); ranging before that throws RemoteException. Results come from the screen (Range).
    /// </summary>
    public class BeaconManager : Java.Lang.Object
    {
        private static BeaconManager _instance;
        private readonly List<IBeaconConsumer> _consumers = new List<IBeaconConsumer>();
        private readonly List<Region> _ranged = new List<Region>();
        private IRangeNotifier _rangeNotifier;
        private bool _connected;

        public IList<BeaconParser> BeaconParsers { get; } = new List<BeaconParser>();

        public static BeaconManager GetInstanceForApplication(Context context) => _instance ?? (_instance = new BeaconManager());

        /// <summary>
        /// The hook for a ranging result: while a region is ranged, the range notifier gets one beacon with
        /// this signal strength and distance, on the main thread (pump afterwards). False when nothing ranges.
        /// </summary>
        public static bool Range(int rssi, double metres)
        {
            var manager = _instance;
            if (manager?._rangeNotifier == null || manager._ranged.Count == 0)
                return false;
            AndroidOS.Post(() =>
            {
                foreach (var region in manager._ranged.ToList())
                    manager._rangeNotifier.DidRangeBeaconsInRegion(new List<Beacon> { new Beacon(rssi, metres) }, region);
            });
            return true;
        }

        internal static void Reset() => _instance = null;

        public void SetBackgroundMode(bool backgroundMode)
        {
        }

        public void SetForegroundBetweenScanPeriod(long p)
        {
        }

        /// <summary>A consumer already bound is not connected again.</summary>
        public void Bind(IBeaconConsumer consumer)
        {
            if (_consumers.Contains(consumer))
                return;
            _consumers.Add(consumer);
            AndroidOS.Post(() =>
            {
                _connected = true;
                consumer.OnBeaconServiceConnect();
            });
        }

        public void SetRangeNotifier(IRangeNotifier notifier) => _rangeNotifier = notifier;

        /// <summary>A region replaces the ranged region with the same unique id.</summary>
        public void StartRangingBeaconsInRegion(Region region)
        {
            StopRangingBeaconsInRegion(region);
            _ranged.Add(region);
        }

        public void StopRangingBeaconsInRegion(Region region)
        {
            if (!_connected)
                throw new RemoteException("The BeaconManager is not bound to the service. Call beaconManager.bind(BeaconConsumer consumer) and wait for a callback to onBeaconServiceConnect()");
            _ranged.RemoveAll(r => r.UniqueId == region.UniqueId);
        }
    }
}

/*
 * Ranges for a single iBeacon with the AltBeacon library and reports the first beacon of each
 * non-empty ranging result through OnBeaconChanged. The library's BeaconManager is built lazily on
 * first use of BeaconManagerImpl, which also hooks the range callback and binds to MainActivity.
 * Start and Stop act only once the static IsInitialized flag is true, and IsRunning records
 * whether ranging was started.
 */
using Android.Bluetooth;
using Android.OS;
using AltBeaconOrg.BoundBeacon;
using PelmeRex.Droid.Helpers;
using PelmeRex.PCL.Models;
using PelmeRex.PCL.Services;
using System;
using System.Linq;

namespace PelmeRex.Droid.Services
{
    public class iBeaconManager : IBeaconManager
    {
        private BeaconManager _beaconManager;
        private Region _rangingRegion;
        private readonly RangeNotifier _rangeNotifier;

        /// <summary>
        /// Set by MainActivity once the beacon service has connected; while false, Start does nothing and IsRunning stays false.
        /// </summary>
        public static bool IsInitialized { get; set; }

        public iBeaconManager()
        {
            _rangeNotifier = new RangeNotifier();
        }

        /// <summary>
        /// Built once and cached, so the callback subscription inside InitializeBeaconManager
        /// happens only once.
        /// </summary>
        public BeaconManager BeaconManagerImpl => _beaconManager ?? (_beaconManager = InitializeBeaconManager());

        private BeaconManager InitializeBeaconManager()
        {
            var beaconManager = BeaconManager.GetInstanceForApplication(MainActivity.Instance);
            var beaconParser = new BeaconParser();
            beaconParser.SetBeaconLayout("m:2-3=0215,i:4-19,i:20-21,i:22-23,p:24-24");
            beaconManager.BeaconParsers.Add(beaconParser);
            _rangeNotifier.DidRangeBeaconsInRegionComplete += RangeNotifierOnDidRangeBeaconsInRegionComplete;
            beaconManager.SetBackgroundMode(false);
            beaconManager.Bind(MainActivity.Instance);
            return beaconManager;
        }

        private void RangeNotifierOnDidRangeBeaconsInRegionComplete(object sender, RangeEventArgs e)
        {
            // No event fires when no beacon is in range.
            if (e.Beacons.Count <= 0)
                return;

            // Its Distance becomes Accuracy and its Rssi becomes RSSI.
            var beacon = e.Beacons.First();
            var beaconModel = new BeaconModel()
            {
                Accuracy = beacon.Distance,
                RSSI = beacon.Rssi
            };

            OnBeaconChanged?.Invoke(this, new BeaconNotification(beaconModel));
        }

        public event EventHandler<BeaconNotification> OnBeaconChanged;

        public bool IsRunning { get; private set; }

        public void Start(string id, int major, int minor)
        {

            if (IsInitialized)
            {
                try
                {
                    // This first access creates the manager, so _beaconManager is set before it is
                    // used directly below. Scans wait 5000 ms between foreground periods.
                    BeaconManagerImpl.SetForegroundBetweenScanPeriod(5000);
                    BeaconManagerImpl.SetRangeNotifier(_rangeNotifier);
                    // The region matches only the given UUID, major and minor; id must be text
                    // that Java.Util.UUID.FromString accepts.
                    _rangingRegion = new Region("BeaconId",
                                                Identifier.FromUuid(Java.Util.UUID.FromString(id)),
                                                Identifier.FromInt(major),
                                                Identifier.FromInt(minor));

                    _beaconManager.StartRangingBeaconsInRegion(_rangingRegion);
                    IsRunning = true;
                }
                catch (RemoteException)
                {
                    IsRunning = false;
                }
            }
            else
                IsRunning = false;
        }

        public void Stop()
        {
            if (IsInitialized && _rangingRegion != null)
            {
                _beaconManager.StopRangingBeaconsInRegion(_rangingRegion);
                IsRunning = false;
            }
        }


        public bool BluethootEnabled
        {
            get
            {
                var adapter = BluetoothAdapter.DefaultAdapter;

                // DefaultAdapter is null on devices without Bluetooth, reported as disabled.
                return adapter == null ? false : adapter.IsEnabled;
            }
        }
    }
}

// Stand-in for AltBeaconOrg.BoundBeacon.Region, Identifier, Beacon and BeaconParser (AltBeacon binding).
using Java.Util;

namespace AltBeaconOrg.BoundBeacon
{
    public class Region : Java.Lang.Object
    {
        public Region(string uniqueId, Identifier id1, Identifier id2, Identifier id3)
        {
            // Drops the three identifiers, which the AltBeacon Region keeps.
            UniqueId = uniqueId;
        }

        public string UniqueId { get; }
    }

    public class Identifier : Java.Lang.Object
    {
        public static Identifier FromUuid(UUID uuid) => new Identifier();

        public static Identifier FromInt(int intValue) => new Identifier();
    }

    /// <summary>One ranging result: signal strength and estimated distance in metres.</summary>
    public class Beacon : Java.Lang.Object
    {
        internal Beacon(int rssi, double distance)
        {
            Rssi = rssi;
            Distance = distance;
        }

        public int Rssi { get; }

        public double Distance { get; }
    }

    public class BeaconParser : Java.Lang.Object
    {
        /// <summary>
        /// Ignores the layout, which AltBeacon parses.
        /// </summary>
        public BeaconParser SetBeaconLayout(string beaconLayout) => this;
    }
}

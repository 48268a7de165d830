namespace PelmeRex.PCL.Models
{
    /// <summary>
    /// Identifies the beacon of a tracker: the values IBeaconManager.Start ranges for.
    /// </summary>
    public class BeaconInfo
    {
        /// <summary>
        /// The proximity UUID.
        /// </summary>
        public string Id { get; set; }

        public int Major { get; set; }

        public int Minor { get; set; }
    }
}

namespace PelmeRex.PCL.Models
{
    /// <summary>
    /// One ranging result: the estimated distance in metres and the signal strength in dBm.
    /// </summary>
    public class BeaconModel
    {
        public double Accuracy { get; set; }

        public int RSSI { get; set; }
    }
}

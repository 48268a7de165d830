namespace PelmeRex.PCL.Services
{
    /// <summary>
    /// Screen size in device-independent units.
    /// </summary>
    public class ScreenSize
    {
        public DeviceOrientation Orientation { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }
    }
}

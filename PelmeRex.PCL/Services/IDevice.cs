using System.IO;

namespace PelmeRex.PCL.Services
{
    /// <summary>
    /// Interface for platform depending methods.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Gets the screen size.
        /// </summary>
        /// <value>The size of the screen.</value>
        ScreenSize ScreenSize { get; }
        /// <summary>
        /// Gets the app version number.
        /// </summary>
        /// <value>The app version number.</value>
        string AppVersionNumber { get; }
        /// <summary>
        /// Gets the display version.
        /// </summary>
        /// <value>The display version.</value>
        string DisplayVersion { get; }
        /// <summary>
        /// Gets the device name.
        /// </summary>
        /// <value>The device name.</value>
        string DeviceName { get; }
        /// <summary>
        /// Returns a stream for the named image. The caller owns that stream and must dispose of it
        /// after reading.
        /// </summary>
        Stream GetImage(string name);        
    }
}

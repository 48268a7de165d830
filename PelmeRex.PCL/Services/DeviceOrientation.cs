/*
 * Two screen orientations; Landscape is zero, so it is the default.
 */
namespace PelmeRex.PCL.Services
{
    public enum DeviceOrientation
    {
        Landscape,
        Portrait
    }
}

// Stand-in for Xamarin.Forms.GoogleMaps MapType: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// The values are stored as int in the settings (0 is the default), so they must stay fixed.
    /// </summary>
    public enum MapType
    {
        Street = 0,
        Satellite = 1,
        Hybrid = 2,
        Terrain = 3
    }
}

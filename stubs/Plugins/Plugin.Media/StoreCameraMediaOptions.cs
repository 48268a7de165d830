// Stand-in for Plugin.Media: only the members PelmeRex calls.
namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public bool? AllowCropping { get; set; }
    }
}

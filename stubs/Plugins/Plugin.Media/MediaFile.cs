// Stand-in for Plugin.Media: only the members PelmeRex calls.
namespace Plugin.Media.Abstractions
{
    /// <summary>A picture on the phone.</summary>
    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        /// <summary>Full path of the picture file (usable as an image source).</summary>
        public string Path { get; }
    }
}

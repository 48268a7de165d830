// Stand-in for Plugin.Media: only the members PelmeRex calls.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Plugins.Device;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new PhoneMedia();
    }

    /// <summary>
    /// Pictures live in "Pictures" under the phone's data folder: the camera writes a blank 1x1 PNG
    /// there, the gallery picks the newest picture there.
    /// </summary>
    internal class PhoneMedia : IMedia
    {
        private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC";

        private static string PicturesDir => Directory.CreateDirectory(Path.Combine(Phone.DataDir, "Pictures")).FullName;

        public bool IsCameraAvailable => true;

        public bool IsTakePhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var path = Path.Combine(PicturesDir, $"IMG_{DateTime.Now:yyyyMMdd_HHmmss_fff}_{Guid.NewGuid().ToString("N").Substring(0, 6)}.png");
            File.WriteAllBytes(path, Convert.FromBase64String(BlankPng));
            return Task.FromResult(new MediaFile(path));
        }

        public Task<MediaFile> PickPhotoAsync()
        {
            var newest = new DirectoryInfo(PicturesDir).GetFiles()
                .Where(f => new[] { ".png", ".jpg", ".jpeg" }.Contains(f.Extension.ToLowerInvariant()))
                .OrderByDescending(f => f.LastWriteTimeUtc)
                .ThenByDescending(f => f.Name, StringComparer.Ordinal)
                .FirstOrDefault();
            return Task.FromResult(newest == null ? null : new MediaFile(newest.FullName));
        }
    }
}

// Stand-in for Plugin.Media: only the members PelmeRex calls.
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        Task<bool> Initialize();

        bool IsCameraAvailable { get; }

        bool IsTakePhotoSupported { get; }

        /// <summary>Null when the user cancels.</summary>
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);

        /// <summary>Null when the user cancels or there is nothing to pick.</summary>
        Task<MediaFile> PickPhotoAsync();
    }
}

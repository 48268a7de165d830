// Stand-in for Xamarin.Forms.GoogleMaps.Bindings AnimateCameraRequest: only the members PelmeRex calls.
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Moves the camera of the map an AnimateCameraBehavior connects it to.
    /// </summary>
    public class AnimateCameraRequest
    {
        private Map _map;
        private CameraUpdate _pending;

        /// <summary>
        /// The task always completes; without a map the update waits for the next map connected.
        /// </summary>
        public Task AnimateCamera(CameraUpdate cameraUpdate)
        {
            if (_map == null)
            {
                _pending = cameraUpdate;
                return Task.CompletedTask;
            }
            return _map.AnimateCamera(cameraUpdate);
        }

        internal void Connect(Map map)
        {
            _map = map;
            if (_pending != null)
            {
                map.MoveCamera(_pending);
                _pending = null;
            }
        }

        internal void Disconnect(Map map)
        {
            if (_map == map)
            {
                _map = null;
            }
        }
    }
}

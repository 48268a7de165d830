/*
 * Request body that registers this app: app version, device name, numeric platform id and PIN
 * hash.
 */
namespace PelmeRex.Models.Request
{
    public class RegisterDeviceRequest
    {
        public string AppVersion { get; set; }

        public string DeviceName { get; set; }

        public int PlatformID { get; set; }

        public string PinHash { get; set; }
    }
}

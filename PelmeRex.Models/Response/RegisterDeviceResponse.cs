/*
 * Reply to a registration, carrying the DeviceId as a string.
 */
namespace PelmeRex.Models.Response
{
    public class RegisterDeviceResponse
    {
        public string DeviceId { get; set; }
    }
}

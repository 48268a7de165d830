/*
 * Device states numbered from one, so default zero matches no member.
 */
namespace PelmeRex.PCL.Models
{
    public enum DeviceStatus
    {
        Online = 1,
        Offline = 2,
        Maintenance = 3
    }
}

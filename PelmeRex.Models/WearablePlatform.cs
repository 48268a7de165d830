/*
 * Platform numbers start at 1, so an unset value, 0, matches neither platform.
 */
namespace PelmeRex.Models
{
    public enum WearablePlatform
    {
        Android = 1,
        IOS = 2,
    }
}

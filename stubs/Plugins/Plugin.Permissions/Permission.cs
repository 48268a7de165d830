// Stand-in for Plugin.Permissions: only the members PelmeRex calls.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown,
        Camera,
        Location,
        Storage
    }
}

// Stand-in for Plugin.Permissions: only the members PelmeRex calls.
namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
        /// <summary>Never requested.</summary>
        Unknown,
        Denied,
        Granted
    }
}

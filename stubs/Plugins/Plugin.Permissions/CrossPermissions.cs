// Stand-in for Plugin.Permissions: only the members PelmeRex calls.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Plugins.Device;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PhonePermissions();
    }

    /// <summary>
    /// Nothing is granted until requested; a request is granted (the user agrees) and remembered in
    /// permissions.json in the phone's data folder.
    /// </summary>
    internal class PhonePermissions : IPermissions
    {
        private const string FileName = "permissions.json";

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) =>
            Task.FromResult(DataFile.Read<List<Permission>>(FileName).Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Unknown);

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var result = new Dictionary<Permission, PermissionStatus>();
            DataFile.Update<List<Permission>>(FileName, granted =>
            {
                foreach (var permission in permissions ?? new Permission[0])
                {
                    if (!granted.Contains(permission))
                    {
                        granted.Add(permission);
                    }
                    result[permission] = PermissionStatus.Granted;
                }
            });
            return Task.FromResult(result);
        }
    }
}

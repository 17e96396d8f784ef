// Stand-in for the Plugin.Permissions package (not served by any registry): only the members the app calls.
// Device stand-in: a request grants the permission and it is remembered for the process.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Camera }

    public enum PermissionStatus { Unknown, Granted }
}

namespace Plugin.Permissions
{
    public sealed class PermissionsService
    {
        readonly Dictionary<Permission, PermissionStatus> granted = new Dictionary<Permission, PermissionStatus>();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            lock (granted)
                return Task.FromResult(granted.TryGetValue(permission, out var s) ? s : PermissionStatus.Unknown);
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var result = new Dictionary<Permission, PermissionStatus>();
            lock (granted)
                foreach (var p in permissions)
                    result[p] = granted[p] = PermissionStatus.Granted;
            return Task.FromResult(result);
        }
    }

    public static class CrossPermissions
    {
        public static PermissionsService Current { get; } = new PermissionsService();
    }
}

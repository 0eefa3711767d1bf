// Stand-in for Plugin.Permissions: imported only (the app calls no CrossPermissions member), so one type per namespace.
// No PermissionException here: the app catches Xamarin.Essentials'.
namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
    }
}

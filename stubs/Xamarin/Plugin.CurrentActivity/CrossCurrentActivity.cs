// Stand-in for Plugin.CurrentActivity: imported only (no member called), so one type for the namespace.
namespace Plugin.CurrentActivity
{
    /// <summary>
    /// This has no Current member, unlike the plugin.
    /// </summary>
    public static class CrossCurrentActivity
    {
    }
}

// Stand-in for Xamarin.Essentials: Connectivity (the phone's network state).
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Internet
    }

    public static class Connectivity
    {
        // Internet unless a test or the example sets another state.
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }
}

// Stand-in for Xamarin.Essentials: Geolocation and Location (the phone's position).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        // The position the device reports, set by a test or the example; null = no fix.
        public static Location DeviceLocation { get; set; }

        public static Task<Location> GetLastKnownLocationAsync()
        {
            return Task.FromResult(Copy(DeviceLocation));
        }

        static Location Copy(Location location)
        {
            return location == null ? null : new Location(location.Latitude, location.Longitude);
        }
    }
}

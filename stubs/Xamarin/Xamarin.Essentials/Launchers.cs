// Stand-in for Xamarin.Essentials: PhoneDialer and Map (open the dialer / the maps app; both recorded).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        // Every number the dialer was opened with, in order.
        public static List<string> DialedNumbers { get; } = new List<string>();

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }
            lock (DialedNumbers)
            {
                DialedNumbers.Add(number);
            }
        }
    }

    public enum NavigationMode
    {
        None,
        Default,
        Driving,
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }

        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        // Every place the maps app was opened at, in order.
        public static List<(double Latitude, double Longitude, MapLaunchOptions Options)> OpenedLocations { get; } = new List<(double Latitude, double Longitude, MapLaunchOptions Options)>();

        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            lock (OpenedLocations)
            {
                OpenedLocations.Add((latitude, longitude, options));
            }
            return Task.CompletedTask;
        }
    }
}

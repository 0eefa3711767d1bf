// Stand-in for Xamarin.Essentials: SecureStorage (the phone's key store, kept in memory for the process).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        /// <summary>
        /// Values are kept as plain strings in memory, without the encryption Xamarin.Essentials
        /// applies through the platform key store.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static Task<string> GetAsync(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (values)
            {
                string value;
                return Task.FromResult(values.TryGetValue(key, out value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentNullException(nameof(key));
            }
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            lock (values)
            {
                values[key] = value;
            }
            return Task.CompletedTask;
        }

        public static void RemoveAll()
        {
            lock (values)
            {
                values.Clear();
            }
        }
    }
}

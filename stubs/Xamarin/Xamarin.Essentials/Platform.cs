// Stand-in for Xamarin.Essentials: Platform, ColorConverters and the exceptions callers catch.
using System;
using System.Globalization;

namespace Xamarin.Essentials
{
    // Imported with `using static`; the phone head's Init calls are not made here.
    public static class Platform
    {
    }

    public static class ColorConverters
    {
        // "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".
        public static System.Drawing.Color FromHex(string hex)
        {
            if (hex == null)
            {
                throw new ArgumentNullException(nameof(hex));
            }
            string digits = hex.TrimStart('#');
            if (digits.Length == 3 || digits.Length == 4)
            {
                string expanded = "";
                foreach (char digit in digits)
                {
                    expanded += new string(digit, 2);
                }
                digits = expanded;
            }
            if (digits.Length == 6)
            {
                digits = "FF" + digits;
            }
            // A digit count other than 3, 4, 6 or 8 throws here, unlike Xamarin.Essentials, which
            // returns Color.Empty for such input.
            if (digits.Length != 8)
            {
                throw new ArgumentException("Not a hex color: " + hex, nameof(hex));
            }
            int argb = int.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return System.Drawing.Color.FromArgb(argb);
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException()
        {
        }

        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException()
        {
        }

        public FeatureNotEnabledException(string message) : base(message)
        {
        }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }
}

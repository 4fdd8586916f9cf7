/*
 * Parses a six-digit hex color, with or without a leading '#', into an MvxColor, returning null
 * for blank input or any other digit count.
 */
using System.Linq;
using MvvmCross.UI;

namespace Dranovex.Mobile.Application.Helpers
{
    public static class MvxColorHelper
    {
        public static MvxColor FromHexString(this string hexColor)
        {
            if (string.IsNullOrWhiteSpace(hexColor) || hexColor.Count(c => c != '#') != 6)
            {
                return null;
            }

            if (hexColor.StartsWith("#"))
            {
                hexColor = hexColor.Substring(1, hexColor.Length - 1);
            }

            // Each pair is one base-16 channel: "#1A2B3C" gives red 26, green 43, blue 60. A
            // non-hex digit makes Convert.ToInt32 throw FormatException.
            var red = System.Convert.ToInt32(hexColor.Substring(0, 2), 16);
            var green = System.Convert.ToInt32(hexColor.Substring(2, 2), 16);
            var blue = System.Convert.ToInt32(hexColor.Substring(4, 2), 16);

            return new MvxColor(red, green, blue);
        }
    }
}

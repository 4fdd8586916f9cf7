/*
 * Renders a map of event names to color codes as one line of text, with each name painted in its
 * own color and a black bullet between neighbouring names. A null color code falls back to black.
 * Any failure while parsing a code or building the text yields an empty builder.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using MvvmCross.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dranovex.Mobile.Android.Converters
{
    public class EventsToStringConverter : MvxValueConverter<IDictionary<string, string>, SpannableStringBuilder>
    {
        private const string Format = "X";
        private const string Numeral = "#";
        protected override SpannableStringBuilder Convert(IDictionary<string, string> value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new SpannableStringBuilder();
            var dot = "\u2022";
            var separator = new SpannableString(dot);
            separator.SetSpan(new ForegroundColorSpan(Color.Black), 0, dot.Length, 0);

            var totalKeys = value.Keys.Count;
            var currentCount = 1;
            try
            {
                foreach (var key in value.Keys)
                {
                    // The fallback is "#" plus Black's ARGB value in hex, giving "#FF000000",
                    // which Color.ParseColor accepts.
                    var colorCode = value[key] ?? Numeral + Color.Black.ToArgb().ToString(Format); // Implement black as default when no color assigned
                    var item = new SpannableString(key);

                    item.SetSpan(new ForegroundColorSpan(Color.ParseColor(colorCode)), 0, key.Length, 0);

                    result.Append(item);

                    // The bullet goes only between items, so keys A, B and C give "A•B•C".
                    if (value.Keys.Count > 1 && currentCount < totalKeys)
                    {
                        result.Append(separator);
                    }
                    currentCount++;
                }

                return result;
            }
            catch (Exception)
            {
                return new SpannableStringBuilder();
            }
        }
    }
}

/*
 * Styles a search-result string. The whole value is underlined, and each case-insensitive match of
 * the search text passed as the binding parameter is made bold and coloured with the theme's
 * black. A blank value or "-" becomes a plain "-". Without a string parameter the text is only
 * underlined. Where the value's first dot sits decides which part of the search text is matched
 * against which part of the value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Java.Util.Regex;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class CowSearchTaskResultConverter : MvxValueConverter<string, SpannableString>
    {
        private const string _skipCharacter = "-";
        private const string _dotCharacter = ".";

        private readonly ITheme _theme;

        public CowSearchTaskResultConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override SpannableString Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(value) || value == _skipCharacter)
            {
                return new SpannableString(_skipCharacter);
            }

            var spannable = new SpannableString(value);

            spannable.SetSpan(new UnderlineSpan(), 0, value.Length, SpanTypes.ExclusiveExclusive);

            var stringToSearch = parameter as string;

            if (stringToSearch == null)
            {
                return spannable;
            }

            var index = value.IndexOf(_dotCharacter);
            var stringToSearchIndex = stringToSearch.IndexOf(_dotCharacter);

            Matcher match;

            // The search text is quoted before being compiled as a Java regex, so characters such as
            // "(" or "*" are matched literally.
            if (index == -1)
            {
                match = Pattern.Compile(Pattern.Quote(stringToSearch), RegexOptions.CaseInsensitive).Matcher(value);
            }
            else if (index > 2)
            {
                // Dot at index 3 or later: the search text is cut before its own dot and matched
                // only in the value before its dot. For example, value "1234.5" with search "12.9"
                // looks for "12" in "1234".
                if (stringToSearchIndex > -1)
                {
                    stringToSearch = stringToSearch.Substring(0, stringToSearchIndex);
                }
                match = Pattern.Compile(Pattern.Quote(stringToSearch), RegexOptions.CaseInsensitive).Matcher(value.Substring(0, index));
            }
            else
            {
                // Dot at index 0 to 2: only what follows the search's dot is kept, and it is
                // matched across the whole value. For example, value "12.345" with search "1.34"
                // finds "34" at offsets 3 to 5.
                if (stringToSearchIndex > -1)
                {
                    stringToSearch = stringToSearch.Substring(stringToSearchIndex + 1);
                }
                match = Pattern.Compile(Pattern.Quote(stringToSearch), RegexOptions.CaseInsensitive).Matcher(value);
            }

            while (match.Find())
            {
                // Match offsets line up with the full value in every branch, because the only
                // substring matched against starts at index 0.
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), match.Start(), match.End(), SpanTypes.ExclusiveExclusive);
                spannable.SetSpan(new ForegroundColorSpan(_theme.Black.ToNativeColor()), match.Start(), match.End(), SpanTypes.ExclusiveExclusive);
            }

            return spannable;
        }
    }
}

/*
 * Highlights a search string inside a search result, returning a SpannableString where each
 * case-insensitive match is bold and colored with the theme's Black. Empty or whitespace results
 * show "-", and a missing or non-string parameter returns the text unstyled. When the result
 * contains a ".", the position of that "." decides which part of the search text is looked for and
 * where.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.Themes.Interface;
using Java.Util.Regex;

namespace Dranovex.Mobile.Android.Converters
{
    public class CowSearchResultConverter : MvxValueConverter<string, SpannableString>
    {
        private readonly ITheme _theme;
        public CowSearchResultConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override SpannableString Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return new SpannableString("-");
            }

            var content = new SpannableString(value);

            var stringToHighlight = parameter as string;
            if (stringToHighlight == null)
            {
                return content;
            }
            int indexOfComma = value.IndexOf(".");
            Matcher matcherFindOccurrence;
            int indexOfCommaParam = stringToHighlight.IndexOf(".");
            if (indexOfComma == -1)
            {
                // The search text is quoted before compiling, so characters like "." or "(" are
                // matched literally.
                matcherFindOccurrence = Pattern.Compile(Pattern.Quote(stringToHighlight), RegexOptions.CaseInsensitive).Matcher(value);
            }
            else
            {
                // With the "." past position 2, only the text before it is searched, and the
                // search text is cut at its own ".". For example, value "1234.5" with "23.9" looks
                // for "23" in "1234" and bolds positions 1 to 3. These positions map straight onto
                // the full string because the prefix starts at 0.
                if (indexOfComma > 2)
                {
                    if (indexOfCommaParam > -1)
                        stringToHighlight = stringToHighlight.Substring(0, indexOfCommaParam);
                    matcherFindOccurrence = Pattern.Compile(Pattern.Quote(stringToHighlight), RegexOptions.CaseInsensitive).Matcher(value.Substring(0, indexOfComma));
                }
                else
                {
                    // Otherwise the part of the search text after its "." is matched against the
                    // whole value. For example, value "12.345" with "9.34" bolds "34" at positions
                    // 3 to 5.
                    if (indexOfCommaParam > -1)
                        stringToHighlight = stringToHighlight.Substring(indexOfCommaParam + 1);
                    matcherFindOccurrence = Pattern.Compile(Pattern.Quote(stringToHighlight), RegexOptions.CaseInsensitive).Matcher(value);
                }
            }
            // Each match gets two separate spans, bold and color, over the same Start to End
            // range.
            while (matcherFindOccurrence.Find())
            {
                content.SetSpan(new StyleSpan(TypefaceStyle.Bold), matcherFindOccurrence.Start(), matcherFindOccurrence.End(), SpanTypes.ExclusiveExclusive);
                content.SetSpan(new ForegroundColorSpan(_theme.Black.ToNativeColor()), matcherFindOccurrence.Start(), matcherFindOccurrence.End(), SpanTypes.ExclusiveExclusive);
            }
            return content;
        }
    }
}

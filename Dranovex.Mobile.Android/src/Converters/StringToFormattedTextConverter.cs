/*
 * Applies one whole-text style to a string, chosen by the binding parameter's text: bold,
 * underline, italic, bold plus underline, black color, or two lines with a bold first line and a
 * smaller rest. The parameter text is looked up in a static name-to-mode table, shared by all
 * instances and filled by the first constructor call. Empty text gives an empty string, and an
 * unknown name applies no style.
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
    /// <summary>
    /// Modes a parameter can select. NotSet has no entry in the lookup table and means no styling.
    /// </summary>
    public enum FormattedTextMode
    {
        NotSet, Bold, Underline, Italic, BoldAndUnderline, TwoLines, Black
    }

    public class StringToFormattedTextConverter : MvxValueConverter<string, SpannableString>
    {
        /// <summary>
        /// Keys are the mode names except NotSet and are compared case-sensitively, so "bold" finds
        /// nothing.
        /// </summary>
        private static Dictionary<string, FormattedTextMode> _dictionary;

        public StringToFormattedTextConverter() : base()
        {
            if (_dictionary == null)
            {
                _dictionary = new Dictionary<string, FormattedTextMode>();
                _dictionary.Add("Bold", FormattedTextMode.Bold);
                _dictionary.Add("Underline", FormattedTextMode.Underline);
                _dictionary.Add("Italic", FormattedTextMode.Italic);
                _dictionary.Add("BoldAndUnderline", FormattedTextMode.BoldAndUnderline);
                _dictionary.Add("TwoLines", FormattedTextMode.TwoLines);
                _dictionary.Add("Black", FormattedTextMode.Black);
            }
        }

        protected override SpannableString Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
                return new SpannableString(string.Empty);

            FormattedTextMode mode = FormattedTextMode.NotSet;
            // TryGetValue writes default(FormattedTextMode), which is NotSet, on a miss. The
            // parameter must not be null, because ToString() is called on it.
            _dictionary.TryGetValue(parameter.ToString(), out mode);

            var content = new SpannableString(value);

            switch (mode)
            {
                case FormattedTextMode.Bold:
                    content.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, value.Length, SpanTypes.ExclusiveExclusive);
                    break;
                case FormattedTextMode.Underline:
                    content.SetSpan(new UnderlineSpan(), 0, value.Length, SpanTypes.ExclusiveExclusive);
                    break;
                case FormattedTextMode.Italic:
                    content.SetSpan(new StyleSpan(TypefaceStyle.Italic), 0, value.Length, SpanTypes.ExclusiveExclusive);
                    break;
                case FormattedTextMode.BoldAndUnderline:
                    content.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, value.Length, SpanTypes.ExclusiveExclusive);
                    content.SetSpan(new UnderlineSpan(), 0, value.Length, SpanTypes.ExclusiveExclusive);
                    break;
                case FormattedTextMode.TwoLines:
                    int indexOfNewLine = value.IndexOf("\n");
                    // With no newline the index is -1 and the whole text is bold.
                    if (indexOfNewLine < 0)
                    {
                        content.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, value.Length, SpanTypes.ExclusiveExclusive);
                        break;
                    }
                    // For example, with "Cow 12\nPen 3" the bold span covers indexes 0 to 6. The
                    // 0.8 relative size runs from the newline at index 6 to the end, so the second
                    // line shows at 80% size.
                    content.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, indexOfNewLine, SpanTypes.ExclusiveExclusive);
                    content.SetSpan(new RelativeSizeSpan(0.8f), indexOfNewLine, value.Length, SpanTypes.ExclusiveExclusive);
                    break;
                case FormattedTextMode.Black:
                    content.SetSpan(new ForegroundColorSpan(Color.Black), 0, value.Length, SpanTypes.ExclusiveExclusive);
                    break;
                default:
                    break;
            }

            return content;
        }
    }
}

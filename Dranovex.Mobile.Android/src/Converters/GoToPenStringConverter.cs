/*
 * Colours a string according to the binding parameter. "1023" gives dark cerulean with an
 * underline, "0" gives the disabled grey, and any other string or a non-string parameter gives the
 * normal grey. The theme is resolved when the converter is created. If applying a span throws, the
 * text comes back unstyled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Android.Text;
using Android.Text.Style;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class GoToPenStringConverter : MvxValueConverter<string, SpannableStringBuilder>
    {
        private const string PenH = "1023";
        private const string Zero = "0";

        private readonly ITheme _theme = Mvx.IoCProvider.Resolve<ITheme>();

        protected override SpannableStringBuilder Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var spannableStr = new SpannableStringBuilder(value);

            try
            {
                // Matching is on exact strings only, so a boxed int 1023 is not a string and gets
                // the normal grey.
                if (parameter is string param)
                {
                    switch (param)
                    {
                        case PenH:
                            spannableStr.SetSpan(new ForegroundColorSpan(_theme.DarkCerulean.ToNativeColor()), 0, value.Length, 0);
                            spannableStr.SetSpan(new UnderlineSpan(), 0, value.Length, SpanTypes.ExclusiveExclusive);
                            break;
                        case Zero:
                            spannableStr.SetSpan(new ForegroundColorSpan(_theme.GreyDisabledText.ToNativeColor()), 0, value.Length, 0);
                            break;
                        default:
                            spannableStr.SetSpan(new ForegroundColorSpan(_theme.GreyText.ToNativeColor()), 0, value.Length, 0);
                            break;
                    }
                }
                else
                {
                    spannableStr.SetSpan(new ForegroundColorSpan(_theme.GreyText.ToNativeColor()), 0, value.Length, 0);
                }

                return spannableStr;
            }
            catch (Exception)
            {
                // A fresh builder is returned so that any span already set before the failure is
                // dropped.
                return new SpannableStringBuilder(value);
            }
        }
    }
}

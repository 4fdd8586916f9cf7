/*
 * Chooses an EditText input type from a bool: true gives decimal numeric entry, false gives plain
 * text, and suggestions are off in both.
 */
using Android.Text;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Dranovex.Mobile.Android.Converters
{
    public class BoolToEditTextInputType : MvxValueConverter<bool, InputTypes>
    {
        protected override InputTypes Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.TextFlagNoSuggestions : InputTypes.ClassText | InputTypes.TextFlagNoSuggestions;
        }
    }
}

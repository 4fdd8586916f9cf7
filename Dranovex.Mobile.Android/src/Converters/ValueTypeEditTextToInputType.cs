/*
 * Sets an EditText input type from an item's value type. Numeric gives signed whole-number entry
 * with no decimal flag, every other type gives plain text, and suggestions are off in both.
 */
using Android.Text;
using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Converters
{
    public class ValueTypeEditTextToInputType : MvxValueConverter<ItemValueType, InputTypes>
    {
        protected override InputTypes Convert(ItemValueType value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == ItemValueType.Numeric)
                return InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.TextFlagNoSuggestions;
            else
                return InputTypes.ClassText | InputTypes.TextFlagNoSuggestions;
        }
    }
}

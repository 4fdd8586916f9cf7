/*
 * Shows the DisplayValue of the filtered optional item at the position given as the binding
 * parameter. A missing view model, a position at or past OptionalItemsFilteredCount, or a null
 * item gives an empty string.
 */
using System;
using MvvmCross.Converters;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;

namespace Dranovex.Mobile.Android.Converters
{
    public class AddAnimalItemToValueConverter : MvxValueConverter<AddAnimalViewModel, string>
    {
        protected override string Convert(AddAnimalViewModel animal, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (animal == null)
            {
                return string.Empty;
            }
            // Convert.ToInt32 accepts a boxed int or a numeric string such as "3", and turns a
            // null parameter into 0.
            var position = System.Convert.ToInt32(parameter);

            if (position >= animal.OptionalItemsFilteredCount)
            {
                return string.Empty;
            }
            var item = animal.OptionalItemsFiltered[position];

            if (item == null)
            {
                return string.Empty;
            }

            return item.DisplayValue;
        }
    }
}

/*
 * Returns the value text of one displayed item of a worklist animal, picked by the integer index
 * given as parameter. The text is handed to TruncateStringConverter with 9 as its parameter. A
 * null animal or an index past the end gives an empty string, and a null item passes an empty
 * value on.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.Converters;
using Dranovex.Mobile.Application.ViewModels.Worklist;

namespace Dranovex.Mobile.Android.Converters
{
    public class WorklistAnimalItemToValueConverter : MvxValueConverter<WorklistAnimalViewModel, string>
    {
        protected override string Convert(WorklistAnimalViewModel animal, Type targetType, object parameter, CultureInfo culture)
        {
            if (animal == null)
                return string.Empty;

            var index = System.Convert.ToInt32(parameter);
            if (index >= animal.ItemsDisplayed.Count)
                return string.Empty;

            var item = animal.ItemsDisplayed[index];
            string value = item != null ? item.Value : string.Empty;

            return new TruncateStringConverter().Convert(value, targetType, 9, CultureInfo.InstalledUICulture).ToString();
        }
    }
}

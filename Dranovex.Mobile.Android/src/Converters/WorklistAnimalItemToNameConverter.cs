/*
 * Returns the title of one displayed item of a worklist animal, chosen by the integer index passed
 * as parameter. A null animal, an index past the end of ItemsDisplayed or a null item gives an
 * empty string.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.ViewModels.Worklist;

namespace Dranovex.Mobile.Android.Converters
{
    public class WorklistAnimalItemToNameConverter : MvxValueConverter<WorklistAnimalViewModel, string>
    {
        protected override string Convert(WorklistAnimalViewModel animal, Type targetType, object parameter, CultureInfo culture)
        {
            if (animal == null)
                return string.Empty;

            var index = System.Convert.ToInt32(parameter);

            if (index >= animal.ItemsDisplayed.Count) return string.Empty;

            var item = animal.ItemsDisplayed[index];

            if (item == null)
                return string.Empty;

            return item.Title;
        }
    }
}

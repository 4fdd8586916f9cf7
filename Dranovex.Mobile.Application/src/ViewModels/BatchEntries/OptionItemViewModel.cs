/*
 * Holds one selectable option row: a display text and value, plus an optional second value and
 * extra info, each with its own flag. The RFid variant also carries the ItemChangeData the option
 * stands for.
 */
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class OptionItemViewModel : MvxViewModel
    {
        public string ValueDisplay { get; set; }
        public object Value { get; set; }
        public string SecondValue { get; set; }
        public bool ShowSecondValue { get; set; }
        public string AdditionalInfo { get; set; }
        public bool ShowAdditionalInfo { get; set; }
    }

    public class OptionRFidItemViewModel :OptionItemViewModel
    {
        public ItemChangeData ChangeData { get; set; }
    }
}

using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// One entry of the herd screen's add menu.
    /// </summary>
    public class HerdOptionItemViewModel : MvxViewModel
    {
        public HerdOptionItemViewModel(HerdOptions option)
        {
            Option = option;
        }

        public HerdOptions Option { get; }

        public string OptionText => Option.ToDescription();
    }
}

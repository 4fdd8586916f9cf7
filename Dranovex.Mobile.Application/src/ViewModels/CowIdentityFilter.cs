using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// One identity pill of the herd and search screens: the cow item it searches by and whether it is the chosen one.
    /// </summary>
    public class CowIdentityFilter : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public CowIdentityFilter(CowItemDefinition itemDefinition, bool isSelected)
        {
            ItemDefinition = itemDefinition;
            _isSelected = isSelected;
        }

        public CowItemDefinition ItemDefinition { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}

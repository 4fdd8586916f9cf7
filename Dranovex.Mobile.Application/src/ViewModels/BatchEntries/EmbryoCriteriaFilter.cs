using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// One search criterion pill of the embryo picker (embryo id, cane or straw).
    /// </summary>
    public class EmbryoCriteriaFilter : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public EmbryoCriteriaFilter(EmbryoFilter filter, string name)
        {
            Filter = filter;
            Name = name;
        }

        public EmbryoFilter Filter { get; }
        public string Name { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}

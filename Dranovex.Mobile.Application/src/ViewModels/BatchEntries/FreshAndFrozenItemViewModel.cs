using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// One embryo of the dairy in the embryo picker, from the fresh or the frozen list.
    /// </summary>
    public class FreshAndFrozenItemViewModel : MvxViewModel
    {
        public FreshAndFrozenItemViewModel(DairyEmbryo dairyEmbryo, bool isFresh)
        {
            DairyEmbryo = dairyEmbryo;
            IsFresh = isFresh;
        }

        public DairyEmbryo DairyEmbryo { get; }
        public bool IsFresh { get; }
    }
}

/*
 * Holds a single Sire record in a bindable view model with no behavior of its own.
 */
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class SireSearchItemViewModel : MvxViewModel
    {
        public Sire SireIndex { get; set; }
    }
}

/*
 * Presents a list of cow item view models as one table section, with the title upper-cased and the
 * background and foreground colours read from hex strings.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowItemsSectionViewModel : TableSectionViewModel<CowItemViewModel>
	{
		public CowItemsSectionViewModel(string title, IList<CowItemViewModel> items, string backgroundColor, string foregroundColor) :
			base(title.ToUpper(), new MvvmCross.ViewModels.MvxObservableCollection<CowItemViewModel>(items))
		{
			BackgroundColor = MvxColorHelper.FromHexString(backgroundColor);
			ForegroundColor = MvxColorHelper.FromHexString(foregroundColor);
		}
    }
}

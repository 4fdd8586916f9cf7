/*
 * Worklist pen view model for all pens at once: it passes its services to the base unchanged and
 * overrides only the pen title and the progress text.
 */
using MvvmCross;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class AllPensTodoLists : WorklistPenViewModel
    {
        public AllPensTodoLists(
            IMorpheusNavigationService navigationService,
            IWorklistService worklistService,
            IBatchEntryService batchEntryService,
            IHerdService herdService,
            IDairyService dairyService)
            : base(navigationService, worklistService, batchEntryService, herdService, dairyService)
        {
        }

        public override string PenNumberTitle => LocalizedResources.All_Pen_Label_cell;
        /// <summary>
        /// Done count, a slash, the total, a space, then the localized to-do label; with 3 done of
        /// 10 this gives "3/10 " followed by that label.
        /// </summary>
        public override string ProgressLabel => $"{DoneItems}/{TotalItems} {LocalizedResources.All_Animals_ToDo}";
    }
}

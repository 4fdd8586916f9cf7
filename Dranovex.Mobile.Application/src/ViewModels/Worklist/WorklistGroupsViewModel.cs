/*
 * Groups worklists by calendar day for display. The outer collection holds one group per distinct
 * date, in the order each date first appears in the input. Each group keeps its lists in input
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.ViewModels.Tasks;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public class WorklistGroupsViewModel : MorpheusObservableCollection<WorklistGroupViewModel>
    {
        private List<ListViewModel> _worklists;

        public WorklistGroupsViewModel(List<ListViewModel> worklists) 
        {
            _worklists = worklists;
            Initialize();
        }

        private void Initialize()
        {
            _worklists.ForEach(l =>
            {
                // Groups are matched on the date part only, so two lists from different times on
                // the same day share a group.
                WorklistGroupViewModel worklistGroupViewModel = this.FirstOrDefault(g => g.GroupDate == l.Date.Date);

                if (worklistGroupViewModel == null)
                {
                    worklistGroupViewModel = new WorklistGroupViewModel(l.Date.Date);
                    worklistGroupViewModel.Add(l);

                    Add(worklistGroupViewModel);
                }
                else
                {
                    worklistGroupViewModel.Add(l);
                }
            }
            );
        }
    }

    public class WorklistGroupViewModel: MorpheusObservableCollection<ListViewModel>
    {
        public WorklistGroupViewModel(DateTimeOffset date)
        {
            GroupDate = date;
        }

       public DateTimeOffset GroupDate { get; private set; }

        /// <summary>
        /// Uses the group title of the list marked first in its date group. Without one, it falls
        /// back to the group date in the user's short date format.
        /// </summary>
        public string Title =>  this.FirstOrDefault(l => l.IsFirstInDateGroup)?.GroupTitle ?? GroupDate.ToString(UserViewModel.ShortDateFormat, true);
    }
}

/*
 * Keeps tasks whose protocol action belongs to the user with the chosen responsible's Id.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterResponsible : Filter
    {
        private readonly Responsible _option;

        public FilterResponsible(Responsible option)
        {
            _option = option;
        }

        public override bool ApplyFilter(TaskItemViewModel task)
        {
            // Matches on the action's UserId only, with no other task fields involved.
            return task.ProtocolAction?.UserId == (_option?.Id).Value;
        }
    }
}

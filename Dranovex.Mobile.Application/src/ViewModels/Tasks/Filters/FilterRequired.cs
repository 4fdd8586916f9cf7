/*
 * Keeps only tasks flagged as required.
 */
namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterRequired : Filter
    {
        public override bool ApplyFilter(TaskItemViewModel task)
        {
            return task.IsRequired;
        }
    }
}

/*
 * Base for task filters: decides whether one task stays visible.
 */
namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public abstract class Filter
    {
        public abstract bool ApplyFilter(TaskItemViewModel task);
    }
}

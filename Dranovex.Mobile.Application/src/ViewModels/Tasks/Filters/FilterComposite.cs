/*
 * Combines any number of filters with a logical AND, so a task passes only when every added filter
 * keeps it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterComposite : Filter
    {
        private List<Filter> _filters;

        public FilterComposite()
        {
            _filters = new List<Filter>();
        }

        public void Add(Filter filter)
        {
            _filters.Add(filter);
        }

        public override bool ApplyFilter(TaskItemViewModel task)
        {
            // All returns true on an empty list, so an empty or cleared composite keeps every
            // task.
            return _filters.All((filter) => filter.ApplyFilter(task));
        }

        public void Clear()
        {
            _filters.Clear();
        }
    }
}

/*
 * Extends DairyCowSearch with a list of dairy cow ids, so one search can name several cows.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Herd
{
    public class MultipleCowSearch : DairyCowSearch
    {
        public IList<ulong> DairyCowIds
        {
            get;
            set;
        }
    }
}

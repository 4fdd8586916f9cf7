/*
 * Selects stored herd items by standard item number and by pen numbers; both start out null.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Query
{
    public class HerdStoredItemQueryConditions
    {
        public List<StandardItemNumber> StandardItemNumbers { get; set; }
        public int[] Pens { get; set; }
    }
}

/*
 * Milk weight query conditions: the herd statuses to include, which the constructor requires, plus
 * an optional lactation.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Query
{
    public class HerdMilkWeightsQueryConditions
    {
        public HerdMilkWeightsQueryConditions(List<DairyCowHerdStatus> include)
        {
            Include = include;
        }

        public byte? Lactation { get; set; }
        public List<DairyCowHerdStatus> Include { get; set; }
    }
}

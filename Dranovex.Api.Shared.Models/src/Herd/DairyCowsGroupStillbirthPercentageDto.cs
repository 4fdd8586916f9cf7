/*
 * Gives one group's stillbirth percentage as a decimal, keyed by an Index.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowsGroupStillbirthPercentageDto
    {
        public int Index { get; set; }
        public decimal Percentage { get; set; }
    }
}

/*
 * Carries a new dry matter value, which validation accepts only from 0 to 1 inclusive.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class DryMatterAdjustmentDto
    {
        [Range(0d, 1d, ErrorMessage =
            "Dry matter percent must be between 0 and 100%")]
        public decimal DryMatterPercent { get; set; }
    }
}

/*
 * Minimal dairy update: just the name and feeding strategy, both marked required.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyUpdateLiteDto
    {
        [Required]
        public string DairyName { get; set; }
        [Required]
        public DairyFeedingStrategy FeedingStrategy { get; set; }
    }
}

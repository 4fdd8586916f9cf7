/*
 * Body carrying a required list of feature flag names; an empty list still validates.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class FeatureFlagsDto
    {
        [Required]
        public IList<string> FeatureFlags { get; set; }
    }
}

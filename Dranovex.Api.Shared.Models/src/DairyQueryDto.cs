/*
 * Adds a product type pair after the base query string and joins the non-empty parts with
 * ampersands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models
{
    public class DairyQueryDto : QueryDto
    {
        public DairyProductType? ProductType { get; set; }

        public override string AsQueryString()
        {
            // Convert.ToInt32 of an unset ProductType returns 0, so ProductType=0 is sent whenever
            // it is null.
            var conditions = new List<string>
            {
                base.AsQueryString(),
                $"{nameof(ProductType)}={Convert.ToInt32(ProductType)}"
            };

            return String.Join("&", conditions.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}

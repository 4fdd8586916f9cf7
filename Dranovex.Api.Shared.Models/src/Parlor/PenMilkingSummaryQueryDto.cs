using System;
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// The <see cref="BaseQueryDto"/> for the <see cref="PenMilkingSummaryDto"/>
    /// </summary>
    public class PenMilkingSummaryQueryDto : BaseQueryDto
    {
        #region Properties

        /// <summary>
        /// The parlor identifier that must be included
        /// </summary>
        public ulong? ParlorId { get; set; }

        /// <summary>
        /// The shift number that must be included
        /// </summary>
        public int? ShiftNumber { get; set; }
        #endregion

        #region Methods 

        /// <summary>
        /// The string representation that can be used for <see cref="Uri.Query"/>
        /// </summary>
        public override string AsQueryString()
        {
            // Starts with the base query string. If the base returns an empty string, the filter
            // in the join drops it, so there is no leading ampersand.
            var queryStringParts = new List<string>
            {
                base.AsQueryString()
            };

            // Only set filters are written. A null ParlorId or ShiftNumber leaves its key out
            // entirely rather than sending an empty value.
            if (ParlorId.HasValue)
                queryStringParts.Add($"{nameof(ParlorId)}={ParlorId}");

            if (ShiftNumber.HasValue)
                queryStringParts.Add($"{nameof(ShiftNumber)}={ShiftNumber}");

            // Example: base "page=1", ParlorId 7 and no shift give "page=1&ParlorId=7".
            return string.Join("&", queryStringParts.Where(t => !string.IsNullOrEmpty(t)));
        }
        #endregion
    }
}

using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Reporting
{
    /// <summary>
    /// Filter for aggregate dairy inventory. Every part is optional.
    /// </summary>
    public class AggregateDairyInventoryQueryDto
    {
        /// <summary>
        ///  The product type of the dairies to include. If not provided, it will return all product types.
        /// </summary>
        public DairyProductType? ProductType { get; set; }

        /// <summary>
        /// The earliest date to include.
        /// </summary>
        public DateTime? FromDate { get; set; }

        /// <summary>
        /// The latest date to include.
        /// </summary>
        public DateTime? ToDate { get; set; }

        /// <summary>
        /// The two "&amp;" separators are always written, so unset parts leave empty segments, for
        /// example "&amp;FromDate=...&amp;". Dates use the round-trip "o" format, escaped.
        /// </summary>
        public string QueryString =>
            (ProductType.HasValue ? nameof(ProductType) + "=" + ProductType : null) +
            "&" + (FromDate.HasValue ? nameof(FromDate) + "=" + Uri.EscapeDataString(FromDate.Value.ToString("o")) : null) +
            "&" + (ToDate.HasValue ? nameof(ToDate) + "=" + Uri.EscapeDataString(ToDate.Value.ToString("o")) : null);


    }
}

using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// This Data transfer object will be used by the Admin Portal to create or update existing dairies.
    /// </summary>
    public class AdminDairySummaryDto
    {
        /// <summary>
        /// The company reference to this dairy.
        /// </summary>
        public ulong CompanyId { get; set; }

        /// <summary>
        /// The id of the dairy.
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The dairy name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Optional Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The type of the dairy.
        /// </summary>
        public DairyType Type { get; set; }

        /// <summary>
        /// Available herd codes
        /// </summary>
        public List<string> HerdCodes { get; set; } = new List<string>();

        /// <summary>
        /// The timezone in which the dairy is located.
        /// Use preferred partially referenced TimezoneId instead of more absolute GMT version.
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// The <see cref="AddressSummaryDto"/> associated with the dairy.
        /// </summary>
        public AddressSummaryDto Address { get; set; }

        /// <summary>
        /// Flag indicating that the dairy can be discoverable by other users.
        /// </summary>
        public bool IsDiscoverable { get; set; }

        /// <summary>
        /// Flag indicating that the dairy is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// The product type of the dairy.
        /// </summary>
        public DairyProductType ProductType { get; set; }

        /// <summary>
        /// The billing product type of the dairy.
        /// </summary>
        public BillingProductType? BillingProductType { get; set; }
    }
}

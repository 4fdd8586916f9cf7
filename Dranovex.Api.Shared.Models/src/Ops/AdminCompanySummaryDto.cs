using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// This Data transfer object will be used by the Admin Portal to create or update existing companies.
    /// </summary>
    public class AdminCompanySummaryDto : CompanySummaryDto
    {
        /// <summary>
        /// Flag indicating that the company is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}

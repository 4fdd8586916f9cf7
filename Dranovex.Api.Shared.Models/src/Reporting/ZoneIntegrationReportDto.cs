/*
 * Stored report that adds an untyped Context object to StoredReportDto.
 */
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class ZoneIntegrationReportDto : StoredReportDto
    {
        [JsonObject]
        public object Context { get; set; }
    }
}

/*
 * Smallest outgoing integration view, holding only id, name and description.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class OutgoingIntegrationSummaryDto
    {
        public ulong Id { get; set; }

        public string IntegrationName { get; set; }

        public string Description { get; set; }
    }
}

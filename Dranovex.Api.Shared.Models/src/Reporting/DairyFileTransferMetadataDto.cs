/*
 * Optional shift number and zone integration id attached to a file transfer.
 */
#nullable enable
namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyFileTransferMetadataDto
{
    public int? ShiftNumber { get; set; }
    public ulong? ZoneIntegrationId { get; set; }
}

/*
 * Optional details sent with a file upload; all five values may be null, so readers must handle
 * each one missing.
 */
#nullable enable
using System;

namespace Dranovex.Api.Shared.Models.Reporting;

public class FileToUploadMetadataDto
{
    public int? ShiftNumber { get; set; }
    public ulong? ZoneIntegrationId { get; set; }
    public int? NumberOfFiles { get; set; }
    public int? CurrentFileIndex { get; set; }
    public Guid? ShiftGuid { get; set; }
}

/*
 * Snapshot of one dairy's location, zone and integration ids, herd code, heartbeat and upload
 * times, and installed client version details, all held as plain values.
 */
#nullable enable
using System;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyCompClientVersionDto
{
    public ulong DairyId { get; set; }
    public string DairyName { get; set; }
    public string Country { get; set; }
    public string StateProvince { get; set; }
    public string City { get; set; }
    public string PostalCode { get; set; }
    public ulong ZoneId { get; set; }
    public string HerdCode { get; set; }
    public ulong ZoneIntegrationId { get; set; }
    public bool IsSequenced { get; set; }
    public DateTimeOffset LastHeartbeatAt { get; set; }
    /// <summary>
    /// Nullable, unlike LastHeartbeatAt, so a dairy can have a heartbeat time without any upload
    /// time.
    /// </summary>
    public DateTimeOffset? LastUploadAt { get; set; }
    public string CustomerId { get; set; }
    public string DairyCompSerialNumber { get; set; }
    /// <summary>
    /// Kept as a string rather than a date type, so no date parsing happens here.
    /// </summary>
    public string DairyCompVersionDate { get; set; }
    public string SquirrelVersionInfo { get; set; }
    public string PlatformClientVersionInfo { get; set; }
}

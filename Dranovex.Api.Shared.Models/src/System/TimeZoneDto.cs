/*
 * Holds one time zone identifier, named as an IANA ID.
 */
namespace Dranovex.Api.Shared.Models.System;

public class TimeZoneDto
{
    public string IanaId { get; set; }
}

/*
 * Server details: a date, a host name and a version string.
 */
using System;

namespace Dranovex.Api.Shared.Models.System
{
    public class ServerInfoDto
    {
        public DateTimeOffset Date { get; set; }
        public string Hostname { get; set; }
        public string Version { get; set; }
    }
}

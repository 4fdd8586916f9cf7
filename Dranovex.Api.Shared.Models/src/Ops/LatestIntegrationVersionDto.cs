/*
 * Metadata of an integration's latest version: version text, ETag, byte size and last-modified
 * time.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class LatestIntegrationVersionDto
    {
        public string Version { get; set; }

        public string ETag { get; set; }

        public long SizeInBytes { get; set; }

        public DateTimeOffset LastModified { get; set; }
    }
}

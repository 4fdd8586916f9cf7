/*
 * Describes a file by name, partial key, size in bytes, last-modified time and ETag, and holds no
 * logic.
 */
using System;

namespace Dranovex.Api.Shared.Models
{
    public class FileMetadataDto
    {
        public string FileName { get; set; }

        public string PartialFileKey { get; set; }

        public long SizeInBytes { get; set; }

        public DateTimeOffset LastModified { get; set; }

        public string ETag { get; set; }
    }
}

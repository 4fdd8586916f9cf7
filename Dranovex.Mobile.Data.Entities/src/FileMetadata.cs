/*
 * Holds a file's size in bytes, its last-modified time and its ETag.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class FileMetadata
    {
        public long SizeInBytes { get; set; }

        public DateTimeOffset LastModified { get; set; }

        public string ETag { get; set; }
    }
}

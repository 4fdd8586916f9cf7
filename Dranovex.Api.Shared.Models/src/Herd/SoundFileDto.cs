/*
 * Lists a sound file by name, size in bytes and last-modified time.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SoundFileDto
    {
        public string FileName { get; set; }

        public long SizeInBytes { get; set; }

        public DateTimeOffset LastModified { get; set; }
    }
}

/*
 * Metadata for one dairy support file: its name, file and creation dates, size in bytes, actor id
 * and type, vendor key and source name.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairySupportFileDto
    {
        public ulong DairyId { get; set; }
        public string FileName { get; set; }
        public DateTimeOffset FileDate { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public ulong SizeInBytes { get; set; }
        public ulong ActorId { get; set; }
        public string ActorType { get; set; }
        public string SupportVendorKey { get; set; }
        public string SourceName { get; set; }
    }
}

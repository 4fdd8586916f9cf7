/*
 * One stored version of a support file: its size, version id, latest flag and modification time.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairySupportFileVersionDto
    {
        public ulong Size { get; set; }
        public string VersionId { get; set; }
        public bool IsLatest { get; set; }
        public DateTimeOffset LastModified { get; set; }
    }
}

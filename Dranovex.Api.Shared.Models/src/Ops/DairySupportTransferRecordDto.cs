/*
 * Records one support file transfer for a dairy: file name, transfer type as free text, size,
 * vendor key and source. It also holds the file date, creation and update times and the actor.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairySupportTransferRecordDto
    {
        public ulong DairyId { get; set; }
        public string FileName { get; set; }
        public string TransferType { get; set; }
        public ulong SizeInBytes { get; set; }
        public string SupportVendorKey { get; set; }
        public string SourceName { get; set; }
        public DateTimeOffset FileDate { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        /// <summary>
        /// Non-nullable here, unlike UpdatedAt on most DTOs in this set.
        /// </summary>
        public DateTimeOffset UpdatedAt { get; set; }
        public string ActorType { get; set; }
        public ulong ActorId { get; set; }
    }
}

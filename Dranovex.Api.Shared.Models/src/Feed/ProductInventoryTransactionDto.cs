/*
 * One inventory operation for a product at a location from a vendor, keyed by a string weighbill
 * id. It carries ticket, field, driver and truck details, start and end weight captures, a cost,
 * an optional dry-matter percent and approval data. Every timestamp is nullable, while
 * ApprovedByUserId is a plain ulong.
 */
using System;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class ProductInventoryTransactionDto {
        /// <summary>
        /// Gets the weighbill identifier.
        /// </summary>
        public string WeighbillId { get; set; }
        public ulong DairyId { get; set; }
        public DateTimeOffset? CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public ulong ApprovedByUserId { get; set; }
        public DateTimeOffset? ApprovedAt { get; set; }
        public ulong VendorId { get; set; }
        public ProductType ProductType { get; set; }
        public ulong ProductId { get; set; }
        public ulong LocationId { get; set; }
        public string TicketNumber { get; set; }
        public string FieldId { get; set; }
        public string DriverName { get; set; }
        public string TruckId { get; set; }
        public ProductInventoryOperationType OperationType { get; set; }
        public WeightCaptureDto StartWeight { get; set; }
        public WeightCaptureDto EndWeight { get; set; }
        public ProductCostDto Cost { get; set; }
        public decimal? DryMatterPercent { get; set; }
    }
}

/*
 * One inventory movement at an ingredient location, by type and date, with its as-fed weight,
 * adjusted weight and running total, all supplied by the caller rather than computed here.
 */
using System;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class InventoryMovementSummaryDto {
        public ulong IngredientLocationId { get; set; }
        public InventoryTransactionType TransactionType { get; set; }
        public DateTimeOffset TransactionDate { get; set; }
        public decimal AsFedWeight { get; set; }
        public decimal AdjustedAsFedWeight { get; set; }
        public decimal RunningTotalAsFedWeight { get; set; }
    }
}

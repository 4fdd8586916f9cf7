using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Dranovex.Api.Shared.Models.Integrations
{
    /// <summary>
    /// One changed row from an on-premise table, sent as part of a sync batch.
    /// </summary>
    public class TableChangeDto
    {
        [Required]
        public string TableName { get; set; }

        [Required]
        public ulong SyncId { get; set; }

        [Required]
        public ulong BatchId { get; set; }

        /// <summary>
        /// Aka SynchronizationTransactionType, want this to be consistent with the table column name, so we let it map to ChangeType.  
        /// </summary>
        [Required]
        [JsonProperty("SynchronizationTransactionType")]
        public int ChangeType { get; set; }

        public string HerdCode { get; set; }
        public ulong DairyCowId { get; set; }
        public int CowNumber { get; set; }

        /// <summary>
        /// Sent on the wire as ImmutableCowNumber; renaming the property leaves the JSON unchanged.
        /// </summary>
        [JsonProperty("ImmutableCowNumber")]
        public ulong OnPremiseId { get; set; }
        /// <summary>
        /// Sent as TableData; each element is whatever the serializer produces for one row.
        /// </summary>
        [Required]
        [JsonProperty("TableData")]
        public List<object> RowData { get; set; }
    }
}

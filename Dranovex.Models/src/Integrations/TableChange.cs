using System.Collections.Generic;

namespace Dranovex.Models.Integrations
{
    /// <summary>
    /// A row-level change sent between the cloud and a herd database, tagged with the ids of the
    /// dairy, zone, integration, cow and log it belongs to.
    /// </summary>
    public class TableChange
    {
        /// <summary>
        /// This is used for the purpose of writing events back to a live herd. It indicates the name of the table that this
        /// TableChange should correspond to in the current herd. This property should be kept in sync with the list of herd table
        /// names in the HerdSynchronization Lambda function.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Indicates whether the data in RowData is to be added or removed from the local sqlite instance.
        /// </summary>
        public TableChangeType ChangeType { get; set; }

        public ulong BatchId { get; set; }
        public ulong SyncId { get; set; }
        public ulong DairyId { get; set; }
        public ulong ZoneId { get; set; }
        public ulong ZoneIntegrationId { get; set; }
        public string HerdCode { get; set; }
        public ulong DairyCowId { get; set; }
        public int CowNumber { get; set; }
        public ulong OnPremiseId { get; set; }
        /// <summary>
        /// The column values of the row, in order; they are untyped and read according to
        /// TableName.
        /// </summary>
        public List<object> RowData { get; set; }
        public ulong ZoneIntegrationLogId { get; set; }
        /// <summary>
        /// This will be used in TableChanges from a live herd for timestamp comparison
        /// </summary>
        public ulong LastSyncId { get; set; }
    }
}

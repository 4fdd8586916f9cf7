namespace Dranovex.Models.Herd.DataEntry
{
    /// <summary>
    /// One entered item value of a data-entry change; ValueType says how to read Value.
    /// </summary>
    public class ItemChangeData
    {
        public int ItemNumber { get; set; }

        public ItemValueType ValueType { get; set; }

        public object Value { get; set; }

        public ItemEntryType EntryType { get; set; }
    }
}

namespace Dranovex.Models.Interfaces
{
    /// <summary>
    /// A byte caps the lactation number at 255.
    /// </summary>
    public interface IArchivableDairyCowData
    {
        ulong DairyCowId { get; set; }

        /// <summary>Lactation number of archived data</summary>
        byte Lactation { get; set; }
    }
}

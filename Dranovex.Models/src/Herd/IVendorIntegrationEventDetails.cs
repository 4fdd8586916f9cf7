namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Marks event details that a vendor integration may send.
    /// </summary>
    public interface IVendorIntegrationEventDetails
    {
    }
}

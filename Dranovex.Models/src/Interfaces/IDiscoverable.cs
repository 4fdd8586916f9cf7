namespace Dranovex.Models.Interfaces
{
    /// <summary>Indicate whether the element can be discovered via querying the repository</summary>
    public interface IDiscoverable
    {
        /// <summary>True if element is discoverable, otherwise false</summary>
        bool IsDiscoverable { get; set; }
    }
}

namespace Dranovex.Models.Interfaces
{
    /// <summary>
    /// Implementers return a value used to build a change key.
    /// </summary>
    public interface IChangeable
    {
        /// <summary>The minimal "unique enough" value to create a change key from</summary>
        object ChangeKey { get; }
    }
}

namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Unknown is 0, the default when the source is not set.
    /// </summary>
    public enum IdentificationType
    {
        Unknown,
        Tap,
        Scan,
        Voice
    }
}

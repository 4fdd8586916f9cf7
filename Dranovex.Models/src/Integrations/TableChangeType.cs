namespace Dranovex.Models.Integrations
{
    /// <summary>
    /// Ignore is set far apart at 99 so standard change types can be added below it.
    /// </summary>
    public enum TableChangeType
    {
        Insert = 0,
        Update = 1,
        Delete = 2,
        Reorder = 3,

        // Non-standard types that can be used to skip or nullify processing
        Ignore = 99
    }
}

namespace Dranovex.Models.Herd
{
    /// <summary>
    /// How to filter a set based on whether events are overdue or not.
    /// </summary>
    public enum OverdueFilter
    {
        /// <summary>
        /// IncludeOverdue is 0, so an unset filter keeps overdue events.
        /// </summary>
        IncludeOverdue = 0,
        OnlyOverdue,
        ExceptOverdue,
    }
}

namespace Dranovex.Models.Feed
{
    /// <summary>
    /// The kind of feed command.
    /// </summary>
    public enum FeedCommandType
    {
        Unknown = 0
    }

    /// <summary>
    /// The kind of feed record a change applies to.
    /// </summary>
    public enum FeedEntityType
    {
        Unknown = 0
    }

    /// <summary>
    /// How a bunk score adjusts the feed.
    /// </summary>
    public enum FeedAdjustmentMethod
    {
        Unknown = 0
    }

    /// <summary>
    /// The kind of feeding equipment.
    /// </summary>
    public enum EquipmentType
    {
        Unknown = 0
    }

    /// <summary>
    /// The payload of a feed change.
    /// </summary>
    public class FeedChangeData
    {
    }
}

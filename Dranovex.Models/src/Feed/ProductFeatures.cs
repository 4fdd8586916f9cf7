namespace Dranovex.Models.Feed
{
    /// <summary>
    /// Feed product features; none are read yet.
    /// </summary>
    public class ProductFeatures
    {
    }
}

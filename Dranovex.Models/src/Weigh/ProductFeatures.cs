namespace Dranovex.Models.Weigh
{
    /// <summary>
    /// Weigh product features; none are read yet.
    /// </summary>
    public class ProductFeatures
    {
    }
}

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// The product a dairy is billed for.
    /// </summary>
    public enum BillingProductType
    {
        Unknown = 0
    }
}

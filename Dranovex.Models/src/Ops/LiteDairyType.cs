namespace Dranovex.Models.Ops
{
    // Types of Lite dairies
    public enum LiteDairyType
    {
        /// <summary>
        /// A subset of DairyType, keeping the same numbers 1, 4 and 5.
        /// </summary>
        MilkProducer = 1,
        BeefProducer = 4,
        MilkAndBeefProducer = 5
    }
}

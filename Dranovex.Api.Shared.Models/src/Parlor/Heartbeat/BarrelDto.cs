namespace Dranovex.Api.Shared.Models.Parlor.Heartbeat
{
    /// <summary>
    /// Data transfer object for barrel volume.
    /// </summary>
    public class BarrelDto
    {
        /// <summary>
        /// The name of the barrel.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Total configured Barrel capacity in Gallons
        /// </summary>
        public decimal Capacity { get; set; }

        /// <summary>
        /// Available barrel volume in Gallons
        /// </summary>
        public decimal Available { get; set; }

        /// <summary>
        /// The minimum volume in barrel in Gallons required to satisfy each subsequent wash
        /// </summary>
        public decimal MinimumRequired { get; set; }

        /// <summary>
        /// Most recent Barrel Volume usage between the last two Wash cycles
        /// </summary>
        public decimal Usage { get; set; }

        /// <summary>
        /// Average barrel usage in Gallons between all Wash Cycle with default
        /// 30 day rolling window. (Transient caching value)
        /// </summary>
        public decimal UsageAverage { get; set; }
    }
}

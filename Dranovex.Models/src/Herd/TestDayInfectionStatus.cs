namespace Dranovex.Models.Herd
{
    /// <summary>
    /// The statuses are ordered from worst to healthy, using an SCS threshold of 4.2.
    /// </summary>
    public enum TestDayInfectionStatus
    {
        /// <summary>
        /// Infection currently severe but detected first in this Lactation.
        /// </summary>
        New = 1,        

        /// <summary>
        /// SCS over 4.2 and rose during current and/or entire prior Lactation.
        /// </summary>
        Degrading = 2,

        /// <summary>
        /// SCS over 4.2 but mostly unimproved since infection was seen.
        /// </summary>
        NoChange = 3,

        /// <summary>
        /// SCS over 4.2 and declined during current and/or entire prior Lactation.
        /// </summary>
        Improving = 4,

        /// <summary>
        /// SCS under 4.2 with decline from Peak Severity in current and/or prior Lactation.
        /// </summary>
        Recovering = 5,

        /// <summary>
        /// SCS remains under 4.2 or was 5.2 and declined to 4.2 or less.
        /// </summary>
        Healthy = 6
    }
}

namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System.Collections.Generic;

    /// <summary>
    /// Genetics Export Dairy Summary Object
    /// </summary>
    public class GeneticsDairyExportDto
    {
        /// <summary>
        /// Gets or sets the Dairy identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public ulong DairyId { get; set; }

        /// <summary>
        /// Gets or sets the voluntary waiting period
        /// </summary>
        public int VoluntaryWaitingPeriod { get; set; }

        /// <summary>
        /// Gets or sets the country code for the dairy
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets the percentage of heifers culled pregnant over the past 12 months
        /// </summary>
        public decimal PregnantHeiferCulledPercentage { get; set; }

        /// <summary>
        /// Gets or sets the percentage of cows culled pregnant over the past 12 months
        /// </summary>
        public decimal PregnantCowCulledPercentage { get; set; }

        /// <summary>
        /// Gets or sets the percentage of cows that have aborted over the lactation period in lactation
        /// </summary>
        public decimal AbortCowsPercentage { get; set; }

        /// <summary>
        /// Gets or sets the percentage of cows that are dead or classified as a female outcome at fresh over the past 12 months
        /// </summary>
        public decimal DoaFemalesCowsPercentage { get; set; }

        /// <summary>
        /// Gets or sets the percentage of heifers that have aborted over the past 12 months
        /// </summary>
        public decimal AbortHeifersPercentage { get; set; }

        /// <summary>
        /// Gets or sets the percentage of heifers calved that are dead or classified as a female outcome over the past 12 months
        /// </summary>
        public decimal DoaFemalesHeifersPercentage { get; set; }

        /// <summary>
        /// Gets or sets the percentage of heifers culled over the past 12 months
        /// </summary>
        public int HeiferCullRate { get; set; }

        /// <summary>
        /// Gets or sets the conception rate for cows
        /// </summary>
        public decimal CowsConceptionRate { get; set; }

        /// <summary>
        /// Gets or sets the conception rate for heifers
        /// </summary>
        public decimal HeifersConceptionRate { get; set; }

        /// <summary>
        /// Gets or sets the average age of animals at time of fresh in months
        /// </summary>
        public double AverageAgeAtFresheningInMonths { get; set; }

        /// <summary>
        /// Gets or sets a list of <see cref="GeneticsAnimalExportDto"/>
        /// </summary>
        public IList<GeneticsAnimalExportDto> Animals { get; set; }
    }
}

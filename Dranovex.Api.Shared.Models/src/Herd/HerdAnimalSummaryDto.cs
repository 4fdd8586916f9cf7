namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;

    /// <summary>
    /// Summary view of one animal extending its minimal identity with pedigree and offspring
    /// fields. ReproductionCode is a raw byte here, not the enum used in other DTOs.
    /// </summary>
    public class HerdAnimalSummaryDto : MinimalDairyCowIdentityDto
    {
        /// <summary>
        /// Gets or sets the twin code.
        /// </summary>
        /// <value>The twin code.</value>
        public string TwinCode { get; set; }

        /// <summary>
        /// Gets or sets the permanent string.
        /// </summary>
        /// <value>The permanent string.</value>
        public string PermanentString { get; set; }

        /// <summary>
        /// Gets or sets the birth date.
        /// </summary>
        /// <value>The birth date.</value>
        public DateTimeOffset? BirthDate { get; set; }

        /// <summary>
        /// Gets or sets the breed.
        /// </summary>
        /// <value>The breed.</value>
        public string Breed { get; set; }

        /// <summary>
        /// Gets or sets the recent offspring.
        /// </summary>
        /// <value>The recent offspring.</value>
        public string RecentOffspring { get; set; }

        /// <summary>
        /// Gets or sets the previous offspring.
        /// </summary>
        /// <value>The previous offspring.</value>
        public string PreviousOffspring { get; set; }

        /// <summary>
        /// Gets or sets the oldest offspring.
        /// </summary>
        /// <value>The oldest offspring.</value>
        public string OldestOffspring { get; set; }

        /// <summary>
        /// Gets or sets the dam's number.
        /// </summary>
        /// <value>The dam number.</value>
        public int DamNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the dam.
        /// </summary>
        /// <value>The name of the dam.</value>
        public string DamName { get; set; }

        /// <summary>
        /// Gets or sets the breed of the dam.
        /// </summary>
        /// <value>The breed of the dam.</value>
        public string DamBreed { get; set; }

        /// <summary>
        /// Gets or sets the registration id of the dam.
        /// </summary>
        /// <value>The registration id of the dam.</value>
        public string DamRegistrationId { get; set; }

        /// <summary>
        /// Gets or sets the sire.
        /// </summary>
        /// <value>The sire.</value>
        public SireDto Sire { get; set; }

        /// <summary>
        /// Gets or sets the reproduction code.
        /// </summary>
        /// <value>The reproduction code.</value>
        public byte ReproductionCode { get; set; }
    }
}

namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using Dranovex.Models.Herd;

    /// <summary>
    /// Genetics Export Animal Data Object
    /// </summary>
    public class GeneticsAnimalExportDto
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public ulong Id { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for animal (farm tag).
        /// </summary>
        /// <value>The cow number.</value>
        public int CowNumber { get; set; }

        /// <summary>
        /// Gets or sets the IsoId of unique identifier for animal (farm tag).
        /// </summary>
        public string IsoId { get; set; }

        /// <summary>
        /// Gets or sets the animal's breed
        /// </summary>
        public string Breed { get; set; }

        /// <summary>
        /// Gets or sets the animal's birth date
        /// </summary>
        public DateTimeOffset BirthDate { get; set; }

        /// <summary>
        /// Gets or sets the dairy animal's most recent fresh date.
        /// </summary>
        /// <value>The fresh date.</value>
        public DateTimeOffset FreshDate { get; set; }

        /// <summary>
        /// Gets or sets the reproduction code of the animal at export time
        /// </summary>
        public ReproductionCode ReproductionCode { get; set; }

        /// <summary>
        /// Gets or sets the number of times breeding activity has been recorded for this animal
        /// </summary>
        public int TimesBred { get; set; }

        /// <summary>
        /// Gets or sets the number of days in milk for this animal
        /// </summary>
        public int DaysInMilk { get; set; }

        /// <summary>
        /// Gets or sets the most recent lactation number of the animal
        /// </summary>
        public byte Lactation { get; set; }

        /// <summary>
        /// Gets or sets a boolean indicating whether the animal has had an abortion in the current lactation
        /// </summary>
        public bool AbortedThisLactation { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's Iso Id
        /// </summary>
        public string DamIsoId { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's Breed
        /// </summary>
        public string DamBreed { get; set; }

        /// <summary>
        /// Gets or sets the animal's sire's Iso Id
        /// </summary>
        public string SireIsoId { get; set; }

        /// <summary>
        /// Gets or sets the animal's sire's Breed
        /// </summary>
        public string SireBreed { get; set; }

        /// <summary>
        /// Gets or sets the animal's sire's default semen identifier
        /// </summary>
        public string SireDefault { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's sire's Iso Id
        /// (i.e maternal grandsire)
        /// </summary>
        public string MaternalGrandSireIsoId { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's sire's breed
        /// (i.e maternal grandsire)
        /// </summary>
        public string MaternalGrandSireBreed { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's sire's default semen identifier
        /// (i.e maternal grandsire)
        /// </summary>
        public string MaternalGrandSireDefault { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's dam's sire's Iso Id
        /// (i.e maternal great grandsire)
        /// </summary>
        public string MaternalGreatGrandSireIsoId { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's dam's sire's breed
        /// (i.e maternal great grandsire)
        /// </summary>
        public string MaternalGreatGrandSireBreed { get; set; }

        /// <summary>
        /// Gets or sets the animal's dam's dam's sire's default semen identifier
        /// (i.e maternal great grandsire)
        /// </summary>
        public string MaternalGreatGrandSireDefault { get; set; }

        /// <summary>
        /// Gets or sets the Iso Id for the sire of most recent conception when not in milk
        /// </summary>
        public string SireOfConceptionIsoId { get; set; }

        /// <summary>
        /// Gets or sets the breed for the sire of most recent conception when not in milk
        /// </summary>
        public string SireOfConceptionBreed { get; set; }

        /// <summary>
        /// Gets or sets the default semen identifier for the sire of most recent conception when not in milk
        /// </summary>
        public string SireOfConceptionDefault { get; set; }

        /// <summary>
        /// Gets or sets the Iso Id for the sire of most recent conception in previous lactation when not in milk
        /// </summary>
        public string PreviousLactationSireOfConceptionIsoId { get; set; }

        /// <summary>
        /// Gets or sets the breed for the sire of most recent conception in previous lactation when not in milk
        /// </summary>
        public string PreviousLactationSireOfConceptionBreed { get; set; }

        /// <summary>
        /// Gets or sets the default semen identifier for the sire of most recent conception in previous lactation when not in milk
        /// </summary>
        public string PreviousLactationSireOfConceptionDefault { get; set; }
    }
}

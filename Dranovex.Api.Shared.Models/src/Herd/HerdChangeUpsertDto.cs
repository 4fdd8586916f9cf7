namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using global::System.ComponentModel.DataAnnotations;
    using Dranovex.Models.Herd;

    /// <summary>
    /// Input for recording a herd change; CreatedAt is required and is taken from the caller, not
    /// from the server clock.
    /// </summary>
    public class HerdChangeUpsertDto
    {
        /// <summary>
        /// Gets or sets the created at.
        /// </summary>
        /// <value>The created at.</value>
        [Required]
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Responsible user indentifier
        /// </summary>
        public ulong ResponsibleId { get; set; }

        /// <summary>
        /// Gets or sets the pen identifier.
        /// This will update the RecentlySeenPenId on the DairyCow
        /// </summary>
        /// <value>The pen identifier.</value>
        public ulong? PenId { get; set; }

        /// <summary>
        /// Gets or sets the dairy cow identifier.
        /// </summary>
        /// <value>The dairy cow identifier.</value>
        public ulong? DairyCowId { get; set; }

        /// <summary>
        /// Gets or sets the type of the identification.
        /// </summary>
        /// <value>The type of the identification.</value>
        public IdentificationType IdentificationType { get; set; }

        /// <summary>
        /// Gets or set the change type
        /// </summary>
        public int ChangeType { get; set; }

        /// <summary>
        /// Gets the change data.
        /// </summary>
        /// <value>The change data.</value>
        public object ChangeData { get; set; }

        /// <summary>
        /// Add the animal to the list of animals ready for QR scans.
        /// </summary>
        public bool AddAnimalToList { get; set; }
    }
}

namespace Dranovex.Api.Shared.Models.Herd
{
    using Dranovex.Models.Ops;
    using Dranovex.Models.Herd;

    /// <summary>
    /// Herd change data transfer object.
    /// </summary>
    public class HerdChangeUpdateDto
    {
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
        public HerdChangeType ChangeType { get; set; }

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

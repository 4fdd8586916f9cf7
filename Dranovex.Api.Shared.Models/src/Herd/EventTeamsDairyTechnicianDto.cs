namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Join row linking one event team to one dairy technician; the two identifiers form the pair,
    /// and DairyTechnician is the expanded record.
    /// </summary>
    public class EventTeamsDairyTechnicianDto
    {
        /// <summary>
        /// Gets or sets the event team identifier.
        /// </summary>
        /// <value>The event team identifier.</value>
        public ulong EventTeamId { get; set; }

        /// <summary>
        /// Gets or sets the dairy technician identifier.
        /// </summary>
        /// <value>The dairy technician identifier.</value>
        public ulong DairyTechnicianId { get; set; }

        /// <summary>
        /// Gets or sets the dairy technician.
        /// </summary>
        /// <value>The dairy technician.</value>
        public DairyTechnicianDto DairyTechnician { get; set; }
    }
}

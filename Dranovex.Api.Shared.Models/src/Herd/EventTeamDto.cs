namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;

    /// <summary>
    /// A team of dairy technicians belonging to one dairy, identified within it by TeamNumber.
    /// </summary>
    public class EventTeamDto
    {
        /// <summary>
        /// The unique identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public ulong Id { get; set; }

        /// <summary>
        /// Gets or sets the date and time at which this entity was created.
        /// </summary>
        /// <value>The created at.</value>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the date and time at which this entity was updated.
        /// </summary>
        /// <value>The updated at.</value>
        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IsEnabled" />
        /// is enabled.
        /// </summary>
        /// <value><c>true</c> if is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IsDeleted"/>
        /// is deleted.
        /// </summary>
        /// <value><c>true</c> if is deleted; otherwise, <c>false</c>.</value>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the dairy identifier.
        /// </summary>
        /// <value>The dairy identifier.</value>
        public ulong DairyId { get; set; }

        /// <summary>
        /// Gets or sets the team number.
        /// </summary>
        /// <value>The team number.</value>
        public uint TeamNumber { get; set; }

        /// <summary>
        /// Name of a team
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// Gets or sets the dairy technicians.
        /// </summary>
        /// <value>The dairy technicians.</value>
        public global::System.Collections.Generic.IList<EventTeamsDairyTechnicianDto> EventTeamsDairyTechnicians { get; set; }
    }
}

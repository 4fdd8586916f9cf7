namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Input for creating or updating a team; Id, dairy and team number are not accepted here.
    /// </summary>
    public class EventTeamUpsertDto
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IsEnabled" />
        /// is enabled.
        /// </summary>
        /// <value><c>true</c> if is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Name of a team
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string TeamName { get; set; }

        /// <summary>
        /// Gets or sets the dairy technicians.
        /// </summary>
        /// <value>The dairy technicians.</value>
        public IList<ulong> DairyTechnicians { get; set; }
    }
}

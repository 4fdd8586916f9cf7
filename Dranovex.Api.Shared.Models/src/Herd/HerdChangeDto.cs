namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using Ops;
    using Reporting;
    using Dranovex.Models.Herd;

    /// <summary>
    /// Herd change data transfer object.
    /// </summary>
    public class HerdChangeDto
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public ulong Id { get; set; }

        /// <summary>
        /// Gets or sets the created at.
        /// </summary>
        /// <value>The created at.</value>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the updated at.
        /// </summary>
        /// <value>The updated at.</value>
        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// Gets or sets the herd worklist identifier.
        /// </summary>
        /// <value>The worklist identifier.</value>
        public ulong HerdWorklistId { get; set; }
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public ulong UserId { get; set; }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>The user.</value>
        public MinimalUserIdentityDto User { get; set; }

        /// <summary>
        /// Gets or sets the responsible identifier.
        /// </summary>
        /// <value>The responsible identifier.</value>
        public ulong ResponsibleId { get; set; }

        /// <summary>
        /// Gets or sets the responsible.
        /// </summary>
        /// <value>The responsible.</value>
        public MinimalUserIdentityDto Responsible { get; set; }

        /// <summary>
        /// Gets or sets the dairy identifier.
        /// </summary>
        /// <value>The dairy identifier.</value>
        public ulong DairyId { get; set; }

        /// <summary>
        /// Gets or sets the dairy cow identifier.
        /// </summary>
        /// <value>The dairy cow identifier.</value>
        public ulong? DairyCowId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IsDeleted" />
        /// is deleted.
        /// </summary>
        /// <value><c>true</c> if is deleted; otherwise, <c>false</c>.</value>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the type of the identification.
        /// </summary>
        /// <value>The type of the identification.</value>
        public IdentificationType IdentificationType { get; set; }

        /// <summary>
        /// Gets or sets the change status.
        /// </summary>
        /// <value>The change status.</value>
        public ChangeStatus ChangeStatus { get; set; }

        /// <summary>
        /// Gets or sets the type of the change.
        /// </summary>
        /// <value>The type of the change.</value>
        public int ChangeType { get; set; }

        /// <summary>
        /// Gets or sets the change data.
        /// </summary>
        /// <value>The change data.</value>
        public string ChangeData { get; set; }

        /// <summary>
        /// Gets or sets the pen identifier.
        /// </summary>
        /// <value>The pen identifier.</value>
        public ulong? PenId { get; set; }

        /// <summary>
        /// Gets or sets the pen.
        /// </summary>
        /// <value>The pen.</value>
        public PenDto Pen { get; set; }
    }
}

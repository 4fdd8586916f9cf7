namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using Dranovex.Models.Ops;

    /// <summary>
    /// A named herd statement, optionally tied to a saved command or a report command.
    /// </summary>
    public class HerdStatementDto
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the statement.
        /// </summary>
        /// <value>The statement.</value>
        public string Statement { get; set; }

        /// <summary>
        /// Gets or sets the saved command identifier.
        /// </summary>
        /// <value>The saved command identifier.</value>
        public ulong? SavedCommandId { get; set; }

        /// <summary>
        /// Gets or sets the report command identifier.
        /// </summary>
        /// <value>The report command identifier.</value>
        public ulong? ReportCommandId { get; set; }

        /// <summary>
        /// Gets or sets the session date.
        /// </summary>
        /// <value>The session date.</value>
        public DateTimeOffset? SessionDate { get; set; }

        /// <summary>
        /// Gets or sets the type of the report command.
        /// </summary>
        /// <value>The type of the report command.</value>
        public ReportCommandType? ReportCommandType { get; set; }
    }
}

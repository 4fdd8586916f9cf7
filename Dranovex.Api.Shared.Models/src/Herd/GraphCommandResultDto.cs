namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using global::System.Collections.Generic;
    using Dranovex.Models.Herd;
    using Dranovex.Models.Ops;

    /// <summary>
    /// Result of a graph report command: the worklist rows of the query plus the metadata needed to
    /// redraw the chart or re-run the saved or report command.
    /// </summary>
    public class GraphCommandResultDto
        : QueryResultDto<Reporting.WorklistCowDto>, ICommandResultDto
    {
        /// <summary>
        /// Gets or sets the report command type.
        /// </summary>
        /// <value>The report command type.</value>
        public ReportCommandType ReportCommandType { get; set; } = ReportCommandType.Graph;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>The name of the command.</value>
        public string CommandName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the key for the associated report command.
        /// </summary>
        /// <value>The report command key.</value>
        public string ReportCommandKey { get; set; }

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
        /// Gets or sets the type of the command.
        /// </summary>
        /// <value>The type of the command.</value>
        public CommandType CommandType { get; set; }

        /// <summary>
        /// Gets or sets the statement.
        /// </summary>
        /// <value>The statement.</value>
        public string Statement { get; set; }

        /// <summary>
        /// Gets or sets the expanded statement.
        /// </summary>
        /// <value>The expanded statement.</value>
        public string ExpandedStatement { get; set; }

        /// <summary>
        /// Gets or sets the created at.
        /// </summary>
        /// <value>The created at.</value>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the session date.
        /// </summary>
        /// <value>The session date.</value>
        public DateTimeOffset? SessionDate { get; set; }

        /// <summary>
        /// Gets or sets the result key.
        /// </summary>
        /// <value>The result key.</value>
        public string ResultKey { get; set; }

        /// <summary>
        /// Count of columns in reports
        /// </summary>
        public int ReportColumnsCount { get; set; }

        /// <summary>
        /// Gets or sets the chart settings.
        /// </summary>
        /// <value>The chart settings.</value>
        public CommandChartSettingsDto ChartSettings { get; set; }

        /// <summary>
        /// Gets or sets the displayed items.
        /// </summary>
        /// <value>The displayed items.</value>
        public IList<Reporting.WorklistItemDto> DisplayedItems { get; set; }

        /// <summary>
        /// Gets or sets the referenced items.
        /// </summary>
        /// <value>The referenced items.</value>
        public IList<Reporting.WorklistItemDto> ReferencedItems { get; set; }
    }
}

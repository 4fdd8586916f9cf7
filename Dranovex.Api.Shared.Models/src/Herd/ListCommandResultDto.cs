/*
 * Returns the result of a list command. The cow rows and query data come from
 * QueryResultDto<WorklistCowDto>, and the properties below fill in the command metadata of
 * ICommandResultDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ListCommandResultDto : QueryResultDto<WorklistCowDto>, ICommandResultDto
    {
        public string Title { get; set; }

        #region Inherited from ICommandResultDto

        public string CommandName { get; set; }
        public string Description { get; set; }
        public string ReportCommandKey { get; set; }
        /// <summary>
        /// Both command ids are nullable, so a result can exist with no saved command or report
        /// command behind it.
        /// </summary>
        public ulong? SavedCommandId { get; set; }
        public ulong? ReportCommandId { get; set; }
        public CommandType CommandType { get; set; }
        public string Statement { get; set; }
        public string ExpandedStatement { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        /// <summary>
        /// SessionDate may be null, unlike CreatedAt.
        /// </summary>
        public DateTimeOffset? SessionDate { get; set; }
        public string ResultKey { get; set; }
        /// <summary>
        /// Defaults to List, so a new result reports its type without setting it.
        /// SumCommandResultDto defaults the same property to Sum.
        /// </summary>
        public ReportCommandType ReportCommandType { get; set; } = ReportCommandType.List;
        /// <summary>
        /// ReportColumnsCount exists here but not on SumCommandResultDto.
        /// </summary>
        public int ReportColumnsCount { get; set; }
        public IList<WorklistItemDto> DisplayedItems { get; set; }
        public IList<WorklistItemDto> ReferencedItems { get; set; }
        public CommandChartSettingsDto ChartSettings { get; set; }

        #endregion Inherited from ICommandResultDto
    }
}

/*
 * Returns the result of a sum command and implements ICommandResultDto directly. Unlike the list
 * result, it carries no cow rows and no column count. Instead it adds group-by items to the
 * command metadata and puts the computed figures under one root SumNodeDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SumCommandResultDto : ICommandResultDto
    {
        public string Title { get; set; }

        #region Inherited from ICommandResultDto

        public string CommandName { get; set; }
        public string Description { get; set; }
        public string ReportCommandKey { get; set; }
        public ulong? SavedCommandId { get; set; }
        public ulong? ReportCommandId { get; set; }
        public CommandType CommandType { get; set; }
        public string Statement { get; set; }
        public string ExpandedStatement { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? SessionDate { get; set; }
        public string ResultKey { get; set; }
        /// <summary>
        /// Defaults to Sum, the counterpart of the List default on ListCommandResultDto.
        /// </summary>
        public ReportCommandType ReportCommandType { get; set; } = ReportCommandType.Sum;
        public IList<WorklistItemDto> DisplayedItems { get; set; }
        /// <summary>
        /// GroupByItems has no counterpart on ListCommandResultDto.
        /// </summary>
        public IList<WorklistItemDto> GroupByItems { get; set; }
        public IList<WorklistItemDto> ReferencedItems { get; set; }

        #endregion Inherited from ICommandResultDto

        /// <summary>
        /// Root is null until assigned, since it has no initializer.
        /// </summary>
        public SumNodeDto Root { get; set; }
    }
}

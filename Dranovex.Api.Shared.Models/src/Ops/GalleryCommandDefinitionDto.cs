/*
 * Describes a report command shown in a gallery, carrying its texts, command string, tags, product
 * type and an optional outgoing integration. Which of the two nullable definition ids are set
 * decides its kind: IsFavoriteCommand needs both, IsCustomCommand needs only the saved one.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class GalleryCommandDefinitionDto
    {
        public ulong? ReportCommandDefinitionId { get; set; }

        public ulong? SavedCommandDefinitionId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public string Key { get; set; }

        public string CommandName { get; set; }

        public string DefaultTitle { get; set; }

        public string DefaultDescription { get; set; }

        public string Command { get; set; }

        public ReportCommandType ReportCommandType { get; set; }

        public List<string> Tags { get; set; }

        public ulong? OutgoingIntegrationId { get; set; }

        public OutgoingIntegrationDto OutgoingIntegration { get; set; }

        /// <summary>
        /// True only when both ids are set, e.g. report id 5 with saved id 9; if either is null the
        /// result is false.
        /// </summary>
        public bool IsFavoriteCommand()
        {
            return ReportCommandDefinitionId.HasValue
                   && SavedCommandDefinitionId.HasValue;
        }

        /// <summary>
        /// True for a saved id without a report id, e.g. saved id 9 alone; with both set this is
        /// false, so the two checks are never true together.
        /// </summary>
        public bool IsCustomCommand()
        {
            return SavedCommandDefinitionId.HasValue
                   && !ReportCommandDefinitionId.HasValue;
        }

        public DairyProductType ProductType { get; set; }
    }
}

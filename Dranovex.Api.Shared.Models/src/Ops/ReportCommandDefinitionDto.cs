/*
 * Read model of a report command definition: key, default texts, command string and type, tags,
 * product type, enabled and deleted flags, and an optional outgoing integration given both as id
 * and nested object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class ReportCommandDefinitionDto
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsDeleted { get; set; }

        public string Key { get; set; }

        public string DefaultTitle { get; set; }

        /// <summary>
        /// MaxLength(16) makes validation fail once DefaultDescription exceeds 16 characters; null
        /// passes.
        /// </summary>
        [MaxLength(16)]
        public string DefaultDescription { get; set; }

        public string DefaultCommandName { get; set; }

        public string Command { get; set; }

        public ReportCommandType CommandType { get; set; }

        public List<string> Tags { get; set; }

        public ulong? OutgoingIntegrationId { get; set; }

        public OutgoingIntegrationDto OutgoingIntegration { get; set; }

        public DairyProductType ProductType { get; set; }
    }
}

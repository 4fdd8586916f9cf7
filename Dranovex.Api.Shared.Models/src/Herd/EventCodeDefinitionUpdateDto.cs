/*
 * Update input for an event code definition. It has the same editable fields as
 * EventCodeDefinitionDto, minus the code itself, the code list and the nested team. It adds
 * EnabledProtocols as a list of ushort values.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class EventCodeDefinitionUpdateDto
    {
        /// <summary>
        /// As on the full definition, a null, empty or whitespace-only Name fails validation.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        public int Gap { get; set; }

        public string BackgroundColor { get; set; }

        public string ForegroundColor { get; set; }

        public int TeamNumber { get; set; }

        public string EventCommand { get; set; }

        public string Description { get; set; }

        public bool IsEnabled { get; set; }

        [DefinedStandardEventCode]
        public StandardEventCode? StandardEventCode { get; set; }

        public IList<ushort> EnabledProtocols { get; set; }

        public int? IncidenceAlertThreshold { get; set; }

        public decimal? EstimatedOpportunityCost { get; set; }
    }
}

/*
 * Defines one event code with its name, grouped codes, gap, colors, team, command, description,
 * enabled flag, incidence alert threshold and estimated opportunity cost.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class EventCodeDefinitionDto
    {
        /// <summary>
        /// A null, empty or whitespace-only Name fails validation.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        /// <summary>
        /// Required on this int never fails, because a non-nullable int always has a value.
        /// </summary>
        [Required]
        public int EventCode { get; set; }

        public int[] EventCodes { get; set; }

        public int Gap { get; set; }

        public string BackgroundColor { get; set; }

        public string ForegroundColor { get; set; }

        [DefinedStandardEventCode]
        public StandardEventCode? StandardEventCode { get; set; }

        public int TeamNumber { get; set; }

        public string EventCommand { get; set; }

        public string Description { get; set; }
        public EventTeamDto EventTeam { get; set; }

        public bool IsEnabled { get; set; }

        public int? IncidenceAlertThreshold { get; set; }

        public decimal? EstimatedOpportunityCost { get; set; }
    }
}

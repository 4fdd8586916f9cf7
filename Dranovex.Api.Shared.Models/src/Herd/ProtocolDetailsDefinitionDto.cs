/*
 * One step of a protocol: the day it starts, how many days it lasts, a note, the action type,
 * whether it is required, the quarters to choose from and action data.
 */
using Dranovex.Models.Herd;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolDetailsDefinitionDto
    {
        public int DayNumber { get; set; }
        public int DurationInDays { get; set; }
        public string Note { get; set; }
        public AnimalTaskType ActionType { get; set; }

        public bool IsRequired { get; set; }

        public IList<ChoiceDefinitionDto> Quarters { get; set; }
        /// <summary>
        /// TaskActionDataDto is abstract, so Newtonsoft cannot create it directly; this converter
        /// picks the concrete subtype while reading JSON.
        /// </summary>
        [JsonConverter(typeof(TaskActionDataDtoConverter))]
        public TaskActionDataDto ActionData { get; set; }
    }
}

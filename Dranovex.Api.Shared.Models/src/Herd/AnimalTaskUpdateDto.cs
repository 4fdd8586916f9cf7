/*
 * Update payload for an animal task in which every field is nullable or a reference, so a caller
 * can leave any of them unset.
 */
using Newtonsoft.Json;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{    
    public class AnimalTaskUpdateDto
    {
        public AnimalTaskType? ActionType { get; set; }
        /// <summary>
        /// TaskActionDataDtoConverter reads and writes this property in place of Newtonsoft's
        /// default handling of the declared TaskActionDataDto type.
        /// </summary>
        [JsonConverter(typeof(TaskActionDataDtoConverter))]
        public TaskActionDataDto ActionData { get; set; }
        public ActionStatus? ActionStatus { get; set; }
        public IdentificationType? IdentificationType { get; set; }
        public bool? IsWrongPen { get; set; }
        public ushort? PenNumber { get; set; }
        public bool? IsDeleted { get; set; }
        public bool? IsRequired { get; set; }
        public bool? IsCancelled { get; set; }

    }
}

using Newtonsoft.Json;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Task with animal, protocol and user details joined in for display.
    /// </summary>
    public class AnimalTaskDto : BaseAnimalTask
    {
        /// <summary>
        /// Hides the base CowNumber with an int; code typed as BaseAnimalTask still reads the base
        /// member.
        /// </summary>
        public new int CowNumber { get; set; }
        public ushort? PenNumber { get; set; }
        public ulong UsageId { get; set; }
        public string PremiseId { get; set; }
        public string PlanName { get; set; }
        public int? ProtocolNumber { get; set; }
        public ProtocolType ProtocolType { get; set; }
        public string Remark { get; set; }
        public object ActionData { get; set; }
        public int DayNumber { get; set; }
        public int? EventCode { get; set; }
        public string EventName { get; set; }
        public MinimalUserIdentityDto User { get; set; }
        public DairyTechnicianDto DairyTechnician { get; set; }
        public int? DaysInMilk { get; set; }
        public byte Lactation { get; set; }
        public string Age { get; set; }
        public int DaysCarriedCalf { get; set; }
        public int? TimesBred { get; set; }
        /// <summary>
        ///     Conveys a string representation of the cow number
        ///     the tag format selected will be converted to its respective formatted value such as:
        ///     Row-Cow when the LocationType is RowColumn
        ///     PenNumber-Cow when the LocationType is PenColumn
        ///     11 for all other cases.
        /// </summary>
        public string DisplayCowNumber { get; set; }
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Skipped by Newtonsoft.Json, so it never crosses the wire and is null after
        /// deserialization.
        /// </summary>
        [JsonIgnore]
        public ProtocolPlanDto ProtocolPlan { get; set; }
    }
}

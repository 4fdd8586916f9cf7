/*
 * Describes herd-wide settings in two shapes. OverheadItemDto is one numbered setting whose value
 * travels as an untyped object tagged with a value type. OverheadItemsDto carries a list of these
 * next to many named, typed settings, such as milking times, language, default pen and breed,
 * alert thresholds and day or age limits for breeding, freshening, close-up and drying.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class OverheadItemDto
    {
        public OverheadItemNumber ItemNumber { get; set; }
        /// <summary>
        /// Value is an object, so readers must check ValueType before casting it to a concrete
        /// type.
        /// </summary>
        public object Value { get; set; }
        public OverheadItemValueType ValueType { get; set; }
    }

    public class OverheadItemsDto
    {
        /// <summary>
        /// Items has no initializer, so it is null until assigned or deserialized.
        /// </summary>
        public List<OverheadItemDto> Items { get; set; }
        /// <summary>
        /// These ints are plain codes or counts; the type gives them no range check, so any int
        /// value is accepted.
        /// </summary>
        public int TestDaySource { get; set; }
        public DateTimeOffset LastReceiveDate { get; set; }
        public int DotIdFactor { get; set; }
        public bool ReverseDotId { get; set; }
        public int SireDisplayValue { get; set; }
        public int InternationalIdFormat { get; set; }
        public string TimeZone { get; set; }
        public int TimesMilked { get; set; }
        public int MinimumAgeInMonthsBeforeBred { get; set; }
        public int MinimumDSLHForPregEntry { get; set; }
        public int VoluntaryWaitingPeriod { get; set; }
        public bool AlertOnFreshWhenNotDry { get; set; }
        public int MinimumDaysInMilkBeforeFresh { get; set; }
        public int MinimumDaysCarriedCalfBeforeFresh { get; set; }
        public int MaximumDaysCarriedCalfBeforeFresh { get; set; }
        public int MinimumDaysCarriedCalfForAbortStartingNewLactation { get; set; }
        public int MinimumAgeInMonthsBeforeFresh { get; set; }
        public int MinimumDaysDryBeforeFresh { get; set; }
        public int MinimumDaysInMilkForBredEntry { get; set; }
        public int MinimumDaysInMilkOpenCowInFresh { get; set; }
        public string Language { get; set; }
        public decimal HerdAverageMilk { get; set; }
        /// <summary>
        /// The int arrays have no initializer either and default to null, not to empty arrays.
        /// </summary>
        public int[] ScannableIds { get; set; }
        public int[] AssignableIds { get; set; }
        public bool CreateMoveEventOnPenCorrection { get; set; }
        public IList<string> Quarters { get; set; }
        public int[] HospitalListEventCodes { get; set; }
        public string DefaultBreed { get; set; }
        public int DefaultSpeciesType { get; set; }
        public int MatingStrategyPreference { get; set; }
        public int MinimumDaysCarriedCalfBeforeCloseUpCow { get; set; }
        public int MinimumDaysCarriedCalfBeforeCloseUpHeifer { get; set; }
        public int MinimumDaysCarriedCalfToDry { get; set; }
        public int LowMilkAlertThreshold { get; set; }
        public int HeifersNotBredAgeThreshold { get; set; }
        public int HeifersNotPregnantAgeThreshold { get; set; }
        public int HighSomaticCellCountThreshold { get; set; }
        public int DefaultPen { get; set; }
        public int DairyCowIdentityProperty { get; set; }
    }

}

/*
 * Gathers the overhead settings received for a herd: a generic list of numbered items next to
 * typed settings for IDs, time zone, milking, breeding limits, language and quarters.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class OverheadItems
    {
        /// <summary>
        /// The generic entries live here, each tagged by its ItemNumber, while the properties below
        /// give typed settings directly.
        /// </summary>
        public List<OverheadItem> Items { get; set; }

        public List<int> HospitalListEventCodes { get; set; }

        /// <summary>
        /// Not nullable, so it reads DateTimeOffset.MinValue until a value is set.
        /// </summary>
        public DateTimeOffset LastReceiveDate { get; set; }

        public int DotIdFactor { get; set; }

        public bool ReverseDotId { get; set; }

        public bool DisplaySireNames { get; set; }

        public int InternationalIdFormat { get; set; }

        public string TimeZone { get; set; }

        public int TimesMilked { get; set; }

        /// <summary>
        /// Decimal rather than double, so the stored amount is kept without binary rounding.
        /// </summary>
        public decimal HerdAverageMilk { get; set; }

        public List<int> ScannableIds { get; set; }

        public int MinimumAgeInMonthsBeforeBred { get; set; }

        public int VoluntaryWaitingPeriod { get; set; }

        public string Language { get; set; }

        public int MinimumDaysInMilkForBredEntry { get; set; }

        public List<int> AssignableIds { get; set; }

        public int DairyCowIdentityProperty { get; set; }
        
        public List<string> Quarters { get; set; }
    }
}

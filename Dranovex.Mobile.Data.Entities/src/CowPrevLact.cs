/*
 * Holds the totals and dates for one past lactation of an animal: milk, fat and protein totals,
 * mature equivalent, relative value and day counts. Each date may be null, and Age is kept as text
 * rather than as a number.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowPrevLact
    {
        public int Lactation { get; set; }

        public DateTimeOffset? FreshDate { get; set; }

        public DateTimeOffset? ConceptionDate { get; set; }

        public DateTimeOffset? DryDate { get; set; }

        public int TotalMilk { get; set; }

        public int TotalFat { get; set; }

        public int TotalProtein { get; set; }

        public int MatureEquivalent { get; set; }

        public int RelativeValue { get; set; }

        public int DaysOpen { get; set; }

        public int DaysInMilk { get; set; }

        public int DaysDry { get; set; }

        public string Age { get; set; }
    }
}

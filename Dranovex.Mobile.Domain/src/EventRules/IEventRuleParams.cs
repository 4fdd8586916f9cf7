/*
 * Declares the inputs an event rule reads: pen kind, an age threshold, new cow numbers, overhead
 * items, the event date and lookups for cow numbers or ids already taken.
 */
using System;
using System.Collections.Generic;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.EventRules
{
    public interface IEventRuleParams
    {
        int MinimumAgeInDaysBeforeBred { get; }
        bool IsMilkingPen { get; set; }
        bool IsDryPen { get; set; }
        int NewCowNumber { get; set; }
        bool IsCowNumberInUse(int cowNumber);
        bool IsMTagInUse(ulong dairyCowId);
        List<int> NewCowNumbers { get; set; }
        OverheadItems OverheadItems { get; set; }
        DateTimeOffset? EventDate { get; set; }
        bool VerifyLactationStatus { get; set; }
    }
}

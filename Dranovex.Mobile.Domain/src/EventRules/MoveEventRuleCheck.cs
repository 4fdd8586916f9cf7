/*
 * Adds warnings for pen moves on top of the base result. ruleParams is used without a null check.
 */
using System;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class MoveEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);

            // Compare > 0 means the withdrawal date is after the event date, so a withdrawal
            // ending on the event date gives no warning, and neither does a missing event date.
            if (ruleParams.IsMilkingPen && ruleParams.EventDate.HasValue
                                        && cow.MilkWithdrawalDate.HasValue
                                        && DateTimeOffset.Compare(cow.MilkWithdrawalDate.Value, ruleParams.EventDate.Value) > 0)
                result.Warnings.Add(DCRuleKey.MilkWithdrawalNotExpired);

            // A cow counts as not milking when it has a dry date or a lactation count of 0.
            if (ruleParams.IsMilkingPen && (cow.DryDate.HasValue || cow.CurrentLactation == 0))
                result.Warnings.Add(DCRuleKey.MoveDryToMilkPen);

            if (ruleParams.IsDryPen && !cow.DryDate.HasValue)
                result.Warnings.Add(DCRuleKey.MoveMilkToDryPen);

            return result;
        }
    }
}

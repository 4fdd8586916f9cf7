/*
 * Validates a cow for the SOLD event code, adding a warning while the beef withdrawal date is
 * still later than the current local time.
 */
using System;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class SoldEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);
            if (cow.BeefWithdrawalDate > DateTimeOffset.Now)
                result.Warnings.Add(DCRuleKey.BeefWithdrawalNotExpired);

            return result;
        }
    }
}

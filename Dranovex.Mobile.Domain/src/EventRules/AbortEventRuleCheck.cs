/*
 * Validates an abort event for a cow: it starts from the shared BaseEventRuleCheck result and adds
 * errors when the cow has no conception date, when the event date falls before it, when the
 * TestDay rule applies, or when the animal is male.
 */
using System;
using System.Linq;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class AbortEventRuleCheck : BaseEventRuleCheck
    {
        private const int TestDaySourceLimit = 14;

        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);

            // Falls back to 0 when ruleParams, its overhead items or a TestDay item is missing, so
            // the TestDay rule below then never matches.
            var testDay = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.TestDay)
                              ?.Value ?? 0;
            var today = ruleParams != null ? ruleParams.EventDate ?? DateTimeOffset.UtcNow : DateTimeOffset.UtcNow;

            if (!cow.ConceptionDate.HasValue)
            {
                result.Errors.Add(DCRuleKey.AnimalNotPregnant);
            }

            if (cow.ConceptionDate.HasValue && today < cow.ConceptionDate.Value)
            {
                result.Errors.Add(DCRuleKey.ABDATBeforeCDAT);
            }

            if (Convert.ToInt32(testDay) == TestDaySourceLimit && !cow.DryDate.HasValue &&
                ruleParams.VerifyLactationStatus)
            {
                result.Errors.Add(DCRuleKey.NewLactationNotAllowed);
            }

            if (cow.Male)
            {
                result.Errors.Add(DCRuleKey.AnimalMale);
            }

            return result;
        }
    }
}

/*
 * Validates a cow for the PREG event code. Errors are added when the cow's reproduction code is
 * below Bred or the cow is male. A warning is added when its last heat falls within the rebreed
 * window.
 */
using System;
using System.Linq;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;
using ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class PregEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            // This reads the same DaysBeforeRebred item as OpenEventRuleCheck, but defaults to 15
            // days here.
            var minDaysBetweenAIBredEvents = ruleParams?.OverheadItems?.Items?.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.DaysBeforeRebred)?.Value ?? 15;

            var result = base.Validate(cow, ruleParams);

            if ((int)cow.ReproductionCode < (int)ReproductionCode.Bred)
                result.Errors.Add(DCRuleKey.AnimalNotBred);

            if (cow.Male)
                result.Errors.Add(DCRuleKey.AnimalMale);

            if (cow.DaysSinceLastHeat < Convert.ToInt32(minDaysBetweenAIBredEvents))
                result.Warnings.Add(DCRuleKey.AnimalRecentlyBred);

            return result;
        }
    }
}

/*
 * Validates a cow for the OPEN event code. Errors are added when the cow has a conception date or
 * is male. Warnings are added when its reproduction code is already below Bred or its last heat
 * was recent.
 */
using System;
using System.Linq;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;
using ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class OpenEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            // Defaults to 25 days when the parameters or the item are missing.
            var minDaysBeforeRebred = ruleParams?.OverheadItems?.Items?.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.DaysBeforeRebred)?.Value ?? 25;

            var result = base.Validate(cow, ruleParams);

            if (cow.ConceptionDate.HasValue)
                result.Errors.Add(DCRuleKey.AnimalMiscarried);

            if (cow.Male)
                result.Errors.Add(DCRuleKey.AnimalMale);

            // This relies on the enum's numeric order, where any code below Bred counts as not yet
            // bred.
            if ((int)cow.ReproductionCode < (int)ReproductionCode.Bred)
                result.Warnings.Add(DCRuleKey.AnimalAlreadyOpen);

            // With the default, a last heat 10 days ago gives 10 < 25, which raises the warning.
            if (cow.DaysSinceLastHeat < Convert.ToInt32(minDaysBeforeRebred))
                result.Warnings.Add(DCRuleKey.AnimalRecentlyBred);

            return result;
        }
    }
}

/*
 * Validates a cow for the PREV event code: a male gets an error, and a cow with a conception date
 * gets a warning.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class PrevEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);

            if (cow.Male)
                result.Errors.Add(DCRuleKey.AnimalMale);

            if (cow.ConceptionDate.HasValue)
                result.Warnings.Add(DCRuleKey.AnimalPregnant);

            return result;
        }
    }
}

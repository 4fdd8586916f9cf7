/*
 * Validates a cow for the HEAT event code: it returns the base result plus an error when the cow
 * is male.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class HeatEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);
            if (cow.Male)
                result.Errors.Add(DCRuleKey.AnimalMale);

            return result;
        }
    }
}

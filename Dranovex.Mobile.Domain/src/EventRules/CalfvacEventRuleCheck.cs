/*
 * Runs the base checks and adds a literal MTagAlreadyInUse warning when ruleParams reports that
 * tag in use for the cow's Id.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class CalfvacEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);

            if (ruleParams.IsMTagInUse(cow.Id))
            {
                result.Warnings.Add("MTagAlreadyInUse");
            }

            return result;
        }
    }
}

/*
 * Applies only the base checks, and this event adds no rule of its own.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class CheckEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            return base.Validate(cow, ruleParams);
        }
    }
}

/*
 * Check registered for the OK code; it applies only the base rules and adds none of its own.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules.Helpers;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class OkEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            return base.Validate(cow, ruleParams);
        }
    }
}

/*
 * Check registered for the RechkOk code; it returns the base result unchanged.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class RechkEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            return base.Validate(cow, ruleParams);
        }
    }
}

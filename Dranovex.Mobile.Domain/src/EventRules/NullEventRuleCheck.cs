/*
 * Fallback check that ignores its inputs and returns an empty result with a null id.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class NullEventRuleCheck : EventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            return new EventChangeResult(null);
        }
    }
 }

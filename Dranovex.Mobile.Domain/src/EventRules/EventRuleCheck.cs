/*
 * Base contract: every rule check turns a cow, with optional parameters, into an
 * EventChangeResult.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.EventRules
{
    public abstract class EventRuleCheck
    {
        public abstract EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams = null);
    }
}

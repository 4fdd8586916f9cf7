/*
 * Declares a lookup that turns a rule result and a cow into a message string.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.EventRules
{
    public interface IEventRulesHelper
    {
        string GetSanityCheckRuleMessage(EventChangeResult ruleResult, Cow cow);
    }
}

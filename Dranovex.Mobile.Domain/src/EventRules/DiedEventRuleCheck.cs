/*
 * Applies only the base checks; ruleParams defaults to null, and in that case the base returns an
 * empty result.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class DiedEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams = null)
        {
            return base.Validate(cow, ruleParams);
        }
    }
}

/*
 * Validates a cow for the XID event code: if the single requested new number is already in use, it
 * records that number as NewAnimalId and adds an error.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class XidEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);

            if (ruleParams.IsCowNumberInUse(ruleParams.NewCowNumber))
            {
                result.NewAnimalId = ruleParams.NewCowNumber.ToString();
                result.Errors.Add(DCRuleKey.AnimalIdInUse);
            }

            return result;
        }
    }
}

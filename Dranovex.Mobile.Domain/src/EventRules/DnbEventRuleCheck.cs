/*
 * Checks a do-not-breed event: a pregnant or male animal is an error, and a cow already coded as
 * bred or do-not-breed gets a warning.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;
using ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class DnbEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);

            // Either a conception date or the Pregnant code counts, so the error appears even when
            // only one of them is set.
            if (cow.ConceptionDate.HasValue || cow.ReproductionCode == ReproductionCode.Pregnant)
            {
                result.Errors.Add(DCRuleKey.AnimalPregnant);
            }

            if (cow.Male)
            {
                result.Errors.Add(DCRuleKey.AnimalMale);
            }

            if (cow.ReproductionCode == ReproductionCode.Bred)
            {
                result.Warnings.Add(DCRuleKey.AnimalAlreadyBred);
            }

            if (cow.ReproductionCode == ReproductionCode.DoNotBreed)
            {
                result.Warnings.Add(DCRuleKey.AnimalDoNotBreed);
            }

            return result;
        }
    }
}

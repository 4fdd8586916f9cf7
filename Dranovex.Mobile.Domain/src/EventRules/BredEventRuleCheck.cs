/*
 * Checks a breeding event: after the base checks, a male animal is an error, while youth, a
 * do-not-breed code, an existing conception date or too few days in milk only add warnings.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;
using ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class BredEventRuleCheck : BaseEventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = base.Validate(cow, ruleParams);

            if (cow.Male)
            {
                result.Errors.Add(DCRuleKey.AnimalMale);
            }

            if (cow.AgeInDays < ruleParams.MinimumAgeInDaysBeforeBred)
            {
                result.Warnings.Add(DCRuleKey.AnimalTooYoungBRED);
            }

            if (cow.ReproductionCode == ReproductionCode.DoNotBreed)
            {
                result.Warnings.Add(DCRuleKey.AnimalDoNotBreed);
            }

            if (cow.ConceptionDate.HasValue)
            {
                result.Warnings.Add(DCRuleKey.AnimalPregnant);
            }

            // Zero days in milk or missing overhead items skip this check; with a minimum of 40, a
            // cow at 25 days gets a warning.
            if (cow.DaysInMilk > 0 && ruleParams.OverheadItems != null &&
                cow.DaysInMilk < ruleParams.OverheadItems.MinimumDaysInMilkForBredEntry)
            {
                result.Warnings.Add(DCRuleKey.AnimalFreshened);
            }

            return result;
        }
    }
}

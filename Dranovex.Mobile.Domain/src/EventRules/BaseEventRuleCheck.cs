/*
 * Supplies the checks shared by the event rules: derived checks call Validate first and append
 * their own errors and warnings to the result it returns, which is keyed by the cow number.
 */
using System;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class BaseEventRuleCheck : EventRuleCheck
    {
        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            var result = new EventChangeResult(cow?.CowNumber.ToString() ?? string.Empty);

            // A null cow or null ruleParams yields a result with no errors or warnings.
            if (cow == null || ruleParams == null)
            {
                return result;
            }

            if (ruleParams.EventDate.HasValue)
            {
                // Lactation 0 is compared with the birth date and any other lactation with the
                // fresh date; the comparison is lifted over the nullable EventDate, so a null on
                // either side adds no error.
                if (cow.CurrentLactation == 0)
                {
                    if (ruleParams.EventDate < cow.BirthDate)
                    {
                        result.Errors.Add(DCRuleKey.EDAYBeforeBDAT);
                    }
                }
                else
                {
                    if (ruleParams.EventDate < cow.FreshDate)
                    {
                        result.Errors.Add(DCRuleKey.EDAYBeforeFDAT);
                    }
                }
            }

            if (cow.ArchiveDate.HasValue)
            {
                result.Errors.Add(DCRuleKey.AnimalSoldDied);
            }

            return result;
        }

        protected int GetAgeInMonths(int days)
        {
            // Divides by 30.5 days per month: 45 days gives 1.48 and rounds to 1, while 46 days
            // gives 1.51 and rounds to 2.
            var ageInMonths = (double)days / 61 * 2;

            return (int)Math.Round(ageInMonths, MidpointRounding.AwayFromZero);
        }
    }
}

/*
 * Validates a cow for the DRY event code: it starts from the base result, adds an error for a
 * male, and adds warnings when the cow already has a dry date, has no conception date, or is
 * younger than a minimum age taken from the overhead items. Any exception thrown along the way is
 * caught and becomes a fresh result whose only error is the exception message.
 */
using System;
using System.Linq;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class DryEventRuleCheck : BaseEventRuleCheck
    {
        /// <summary>
        /// Written only by IsParamsValid through TryParse and read straight after it in the same
        /// condition.
        /// </summary>
        private int _minAgeInMonths;

        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            try
            {
                var result = base.Validate(cow, ruleParams);

                if (cow.Male)
                    result.Errors.Add(DCRuleKey.AnimalMale);

                if (cow.DryDate.HasValue)
                    result?.Warnings?.Add(DCRuleKey.AnimalAlreadyDry);

                if (!cow.ConceptionDate.HasValue)
                    result?.Warnings?.Add(DCRuleKey.AnimalNotPregnant);

                // The && short-circuit runs IsParamsValid first, so _minAgeInMonths is set before
                // the comparison; with no usable item, the age warning is skipped.
                if (IsParamsValid(ruleParams) && GetAgeInMonths(cow.AgeInDays) < _minAgeInMonths)
                {
                    result?.CustomMessageParams?.Add(DCRuleKey.AnimalTooYoung, _minAgeInMonths.ToString());
                    result?.Warnings?.Add(DCRuleKey.AnimalTooYoung);
                }

                return result;
            }
            catch (Exception ex)
            {
                // cow may be null here, so the result is labelled with the cow number or an empty
                // string.
                var result = new EventChangeResult(cow?.CowNumber.ToString() ?? string.Empty);
                result.Errors.Add(ex.Message);
                return result;
            }
        }

        private bool IsParamsValid(IEventRuleParams ruleParams)
        {
            if (ruleParams?.OverheadItems == null) return false;
            var value = ruleParams?.OverheadItems?.Items?.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.DryMinAgeInMonths)?.Value;
            if (value == null || string.IsNullOrEmpty(value?.ToString())) return false;
            // A value such as "24" sets the minimum to 24, while a non-numeric value returns
            // false.
            if (!int.TryParse(value?.ToString(), out _minAgeInMonths)) return false;
            return true;
        }
    }
}

/*
 * Validates a cow for the FRESH event code. The base result is kept in a field and returned as is
 * when there are no overhead items. Otherwise SetResult reads seven overhead values, each with a
 * default when its item is missing, and adds errors and warnings to that field. An exception
 * inside SetResult is swallowed, and whatever was added before the throw is returned.
 */
using System;
using System.Linq;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class FreshEventRuleCheck : BaseEventRuleCheck
    {
        /// <summary>
        /// Compared with the TddSrcMethod item; when the two are equal, the not-dry warning fires
        /// even if the WarnAnimalAlreadyMilked flag is off.
        /// </summary>
        private const int TdSrcNewLact = 14;
        /// <summary>
        /// Set at the start of each Validate call and filled in by SetResult.
        /// </summary>
        private EventChangeResult _result;

        public override EventChangeResult Validate(Cow cow, IEventRuleParams ruleParams)
        {
            _result = base.Validate(cow, ruleParams);
            // This return comes before the try block, so without overhead items only the base
            // rules apply.
            if (ruleParams?.OverheadItems == null)
                return _result;

            try
            {
                SetResult(cow, ruleParams);
            }
            catch
            {
                return _result;
            }
            return _result;
        }


        private void SetResult(Cow cow, IEventRuleParams ruleParams)
        {
            // Each item Value is later passed through Convert.ToInt32 or Convert.ToBoolean, so a
            // non-numeric value throws and ends SetResult early.
            var localMaxDaysCarriedCalf = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.MaxDaysOfCarriedCalf)?.Value ?? 260;
            var localMaxDaysFresh = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.MaxDaysFresh)?.Value ?? 300;
            var localDaysOfOpenAfterMilking = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.OpenAfterDays)?.Value ?? 220;
            var minDaysDry = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.MinDaysOfDry)?.Value ?? 30;
            var localDryMinAgeInMonths = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.DryMinAgeInMonths)?.Value ?? 19;
            var localWarnAnimalAlreadyMilked = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.WarnAnimalAlreadyMilked)?.Value ?? false;
            var localTdSrcNewLact = ruleParams?.OverheadItems?.Items.FirstOrDefault(i => i.ItemNumber == OverheadItemNumber.TddSrcMethod)?.Value ?? 0;


            // With the default of 220, DaysInMilk 50 raises the error, while 0 or 221 does not.
            if (cow.DaysInMilk >= 1 && cow.DaysInMilk <= Convert.ToInt32(localDaysOfOpenAfterMilking))
                _result.Errors.Add(DCRuleKey.AnimalMilking);
           
            // Only the first new number found in use is reported, and the loop stops there.
            foreach (int newNum in ruleParams.NewCowNumbers)
            {
                if (ruleParams.IsCowNumberInUse(newNum))
                {
                    
                    _result.Errors.Add(DCRuleKey.AnimalIdInUse);
                    _result.AnimalId = newNum.ToString();   
                    break;
                }
            }

            if (cow.Male)
                _result.Errors.Add(DCRuleKey.AnimalMale);

            // With the defaults, a cow that has carried its calf for 250 or 310 days gets a
            // warning, while one at 280 days does not.
            if (cow.DaysCarriedCalf < Convert.ToInt32(localMaxDaysCarriedCalf) ||
                cow.DaysCarriedCalf > Convert.ToInt32(localMaxDaysFresh))
                _result.Warnings.Add(DCRuleKey.AnimalCarryingCalf);

            if (cow.DaysInMilk < Convert.ToInt32(localDaysOfOpenAfterMilking) && cow.ConceptionDate == null)
                _result.Warnings.Add(DCRuleKey.AnimalAlreadyOpen);

            if (cow.DryDate == null && cow.CurrentLactation > 0 &&
                (Convert.ToBoolean(localWarnAnimalAlreadyMilked) || Convert.ToInt32(localTdSrcNewLact) == TdSrcNewLact))
                _result.Warnings.Add(DCRuleKey.AnimalNotDry);

            // With no dry date, the date subtracts from itself, giving 0 days, so any cow with a
            // lactation also gets the dry-less-than warning. A cow dried 10 days ago against a
            // minimum of 30 also gets it.
            int localDaysDry = (DateTimeOffset.Now - (cow.DryDate ?? DateTimeOffset.Now)).Days;

            if (localDaysDry < Convert.ToInt32(minDaysDry) && cow.CurrentLactation > 0)
            {
                _result.CustomMessageParams.Add(DCRuleKey.AnimalDryLessThan, minDaysDry.ToString());
                _result.Warnings.Add(DCRuleKey.AnimalDryLessThan);
            }
            // The same age rule as DryEventRuleCheck, but with a default minimum of 19 months.
            if (GetAgeInMonths(cow.AgeInDays) < Convert.ToInt32(localDryMinAgeInMonths))
            {
                _result.CustomMessageParams.Add(DCRuleKey.AnimalTooYoung, localDryMinAgeInMonths.ToString());
                _result.Warnings.Add(DCRuleKey.AnimalTooYoung);
            }

        }
    }
}

/*
 * Turns a sanity-check rule result into a localized message for one cow. GetSanityCheckRuleMessage
 * stores the cow in a static field and fills the static message table on first use. It takes the
 * first error as the key, or the first warning when there are no errors, and passes that key to
 * CustomizeMessage, which fills some templates from the cow or from the result. GetErrorMessage
 * reads the same table for status keys, and both static fields are shared by every instance of the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.Helpers
{
    public class EventRulesHelper : IEventRulesHelper 
    {
        /// <summary>
        /// Set by each GetSanityCheckRuleMessage call and read by CustomizeMessage, so it holds the
        /// cow from the latest call, across all instances.
        /// </summary>
        private static Cow _cow;
        /// <summary>
        /// Built on first use by either public method; the resource strings are read once at that
        /// time and kept.
        /// </summary>
        private static Dictionary<string, string> _localizedMessages;

        public string GetSanityCheckRuleMessage(EventChangeResult ruleResult, Cow cow)
        {
            _cow = cow;

            if (_localizedMessages == null)
                _localizedMessages = GetLocalizedMessages();

            // Errors take priority: with one error and two warnings, the error's key is used and
            // the warnings are ignored.
            var messageKey = ruleResult.HasErrors ? ruleResult.Errors.FirstOrDefault() : ruleResult.Warnings.FirstOrDefault();
            var message = CustomizeMessage(messageKey, ruleResult);
            // A null or empty customized message falls back to the result's own GetMessage().
            return !string.IsNullOrEmpty(message) ? message : ruleResult.GetMessage();
        }

        public string GetErrorMessage(string errorKey)
        {
            if (_localizedMessages == null)
                _localizedMessages = GetLocalizedMessages();
            // A key missing from the table gives the generic Failed message instead of throwing.
            return _localizedMessages.ContainsKey(errorKey) ? _localizedMessages[errorKey] : _localizedMessages[ProcessChangesStatus.Failed.ToString()];
        }

        /// <summary>
        /// Every branch indexes the table directly, so a key not added in GetLocalizedMessages
        /// throws KeyNotFoundException. Only the keys tested here get values filled in; any other
        /// key returns its template as is.
        /// </summary>
        private string CustomizeMessage(string messageKey, EventChangeResult result)
        {
            if (messageKey == DCRuleKey.AnimalFreshened)
                return _localizedMessages[messageKey].Replace("DIM", _cow.DaysInMilk.ToString());

            if (messageKey == DCRuleKey.AnimalIdInUse)
                return string.Format(_localizedMessages[messageKey], !string.IsNullOrWhiteSpace(result.NewAnimalId) ? result.NewAnimalId : (!string.IsNullOrWhiteSpace(result.AnimalId) ? result.AnimalId : _cow.CowNumber.ToString()));

            if (messageKey == DCRuleKey.AnimalRecentlyBred)
                return string.Format(_localizedMessages[messageKey], _cow.DaysSinceLastHeat);

            if (messageKey == DCRuleKey.AnimalCarryingCalf)
                return string.Format(_localizedMessages[messageKey], _cow.DaysCarriedCalf);

            if (messageKey == DCRuleKey.AnimalMilking)
                return string.Format(_localizedMessages[messageKey], _cow.DaysInMilk);

            // This branch and the AnimalTooYoung one need the result to carry a parameter under
            // the same key in CustomMessageParams, or the lookup throws.
            if (messageKey == DCRuleKey.AnimalDryLessThan)
                return string.Format(_localizedMessages[messageKey], result.CustomMessageParams[messageKey]);

            if (messageKey == DCRuleKey.AnimalTooYoung)
                return string.Format(_localizedMessages[messageKey], result.CustomMessageParams[messageKey]);
            
            return _localizedMessages[messageKey];
        }

        private Dictionary<string, string> GetLocalizedMessages()
        {
            // ProcessChangesStatus values share the table with rule keys through their enum names,
            // which is how GetErrorMessage finds them. The initializer adds each pair in turn, so
            // a repeated key throws ArgumentException when the table is built.
            return new Dictionary<string, string>
            {
                { DCRuleKey.AnimalAlreadyOpen, LocalizedResources.Sanitycheck_AnimalAlreadyOpen},
                { DCRuleKey.AnimalDoNotBreed, LocalizedResources.Sanitycheck_AnimalDoNotBreed},
                { DCRuleKey.AnimalDry, LocalizedResources.Sanitycheck_AnimalDry},
                { DCRuleKey.AnimalDryLessThan, LocalizedResources.Sanitycheck_AnimalDryLessThan},
                { DCRuleKey.AnimalFreshened, LocalizedResources.Sanitycheck_AnimalFreshened},
                { DCRuleKey.AnimalIdInUse, LocalizedResources.Sanitycheck_AnimalIdInUse},
                { DCRuleKey.AnimalMale, LocalizedResources.Sanitycheck_AnimalMale},
                { DCRuleKey.AnimalMiscarried, LocalizedResources.Sanitycheck_AnimalMiscarried},
                { DCRuleKey.AnimalNotBred, LocalizedResources.Sanitycheck_AnimalNotBred},
                { DCRuleKey.AnimalPregnant, LocalizedResources.Sanitycheck_AnimalPregnant},
                { DCRuleKey.AnimalRecentlyBred, LocalizedResources.Sanitycheck_AnimalRecentlyBred},
                { DCRuleKey.AnimalSoldDied, LocalizedResources.Sanitycheck_AnimalSoldDied},
                { DCRuleKey.AnimalTooYoungBRED, LocalizedResources.Sanitycheck_AnimalTooYoungBred},
                { DCRuleKey.AnimalTooYoung, LocalizedResources.Sanitycheck_AnimalTooYoungFresh},
                { DCRuleKey.BeefWithdrawalNotExpired, LocalizedResources.Sanitycheck_BeefWithdrawalNotExpired},
                { DCRuleKey.DairyNotFound, LocalizedResources.Sanitycheck_DairyNotFound},
                { DCRuleKey.DairyCowNotFound, LocalizedResources.Sanitycheck_DairyCowNotFound},
                { DCRuleKey.EDAYBeforeBDAT, LocalizedResources.Sanitycheck_EDAYBeforeBDAT},
                { DCRuleKey.EDAYBeforeFDAT, LocalizedResources.Sanitycheck_EDAYBeforeFDAT},
                { DCRuleKey.EventMissing, LocalizedResources.Sanitycheck_EventMissing},
                { DCRuleKey.EventStorageFailed, LocalizedResources.Sanitycheck_EventStorageFailed},
                { DCRuleKey.MilkWithdrawalNotExpired, LocalizedResources.Sanitycheck_MilkWithdrawalNotExpired},
                { DCRuleKey.MoveDryToMilkPen, LocalizedResources.Sanitycheck_MoveDryToMilkPen},
                { DCRuleKey.MoveMilkToDryPen, LocalizedResources.Sanitycheck_MoveMilkToDryPen},
                { DCRuleKey.PenDoesNotExist, LocalizedResources.Sanitycheck_PenDoesNotExist},
                { DCRuleKey.AnimalNotPregnant, LocalizedResources.Sanitycheck_AnimalNotPregnant},
                { DCRuleKey.AnimalCarryingCalf, LocalizedResources.Sanitycheck_AnimalCarryingCalf},
                { DCRuleKey.AnimalNotDry, LocalizedResources.Sanitycheck_AnimalNotDry},
                { DCRuleKey.AnimalMilking, LocalizedResources.Sanitycheck_AnimalMilking},
                { DCRuleKey.AnimalAlreadyBred, LocalizedResources.Sanitycheck_AnimalAlreadyBreed},
                { DCRuleKey.AnimalAlreadyDry, LocalizedResources.Sanitycheck_AnimalAlreadyDry},
                { DCRuleKey.ABDATBeforeCDAT, LocalizedResources.Sanitycheck_Animal_ABDATBeforeCDAT},
                { DCRuleKey.NewLactationNotAllowed, LocalizedResources.Sanitycheck_Animal_NewLactationNotAllowed},
                { ProcessChangesStatus.Failed.ToString(), LocalizedResources.Changes_Cannot_Be_Processed_Error},
                { ProcessChangesStatus.NfcAlreadyUsed.ToString(), LocalizedResources.Embryo_Was_Already_Used_Error},
                { ProcessChangesStatus.PartiallySucceeded.ToString(), LocalizedResources.Some_Changes_Cannot_Be_Processed_Error },
                { ProcessChangesStatus.PenAlreadyUsed.ToString(), LocalizedResources.Pen_Was_Already_Used_Error },
                { "MTagAlreadyInUse", LocalizedResources.Sanitycheck_AlreadyTagged },
                { DCRuleKey.MTagNotSet, LocalizedResources.Sanitycheck_NotSet }
            };
        }

    }
}

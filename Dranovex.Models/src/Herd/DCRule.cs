/*
 * Maps each data-check rule key to the user-facing message shown when that rule fails. Messages
 * containing {0} are templates for string.Format with one value, such as a day count, a month
 * count, an event name or an item. The rest are fixed text used as they are.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Herd
{
    public static class DCRule
    {
        /// <summary>
        /// The collection initializer calls Add for each pair during type initialization, so two
        /// keys with equal values would throw and make the whole type unusable through
        /// TypeInitializationException. The field is public and static, so every caller shares the
        /// same dictionary. Reading an absent key through the indexer throws KeyNotFoundException,
        /// so TryGetValue suits keys that may not be listed. The pairs need not follow any order. A
        /// caller formatting a template must pass at least one argument, or string.Format throws
        /// FormatException.
        /// </summary>
        public static Dictionary<string, string> Messages = new Dictionary<string, string>
        {
            { DCRuleKey.ABDATBeforeCDAT, "Abortion date is before conception date" },
            { DCRuleKey.AnimalAlreadyBred, "This animal is already bred" },
            { DCRuleKey.AnimalAlreadyDry, "This animal is already dry" },
            { DCRuleKey.AnimalAlreadyInPen, "This animal is already in destination pen" },
            { DCRuleKey.AnimalAlreadyOpen, "This animal is already open" },
            { DCRuleKey.AnimalCarryingCalf, "Animal has carried calf {0} days" },
            { DCRuleKey.AnimalDoNotBreed, "This animal is do not breed" },
            { DCRuleKey.AnimalDry, "This animal is dry" },
            { DCRuleKey.AnimalDryLessThan, "This animal has been dry <{0} days" },
            { DCRuleKey.AnimalFreshened, "This animal freshened {0} days ago" },
            { DCRuleKey.AnimalIdInUse, "{0} already assigned" },
            { DCRuleKey.AnimalIdRequired, "Animal ID is required" },
            { DCRuleKey.AnimalMale, "This animal is male" },
            { DCRuleKey.AnimalMaleError, "Animal is male, {0} event entry is prohibited" },
            { DCRuleKey.AnimalMilking, "This animal is {0} DIM" },
            { DCRuleKey.AnimalMiscarried, "Animal is pregnant; use ABORT" },
            { DCRuleKey.AnimalNotBred, "Animal is not bred; use PREV" },
            { DCRuleKey.AnimalNotDry, "This animal is not dry" },
            { DCRuleKey.AnimalNotPregnant, "This animal is not pregnant" },
            { DCRuleKey.AnimalOpen, "This animal is open" },
            { DCRuleKey.AnimalPregnant, "This animal is pregnant" },
            { DCRuleKey.AnimalRecentlyBred, "Animal bred {0} days ago" },
            { DCRuleKey.AnimalSoldDied, "This animal is sold/died" },
            { DCRuleKey.AnimalTooYoungBRED, "This animal is younger than the minimum waiting period of {0} days" },
            { DCRuleKey.AnimalTooYoung, "This animal is <{0} months old" },
            { DCRuleKey.BeefWithdrawalNotExpired, "Beef withdrawal has not expired" },
            { DCRuleKey.DairyNotFound, "Dairy not found" },
            { DCRuleKey.DairyCowNotFound, "Dairy cow not found" },
            { DCRuleKey.DuplicateCalfIdFound, "Duplicate calf ID found" },
            { DCRuleKey.DuplicateEvent, "Duplicate {0} event...entry prohibited" },
            { DCRuleKey.EDAYBeforeBDAT, "Event date is before birth date" },
            { DCRuleKey.EDAYBeforeFDAT, "Event date is before fresh date" },
            { DCRuleKey.EventMissing, "Event definition missing" },
            { DCRuleKey.EventStorageFailed, "Event storage failed" },
            { DCRuleKey.FreshTableItemReadOnly, "Item in fresh configuration cannot be updated: {0}" },
            { DCRuleKey.FreshTableItemUndefined, "Item definition referenced in fresh configuration missing: {0}" },
            { DCRuleKey.HerdChangeStorageFailed, "Herd change storage failed" },
            { DCRuleKey.InvalidNewLactation, "A lactation must be specified" },
            { DCRuleKey.InvalidReproductionCode, "Invalid reproduction code" },
            { DCRuleKey.MilkWithdrawalNotExpired, "Milk withdrawal has not expired" },
            { DCRuleKey.MoveDryToMilkPen, "Animal is dry, but moving to milking pen" },
            { DCRuleKey.MoveMilkToDryPen, "Animal is not dry, but moving to dry pen" },
            { DCRuleKey.MTagMissing, "Calf vaccination tag missing" },
            { DCRuleKey.MTagNotSet, "Calf vaccination tag not set" },
            { DCRuleKey.NewLactationNotAllowed, "Animal not dry; new lactation cannot be started" },
            { DCRuleKey.PenDoesNotExist, "Pen does not exist" },
            { DCRuleKey.ProtocolEnrollmentFailed, "Protocol enrollment failed" },
            { DCRuleKey.StandardEventStorageFailed, "Standard event storage failed" },
            { DCRuleKey.ProtocolWrongAnimalType, "The Animal does not conform the protocol's animal type: Cow or Heifer" },
            { DCRuleKey.ProtocolAlreadyEnrolled, "The Animal is currently enrolled in a reproductive protocol" },
            { DCRuleKey.ProtocolNotReproduction, "Not a reproduction protocol" },
            { DCRuleKey.EventMissingInvalidEDAY, "Event Item EDAY is missing or invalid" },
            { DCRuleKey.OvsynchEventValidationRequiredTaskFailed, "Validation error in OVSYNCH event, as the related protocol has required task(s) in the past" }
        };
    }
}

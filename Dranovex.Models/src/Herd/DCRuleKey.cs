/*
 * Defines a fixed set of rule keys as public static string fields. Each field holds an upper-case,
 * underscore-joined code that names an outcome or failure when checking herd data, such as an
 * animal's breeding state, a duplicate or missing event, a storage failure, a pen move or a
 * protocol enrollment problem. The class holds no instance state, so code reads the keys through
 * the type name and passes or compares their string values.
 */
namespace Dranovex.Models.Herd
{
	/// <summary>
	/// The public constructor creates an object with nothing in it; every key is a static field
	/// reached through the class name.
	/// </summary>
	public class DCRuleKey
	{
		public DCRuleKey() { }

		/// <summary>
		/// Most values spell the field name in upper case with words joined by underscores, so
		/// ABDATBeforeCDAT becomes ABDAT_BEFORE_CDAT. The string value, not the field name, is what
		/// leaves this class, so editing a value changes the key every consumer sees.
		/// </summary>
		public static string ABDATBeforeCDAT = "ABDAT_BEFORE_CDAT";
		public static string AnimalAlreadyBred = "ANIMAL_ALREADY_BRED";
		public static string AnimalAlreadyDry = "ANIMAL_ALREADY_DRY";
		public static string AnimalAlreadyInPen = "ANIMAL_ALREADY_IN_PEN";
		public static string AnimalAlreadyOpen = "ANIMAL_ALREADY_OPEN";
		public static string AnimalCarryingCalf = "ANIMAL_CARRYING_CALF";
		public static string AnimalDoNotBreed = "ANIMAL_DO_NOT_BREED";
		public static string AnimalDry = "ANIMAL_DRY";
		public static string AnimalDryLessThan = "ANIMAL_DRY_LESS_THAN";
		public static string AnimalFreshened = "ANIMAL_FRESHENED";
		public static string AnimalIdInUse = "ANIMAL_ID_IN_USE";
		public static string AnimalIdRequired = "ANIMAL_ID_REQUIRED";
		public static string AnimalMale = "ANIMAL_MALE";
		public static string AnimalMaleError = "ANIMAL_MALE_ERROR";
		public static string AnimalMilking = "ANIMAL_MILKING";
		public static string AnimalMiscarried = "ANIMAL_MISCARRIED";
		public static string AnimalNotBred = "ANIMAL_NOT_BRED";
		public static string AnimalNotDry = "ANIMAL_NOT_DRY";
		public static string AnimalNotPregnant = "ANIMAL_NOT_PREGNANT";
		public static string AnimalOpen = "ANIMAL_OPEN";
		public static string AnimalPregnant = "ANIMAL_PREGNANT";
		public static string AnimalRecentlyBred = "ANIMAL_RECENTLY_BRED";
		public static string AnimalSoldDied = "ANIMAL_SOLD_DIED";
		public static string AnimalTooYoungBRED = "ANIMAL_TOO_YOUNG_BRED";
		public static string AnimalTooYoung = "ANIMAL_TOO_YOUNG";
		public static string BeefWithdrawalNotExpired = "BEEF_WITHDRAWAL_NOT_EXPIRED";
		public static string DairyNotFound = "DAIRY_NOT_FOUND";
		public static string DairyCowNotFound = "DAIRY_COW_NOT_FOUND";
		public static string DuplicateCalfIdFound = "DUPLICATE_CALF_ID_FOUND";
		public static string DuplicateEvent = "DUPLICATE_EVENT";
		public static string EDAYBeforeBDAT = "EDAY_BEFORE_BDAT";
		public static string EDAYBeforeFDAT = "EDAY_BEFORE_FDAT";
		public static string EventMissing = "EVENT_MISSING";
		public static string EventStorageFailed = "EVENT_STORAGE_FAILED";
		public static string FreshTableItemReadOnly = "FRESH_TABLE_ITEM_READ_ONLY";
		public static string FreshTableItemUndefined = "FRESH_TABLE_ITEM_UNDEFINED";
		public static string HerdChangeStorageFailed = "HERD_CHANGE_STORAGE_FAILED";
		public static string InvalidConstraint = "INVALID_CONSTRAINT";
		public static string InvalidNewLactation = "INVALID_NEW_LACTATION";
		public static string InvalidReproductionCode = "INVALID_REPRODUCTION_CODE";
		public static string MilkWithdrawalNotExpired = "MILK_WITHDRAWAL_NOT_EXPIRED";
		/// <summary>
		/// These two keep the direction of the pen move but drop the Pen suffix from their values,
		/// giving MOVE_DRY_TO_MILK and MOVE_MILK_TO_DRY.
		/// </summary>
		public static string MoveDryToMilkPen = "MOVE_DRY_TO_MILK";
		public static string MoveMilkToDryPen = "MOVE_MILK_TO_DRY";
		public static string MTagMissing = "MTAG_MISSING";
		public static string MTagNotSet = "MTAG_NOT_SET";
		public static string NewLactationNotAllowed = "NEW_LACTATION_NOT_ALLOWED";
		public static string PenDoesNotExist = "PEN_DOES_NOT_EXIST";
		public static string ProtocolEnrollmentFailed = "PROTOCOL_ENROLLMENT_FAILED";
		public static string StandardEventStorageFailed = "STANDARD_EVENT_STORAGE_FAILED";
		public static string ProtocolWrongAnimalType = "PROTOCOL_WRONG_ANIMAL_TYPE";
		public static string ProtocolAlreadyEnrolled = "PROTOCOL_ALREADY_ENROLLED";
		public static string ProtocolNotReproduction = "PROTOCOL_NOT_REPRODUCTION";
		/// <summary>
		/// Several values begin with another key's value, as EVENT_MISSING with
		/// EVENT_MISSING_INVALID_EDAY, ANIMAL_DRY with ANIMAL_DRY_LESS_THAN and ANIMAL_MALE with
		/// ANIMAL_MALE_ERROR, so keys must be compared whole and not by prefix.
		/// </summary>
		public static string EventMissingInvalidEDAY = "EVENT_MISSING_INVALID_EDAY";
        public static string OvsynchEventValidationRequiredTaskFailed = "OVSYNCH_EVENT_VALIDATION_REQUIRED_TASK_FAILED";
    }
}

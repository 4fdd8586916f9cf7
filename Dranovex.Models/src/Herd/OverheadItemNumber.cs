/*
 * Numbers of farm-wide settings: configuration at 1 to 9, hidden values at 12 and 13, feature
 * settings from 14, and later blocks at 1000 and 1100.
 */
namespace Dranovex.Models.Herd
{
    public enum OverheadItemNumber {
		#region Header Block
		None = 0,

		#region Farm Configuration Section

		HerdCode,
		DairyName,
		TestDaySource,
		Parlor,
		DotIdFactor,
		ReverseDotId,
		Quarters,
		InternationalIdFormat,
		/// <summary>
		/// TimeZone is set to 9, the same value it would take implicitly; 10 and 11 have no name.
		/// </summary>
		TimeZone = 9,

		#region Not Shown in UI
		LastReceiveDate = 12,
		HerdAverageMilk,
		#endregion
		#endregion

		#region Feature Settings Section

		/// <summary>
		/// Members from here to DairyCowIdentityProperty are implicit, 14 to 45, so inserting one
		/// shifts every later number.
		/// </summary>
		CowCardPageOrder = 14,
		CowCardTestDayOrder,
		SireDisplayValue,
		TimesMilked,
		VoluntaryWaitingPeriod,
		MinimumDaysDryBeforeFresh,
		MinimumAgeInMonthsBeforeFresh,
		MinimumAgeInMonthsBeforeBred,
		AlertOnFreshWhenNotDry,
		MinimumDaysInMilkBeforeFresh,
		MinimumDaysCarriedCalfBeforeFresh,
		MaximumDaysCarriedCalfBeforeFresh,
		MinimumDaysInMilkOpenCowInFresh,
		MinimumDaysCarriedCalfForAbortStartingNewLactation,
		MinimumDaysSinceLastHeatForPregnancyEntry,
		MinimumDaysInMilkForBredEntry,
		ScannableIds,
		AssignableIds,
		Language,
		HospitalListEventCodes,
		DefaultBreed,
		DefaultSpeciesType,
		MatingStrategyPreference,
		MinimumDaysCarriedCalfBeforeCloseUpCow,
		MinimumDaysCarriedCalfBeforeCloseUpHeifer,
		MinimumDaysCarriedCalfToDry,
		LowMilkAlertThreshold,
		HeifersNotBredAgeThreshold,
		HeifersNotPregnantAgeThreshold,
		HighSomaticCellCountThreshold,
		#endregion
		#endregion
		/// <summary>
		/// Outside the regions, DefaultPen is 44 and DairyCowIdentityProperty is 45.
		/// </summary>
		DefaultPen,
		DairyCowIdentityProperty,

		#region Out of Date Section
		CreateMoveEventOnPenCorrection = 1000,
		CleanupThresholdInDays,
		#endregion
		/// <summary>
		/// CalfInfo through MinDaysOfDry take 1100 to 1109 explicitly.
		/// </summary>
		CalfInfo = 1100,
		DryMinAgeInMonths = 1101,
		MaxDaysOfCarriedCalf = 1102,
		MaxDaysFresh = 1103,
		OpenAfterDays = 1104,
		WarnAnimalAlreadyMilked = 1105,
		DaysBeforeRebred = 1106,
		TddSrcMethod = 1107,
		TestDay = 1108,
		MinDaysOfDry = 1109,
	}
}

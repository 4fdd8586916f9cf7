/*
 * Maps domain enums to localized display text, with each method switching from an enum value to a
 * LocalizedResources string. Fallbacks differ by method. Dairy types and chart axes fall back to
 * Misc_Undefined, cow types and statuses fall back to null, and the option enums fall back to an
 * empty string. Callers must handle each of these.
 */
using Dranovex.Mobile.Application.Graphs;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.Extensions
{
	public static class EnumExtensions
	{
		/// <summary>
		/// Milk producers, heifer growers and calf ranches get their own names; any other value
		/// reads as undefined.
		/// </summary>
		public static string ToDescriptiveName(this DairyType dairyType) 
        {
            switch(dairyType)
            {
                case DairyType.MilkProducer: return LocalizedResources.Dairy_MilkProducer;
                case DairyType.HeiferGrower: return LocalizedResources.Dairy_HeiferGrower;
                case DairyType.CalfRanch: return LocalizedResources.Dairy_CalfRanch;
                default:
                    return LocalizedResources.Misc_Undefined;
            }
        }

        /// <summary>
        /// Names the measure on a test-day chart axis. ProjectedMilkProduction is shown with the
        /// Herd_MatureEquivalent text.
        /// </summary>
        public static string ToDescriptiveName(this TestDaysChartDefinition.Axis axisType)
        {
            switch (axisType)
            {
                case TestDaysChartDefinition.Axis.Milk: return LocalizedResources.Herd_Milk;
                case TestDaysChartDefinition.Axis.FatPercentage: return LocalizedResources.Herd_FatPercentage;
                case TestDaysChartDefinition.Axis.ProteinPercentage: return LocalizedResources.Herd_ProteinPercentage;
                case TestDaysChartDefinition.Axis.FatCorrectedMilk: return LocalizedResources.Herd_FatCorrectedMilk;
                case TestDaysChartDefinition.Axis.ProjectedMilkProduction: return LocalizedResources.Herd_MatureEquivalent;
                case TestDaysChartDefinition.Axis.RelativeValue: return LocalizedResources.Herd_RelativeValue;
                case TestDaysChartDefinition.Axis.SomaticCellCountLinearScore: return LocalizedResources.Herd_SCCLinearScore;
                case TestDaysChartDefinition.Axis.MilkUreaNitrogen: return LocalizedResources.Herd_MilkUreaNitrogen;
                default:
                    return LocalizedResources.Misc_Undefined;
            }
        }
        /// <summary>
        /// Adult cows, calves, heifers and bulls have labels; an unlisted type returns null.
        /// </summary>
        public static string ToDescriptiveString(this CowType cowType)
        {
            switch (cowType)
            {
                case CowType.Cow: return LocalizedResources.Cow_Adult;
                case CowType.Calf: return LocalizedResources.Cow_Calf;
                case CowType.Heifer: return LocalizedResources.Cow_Heifer;
                case CowType.Bull: return LocalizedResources.Cow_Bull;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Several statuses share a label: Active and Healthy both read as alive, and Sold and
        /// SoldSoon both read as sold. Unlisted values return null.
        /// </summary>
        public static string ToDescriptiveString(this CowStatus cowStatus)
        {
            switch (cowStatus)
            {
                case CowStatus.Active: return LocalizedResources.Cow_Alive;
                case CowStatus.Dead: return LocalizedResources.Cow_Dead;
                case CowStatus.Sold: return LocalizedResources.Cow_Sold;
                case CowStatus.SoldSoon: return LocalizedResources.Cow_Sold;
                case CowStatus.Healthy: return LocalizedResources.Cow_Alive;
                default:
                    return null;
            }
        }
		/// <summary>
		/// Labels the Always, EightHours and Daily PIN settings; any other value gives an empty
		/// string.
		/// </summary>
		public static string ToDescription(this PinSettings setting)
		{
			switch (setting)
			{
				case PinSettings.Always:
					return LocalizedResources.Account_Pin_Always;
				case PinSettings.EightHours:
					return LocalizedResources.Account_Pin_8hours;
				case PinSettings.Daily:
					return LocalizedResources.Account_Pin_Daily;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Only Male and Female have labels; any other value gives an empty string.
		/// </summary>
		public static string ToDescription(this GenderOptions setting)
		{
			switch (setting)
			{
				case GenderOptions.Male:
					return LocalizedResources.Calf_Entry_Male;
				case GenderOptions.Female:
					return LocalizedResources.Calf_Entry_Female;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Only ChooseNewCdd has a label, so every other CDatOptions value shows as empty.
		/// </summary>
		public static string ToDescription(this CDatOptions setting)
		{
			switch (setting)
			{
				case CDatOptions.ChooseNewCdd:
					return LocalizedResources.ConceptionDate_Choose_New_DCC;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Only NewEmbryo has a label; other values give an empty string.
		/// </summary>
		public static string ToDescription(this EmbryoOptions setting)
		{
			switch (setting)
			{
				case EmbryoOptions.NewEmbryo:
					return LocalizedResources.EmbryoSelection_New_Embryo;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Only NewAnimal has a label; other values give an empty string.
		/// </summary>
		public static string ToDescription(this HerdOptions setting)
		{
			switch (setting)
			{
				case HerdOptions.NewAnimal:
					return LocalizedResources.HerdSection_New_Animal;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Labels Alive, AliveAndSold and Dead with the calf-entry status texts; other values give
		/// an empty string.
		/// </summary>
		public static string ToDescription(this StatusOptions setting)
		{
			switch (setting)
			{
				case StatusOptions.Alive:
					return LocalizedResources.Calf_Entry_Status_Alive;
				case StatusOptions.AliveAndSold:
					return LocalizedResources.Calf_Entry_Status_AliveAndSold;
				case StatusOptions.Dead:
					return LocalizedResources.Calf_Entry_Status_Dead;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Labels AllTaskTypes, TimedAI, Treatment and Other with the task-entry texts; other
		/// values give an empty string.
		/// </summary>
		public static string ToDescription(this TaskTypeOptions setting)
		{
			switch (setting)
			{
				case TaskTypeOptions.AllTaskTypes:
					return LocalizedResources.Task_Entry_TaskType_AllTaskTypes;
				case TaskTypeOptions.TimedAI:
					return LocalizedResources.Task_Entry_TaskType_TimedAI;
                case TaskTypeOptions.Treatment:
                    return LocalizedResources.Task_Entry_TaskType_Treatment;
				case TaskTypeOptions.Other:
					return LocalizedResources.Task_Entry_TaskType_Other;
                default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Labels the all, reproduction and other protocol types; unlisted values give an empty
		/// string.
		/// </summary>
		public static string ToDescription(this ProtocolTypeOptions setting)
		{
			switch (setting)
			{
				case ProtocolTypeOptions.AllProtocolTypes:
					return LocalizedResources.Task_Entry_ProtocolType_All;
				case ProtocolTypeOptions.Reproduction:
					return LocalizedResources.Task_Entry_ProtocolType_Reproduction;
				case ProtocolTypeOptions.Other:
					return LocalizedResources.Task_Entry_ProtocolType_Other;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Labels the all, completed and skipped task-status choices; unlisted values give an empty
		/// string.
		/// </summary>
		public static string ToDescription(this TaskStatusOptions setting)
		{
			switch (setting)
			{
				case TaskStatusOptions.AllTaskStatus:
					return LocalizedResources.Task_Entry_TaskStatus_All;
				case TaskStatusOptions.Completed:
					return LocalizedResources.Task_Entry_TaskStatus_Completed;
				case TaskStatusOptions.Skipped:
					return LocalizedResources.Task_Entry_TaskStatus_Skipped;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Labels whether overdue tasks are included or excluded; unlisted values give an empty
		/// string.
		/// </summary>
		public static string ToDescription(this TaskOverdueOptions setting)
		{
			switch (setting)
			{
				case TaskOverdueOptions.IncludeOverdue:
					return LocalizedResources.Task_Entry_Overdue_Include;
				case TaskOverdueOptions.ExcludeOverdue:
					return LocalizedResources.Task_Entry_Overdue_Exclude;
				default:
					return string.Empty;
			}
		}
	}
}

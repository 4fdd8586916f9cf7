/*
 * Backs a date picker that writes the chosen date to one of three targets, checked in order: an
 * add-animal item, the item entry being edited, or the current event. Prepare must run first,
 * because it stores the EventChoiceSelection and copies its title, constraint and item number into
 * the view model. SelectDateCommand converts the date and reads the current dairy, cow, event,
 * list and user from the navigation service. For event-date items it also runs the event rules and
 * may show a warning dialog, then records an ItemChangeData and closes the picker.
 */
using MvvmCross.Commands;
using NodaTime;
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;

namespace Dranovex.Mobile.Application.ViewModels
{
	public class DatePickerViewModel : BaseViewModel<EventChoiceSelection>
	{
		/// <summary>
		/// Used as the fallback cow id when there is no current cow, and as the reset value for
		/// NewCowNumber.
		/// </summary>
		private const int DefaultCowNumber = 0;
		private readonly IBatchEntryService _batchEntryService;
		private readonly IEventRuleParams _eventRuleParams;
		private readonly IEventRulesHelper _eventRulesHelper;
		private readonly IHerdService _herdService;
		private EventChoiceSelection Options { get; set; }

		public DatePickerViewModel(
			IMorpheusNavigationService navigationService,
			IBatchEntryService batchEntryService,
			IEventRuleParams eventRuleParams,
			IEventRulesHelper eventRulesHelper,
			IHerdService herdService)
		{
			SelectDateCommand = new MvxAsyncCommand<DateTime>(SelectDateCommandExecute);
			DismissPickerCommand = new MvxAsyncCommand(DismissPickerCommandExecuteAsync);
			NavigationService = navigationService;
			_batchEntryService = batchEntryService;
			_eventRuleParams = eventRuleParams;
			_eventRulesHelper = eventRulesHelper;
			_herdService = herdService;
		}

		public override void Prepare(EventChoiceSelection parameter)
		{
			Options = parameter;
			ItemName = parameter.Title;
			Constraint = parameter.Constraint;
			ItemNumber = parameter.ItemNumber;
			// For the event-date item the upper bound is moved to the current moment, which caps
			// the selectable range at now.
			if (Constraint != null && ItemNumber == StandardItemNumber.EDAY)
			{
				Constraint.MaximumValue = DateTimeOffset.Now; //Override Max value for current to current date only
			}
		}

		public string ItemName { get; set; }
		public StandardItemNumber ItemNumber { get; set; }
		public ItemConstraints Constraint { get; set; }
		public IMvxAsyncCommand<DateTime> SelectDateCommand { get; set; }
		public IMvxCommand DismissPickerCommand { get; set; }

		private async Task SelectDateCommandExecute(DateTime date)
		{
			// DateTime to DateTimeOffset uses offset zero for Utc kinds and the device's local
			// offset otherwise.
			var currentValue = ((DateTimeOffset)date);

			if (Options.AddAnimalItem != null)
			{
				Options.AddAnimalItem.DisplayValue = currentValue.ToString(UserViewModel.ShortDateFormat);
				// The display text keeps the locally converted date, while the stored value is
				// that date read in the dairy's time zone and then turned into UTC.
				var dairyTimeZone = new Models.TimeZone.TimeZoneHelper(NavigationService.CurrentDairy?.TimeZone?.ToString());
				var selectedDateInDairyTimeZone = dairyTimeZone.GetZonedDate(currentValue);
				Options.AddAnimalItem.Value = selectedDateInDairyTimeZone.ToUniversalTime();
			}
			else if (NavigationService.CurrentItemEntry != null)
			{
				var currentItem = NavigationService.CurrentItemEntry.CowItem;
				currentItem.DisplayValue = Instant.FromDateTimeOffset(date).InZone(NavigationService.CurrentDairy.TimeZone)
					.ToDateTimeOffset().ToString(UserViewModel.ShortDateFormat);
				var itemChange = GetItemChange(currentValue);
				// A missing cow or dairy summary gives 0 rather than an exception.
				itemChange.CowId = NavigationService.CurrentCow?.Cow.Id ?? DefaultCowNumber;
				itemChange.DairyId = NavigationService.CurrentDairySummary?.Id ?? 0;
				itemChange.DisplayValue = date.ToString(UserViewModel.ShortDateFormat);
				NavigationService.CurrentItemEntry.RawValue = itemChange;
				NavigationService.CurrentItemEntry.IsEdited = true;
			}
			else
			{
				var cow = NavigationService.CurrentCow.Cow;
				_eventRuleParams.NewCowNumber = DefaultCowNumber;
				if (ItemNumber == StandardItemNumber.EDAY)
				{
					var dairyTimeZone = new Models.TimeZone.TimeZoneHelper(NavigationService.CurrentDairy?.TimeZone?.ToString());
					// Reassigning currentValue means the ItemChangeData built later holds the
					// dairy-zoned date, not the raw picked one.
					_eventRuleParams.EventDate = currentValue = Instant.FromDateTimeOffset(date)
						.InZone(NavigationService.CurrentDairy.TimeZone).ToDateTimeOffset();
					// If the rules report errors and the user does not choose the primary action,
					// the method returns before Close, so the picker stays open and nothing is
					// written.
					var ruleResult = EventRuleCheckContext.Validate((StandardEventCode)NavigationService.CurrentEvent.EventCode, NavigationService.CurrentCow.Cow, _eventRuleParams);
					ruleResult.AnimalId = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
					var shouldBeContinued = await ShowEventEntryWarning(ruleResult);
					if (!shouldBeContinued) return;
				}
				// For the event date item, the raw picked date is set on the event before the
				// calf-item check, so it is set on both paths.
				if (ItemNumber == StandardItemNumber.EDAY)
					NavigationService.CurrentEvent.EventDate = date;
				// Calf items take the raw date and close at once, so no ItemChangeData is recorded
				// for them.
				if (Options.CalfItem != null)
				{
					Options.CalfItem.DisplayValue = date.ToString(UserViewModel.ShortDateFormat);
					Options.CalfItem.Value = date;
					await NavigationService.Navigation.Close(this);
					return;
				}
				var itemChange = GetItemChange(currentValue);
				// Removing the first earlier item with the same number lets the new change replace
				// it instead of sitting beside it.
				var itemToRemove = NavigationService.CurrentEvent.Items
					.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);
				if (itemToRemove != null)
					NavigationService.CurrentEvent.Items.Remove(itemToRemove);
				// Options.Index must point at an existing cell, and that cell's title shows the
				// picked date.
				NavigationService.CurrentEvent.Cells[Options.Index].Title = date.ToString(UserViewModel.ShortDateFormat);
				// AddEventItemChange is always called, because it is evaluated first. The item is
				// re-added only if that call returns true or the picker came from the female,
				// pregnancy or search work list or the cow card; otherwise the old item stays
				// removed.
				if (_batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id,
						NavigationService.CurrentUser.User.Id, itemChange) ||
					NavigationService.CurrentList?.ListType == WorklistType.FemaleWorkList ||
					NavigationService.CurrentList?.ListType == WorklistType.PregnancyWorkList ||
					NavigationService.CurrentList?.ListType == WorklistType.SearchWorkList ||
					NavigationService.AddEventFromCowcard)
					NavigationService.CurrentEvent.Items.Add(itemChange);
			}

			await NavigationService.Navigation.Close(this);
		}

		private async Task DismissPickerCommandExecuteAsync()
		{
			await NavigationService.Navigation.Close(this);
		}

		/// <summary>
		/// Fills only the item, entry and value fields; only the item-entry path adds cow and dairy
		/// ids afterwards.
		/// </summary>
		private ItemChangeData GetItemChange(DateTimeOffset value)
		{
			return new ItemChangeData
			{
				ItemNumber = (int)Options.ItemNumber,
				EntryType = Options.Type,
				ValueType = Options.ValueType,
				Value = value
			};
		}

		/// <summary>
		/// Returns true straight away when there are no rule errors; otherwise only the primary
		/// action in the dialog continues, and any other choice cancels.
		/// </summary>
		private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
		{
			if (!ruleResult.HasErrors) return true;
			var dialogParameters = new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);

			var selectedAction = await NavigationService.Navigation
				.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters);

			return selectedAction == MorpheusDialogViewModel.UserAction.PrimaryAction;
		}
	}
}

/*
 * Drives a picker screen that lists the choices for one event item and applies the picked choice
 * back to whatever opened it. Prepare builds the option rows from the EventChoiceSelection
 * parameter, keeps the full set in _allOptions and mirrors the current rows into the bound Options
 * collection, which the filter text narrows. Picking a row follows one branch, checked in order:
 * tag assignment for electronic-ID items, protocol pen, add-animal item, an item entry held by the
 * navigation service, calf item, or else an event item change that first goes through the event
 * rules. Most branches end by closing this view model, and rule warnings are shown in a dialog
 * built by EventSanityCheckDialogParameters before the change is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Settings;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Notifications;
using Xamarin.Essentials;

using System.Windows.Input;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;


namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// Takes an EventChoiceSelection as its navigation parameter and holds it in _eventItem, which
    /// nearly every member reads. SubTitle and the commands dereference it without a null check, so
    /// Prepare has to run before they are used.
    /// </summary>
    public class EventOptionsViewModel : BaseViewModel<EventChoiceSelection>
    {
        private const int OPTIONS_NUMBER_TO_ENABLE_SEARCH = 25;
        private const int NewLactationOption=1;
        private const string EmptyValue="-";
        private const int NotificationTimeInMilliseconds = 2000;
        private const int EIDLength = 15;
        /// <summary>
        /// Built once in the constructor, so every filter change goes through the same wrapper
        /// around OnSearch with its 50 ms interval.
        /// </summary>
        private readonly Action<string> _debouncedSearch;
        private readonly IBatchEntryService _batchEntryService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IHerdService _herdService;
        private readonly INetworkHelper _networkHelper;
        private readonly IEventRulesHelper _eventRulesHelper;
        private readonly INotificationHelper _notificationHelper;
        private EventChoiceSelection _eventItem;

        /// <summary>
        /// _options holds the rows last pushed to Options. _allOptions keeps the set built in
        /// Prepare, so each search starts from that set.
        /// </summary>
        private IList<OptionItemViewModel> _options = new List<OptionItemViewModel>();
        private string _optionNameFilter = string.Empty;
        private IList<OptionItemViewModel> _allOptions = new List<OptionItemViewModel>();

        public EventOptionsViewModel(IMorpheusNavigationService navigationService,
            IBatchEntryService batchEntryService,
            IEventRuleParams eventRuleParams,
            IHerdService herdService,
            INetworkHelper networkHelper,
            INotificationHelper notificationHelper,
            IEventRulesHelper eventRulesHelper)
        {
            NavigationService = navigationService;
            _batchEntryService = batchEntryService;
            _eventRuleParams = eventRuleParams;
            _herdService = herdService;
            _networkHelper = networkHelper;
            _notificationHelper = notificationHelper;
            _eventRulesHelper = eventRulesHelper;
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectOptionCommand = new MvxAsyncCommand<OptionItemViewModel>(SelectOptionCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
            Options = new MorpheusObservableCollection<OptionItemViewModel>();

            _debouncedSearch = Helpers.TaskExtensions.Debounce<string>(OnSearch, 50);
        }

        public override void Prepare(EventChoiceSelection parameter)
        {
            // Stored before the try so that the catch block and later members can still read the
            // selection if building the options fails.
            _eventItem = parameter;

            try
            {
                // Electronic-ID items list the cows supplied on the selection instead of its
                // option items. Each row carries a prefilled ItemChangeData with the current dairy
                // and cow ids, which SelectOptionCommandExecuteAsync later completes and saves.
                if (_eventItem.ValueType == Dranovex.Models.Herd.ItemValueType.Eid)
                {


                    foreach (var cow in _eventItem.CowItems)
                    {
                        _options.Add(new OptionRFidItemViewModel
                        {
                           ValueDisplay = cow.Name,
                           Value = cow.DisplayValue,
                           AdditionalInfo = cow.DisplayValue,
                           ShowAdditionalInfo = true,
                           ChangeData = new ItemChangeData
                              {
                                DisplayValue=cow.DisplayValue,
                                  ItemNumber =cow.ItemNumber,
                                  ValueType = _eventItem.ValueType,
                                  Value = cow.Value,
                                  DairyId = NavigationService.CurrentDairySummary.Id,
                                  CowId = NavigationService.CurrentCow.Cow.Id
                              }
                        });

                    }
                }else if (NavigationService.CurrentEvent.StandardEventCode == StandardEventCode.AddAnimal &&
                         parameter.ItemNumber == StandardItemNumber.RC)
                {
                    // For the RC item of an add-animal event, every option is kept when the event
                    // has a dry date. Without one, the option whose value parses to 6 is dropped.
                    // A null or non-integer value makes int.Parse throw, which lands in the catch
                    // below and gives the unfiltered list.
                    _options = parameter.OptionItems.Select(x => new OptionItemViewModel
                    {
                        ValueDisplay = x.Label,
                        Value = x.Value,
                        AdditionalInfo = x.Value.ToString(),
                        ShowAdditionalInfo = true
                    }).Where(r =>
                      NavigationService.CurrentEvent.DryDate.HasValue
                      || (!NavigationService.CurrentEvent.DryDate.HasValue && !(int.Parse(r.Value?.ToString()) == 6))
                        ).ToList();

                }
                else
                {
                    
                    _options = parameter.OptionItems.Select(x => new OptionItemViewModel
                    {
                        ValueDisplay = x.Label,
                        Value = x.Value,
                        AdditionalInfo = x.Value.ToString(),
                        ShowAdditionalInfo = true
                    }).ToList();
                }

                
            }
            catch (Exception e)
            {
               
                // Fallback after any failure above: the plain list built from the option items,
                // with the exception logged through the tracker.
                _options = parameter.OptionItems.Select(x => new OptionItemViewModel
                {
                    ValueDisplay = x.Label,
                    Value = x.Value,
                    AdditionalInfo = x.Value.ToString(),
                    ShowAdditionalInfo = true
                }).ToList();
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }

            // Both fields point to the same list here. Later searches assign new lists to _options
            // and leave _allOptions as the unfiltered base.
            _allOptions = _options;
            Options.ReplaceWith(_options);

            HintValue = GetHintValueFromStandardItemNumber(_eventItem.ItemNumber);

        }

        public override void ViewAppeared()
        {
            // When the navigation service flags that this screen should not be shown, it is closed
            // as soon as it appears.
            if (NavigationService.AvoidShow)
                NavigationService.Navigation.Close(this);

            base.ViewAppeared();
        }

        /// <summary>
        /// Breed items get their own search hint, and every other item number uses the general herd
        /// hint.
        /// </summary>
        private string GetHintValueFromStandardItemNumber(StandardItemNumber itemNumber)
        {
            switch (itemNumber)
            {
                case StandardItemNumber.CBRD:
                    return LocalizedResources.Event_Entry_Breed_Search_Hint;
               default:
                   return  LocalizedResources.Herd_Search_Hint;
                    
            }

        }

        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand<OptionItemViewModel> SelectOptionCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }

        public MvxObservableCollection<OptionItemViewModel> Options { get; set; }

        /// <summary>
        /// Computed from the rows currently shown: 24 rows hide the bar and 25 show it.
        /// </summary>
        public bool ShowSearchBar => Options.Count >= OPTIONS_NUMBER_TO_ENABLE_SEARCH;

        public string Title => _eventItem?.Title;
        /// <summary>
        /// Uses the selection's own subtitle when it is set. Otherwise, electronic-ID items show
        /// the assign text formatted with the current cow's identifying value, looked up through
        /// the herd index, and all other items show the generic options text.
        /// </summary>
        public string SubTitle => _eventItem.SubTitle ?? (_eventItem.ValueType == Dranovex.Models.Herd.ItemValueType.Eid?
                                                          string.Format(LocalizedResources.RfId_AssignSubTitle, GetIdentifyValue(
                                                                                                                                _herdService.GetCowFromIndex(
                                                                                                                                                             NavigationService
                                                                                                                                                                 .CurrentCow
                                                                                                                                                                 .Cow
                                                                                                                                                                 .Id))):LocalizedResources.Event_Entry_Item_Options);

        public string OptionNameFilter
        {
            get { return _optionNameFilter; }
            set
            {
                // Skipping an unchanged value avoids a redundant property notification and a
                // repeated search.
                if (_optionNameFilter == value)
                {
                    return;
                }

                _optionNameFilter = value;
                RaisePropertyChanged(() => OptionNameFilter);
                // The search is started on a worker thread through the debounced delegate. The
                // resulting task is handed to UnwrapExceptionOnMainThread with the view model's
                // dispatcher.
                Task.Run(() => _debouncedSearch(value)).UnwrapExceptionOnMainThread(AsyncDispatcher);
            }
        }

        public string HintValue { get; private set; }

        private async Task BackCommandExecuteAsync()
        {
           
           
           // Closes first and waits briefly before navigating, so the cow search opens after this
           // screen has gone. RunFlowForAssignTag is set before that navigation, and only for
           // electronic-ID items.
           await NavigationService.Navigation.Close(this);
           await Task.Delay(100);
           if (_eventItem.ValueType==Dranovex.Models.Herd.ItemValueType.Eid)
           {
               NavigationService.RunFlowForAssignTag = true;
               await NavigationService.Navigation.Navigate<CowSearchViewModel>();
           }



        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Returns without opening anything when there is no connection. The help address comes
            // from the current configuration settings.
            if (!_networkHelper.CheckConnection(true)) { return; }

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }

        private async Task SelectOptionCommandExecuteAsync(OptionItemViewModel option)
        {
            // Tag assignment. The cast further down relies on the rows built in the electronic-ID
            // branch of Prepare.
            if (_eventItem.ValueType == Dranovex.Models.Herd.ItemValueType.Eid)
            {
                // A row value other than "-" asks for confirmation first. The secondary action is
                // the Yes answer, so any other dialog result returns without saving.
                if(!option.Value.Equals(EmptyValue)) {
                  var dialogParameters =  new MorpheusDialogParameters(){
                        Title = LocalizedResources.RfId_OverrideInformationTitle,
                        Description = string.Format(LocalizedResources.RfId_OverrideInformationMessage,option.ValueDisplay,option.Value,NavigationService.ElectronicId),
                        PrimaryActionText = LocalizedResources.Misc_No.ToUpper(),
                        SecondaryActionText = LocalizedResources.Misc_Yes.ToUpper(),
                        PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction,
                    };

                    
                   bool overrideConfirmed = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) == MorpheusDialogViewModel.UserAction.SecondaryAction;
                    if (overrideConfirmed)
                    {
                        await NavigationService.Navigation.Close(this);
                        await Task.Delay(150);
                    }
                    else { return; }
                
                
                }

                var selectedItem =((OptionRFidItemViewModel)option).ChangeData;
                // The electronic ID held by the navigation service replaces both the value and the
                // display value of the prefilled change.
                selectedItem.Value = NavigationService.ElectronicId;
                selectedItem.DisplayValue = NavigationService.ElectronicId;

                // The save is attempted only when the ID is exactly 15 characters long. A null or
                // differently sized ID short-circuits to false and takes the error path without
                // calling the herd service.
                var result = NavigationService.ElectronicId?.Length==EIDLength && await _herdService.SetCowItemAsync(NavigationService.CurrentDairySummary.Id,
                                                                                  NavigationService.CurrentCow.Cow.Id, selectedItem);;


                // On success the message stays up for two seconds, then the screen closes and the
                // tag flow continues. On failure the screen closes after the error message.
                if (result)
                {
                    _notificationHelper.ShowSuccessMessageNofification(LocalizedResources.Misc_Item_Edited_Successfully);
                    await Task.Delay(2000);
                    await NavigationService.Navigation.Close(this);
                    await Task.Delay(150);
                    await NavigationService.ContinueFlowAfterTagAssignation();
                }
                else
                {
                    _notificationHelper.ShowErrorNotification(LocalizedResources.Misc_Item_Edited_Error);
                    await Task.Delay(2000);
                    await NavigationService.Navigation.Close(this);


                }


                return;

            }


            // The remaining branches are tried in order, and only the first that applies runs:
            // protocol item, add-animal item, current item entry, calf item, then a rule-checked
            // event change.
            if (_eventItem.ProtocolItem != null)
            {
                // The pen number comes from TryGetUlong. A value that does not parse gives
                // ulong.MaxValue, which the int cast turns into -1 in the default unchecked
                // context.
                NavigationService.CurrentEvent.CurrentProtocol.PenNumber = (int)TryGetUlong(option.Value);
                _eventItem.ProtocolItem.GoToPen = option.Value.ToString();
             
                // With details, the protocol detail screen opens on top of this one. Otherwise
                // this screen closes and, after a short pause, the protocol flow is closed for the
                // chosen pen.
                if (_eventItem.ProtocolItem.HasDetails)
                {
                    await NavigationService.Navigation.Navigate<Protocols.ProtocolDetailViewModel,object>(_eventItem.ProtocolItem);
                    
        
                }
                else
                {
                    await NavigationService.Navigation.Close(this);
                    await Task.Delay(150);
                    await NavigationService.CloseProtocolFlowAfterPenSelection(_eventItem.ProtocolItem);

                }
               

            }
            else if (_eventItem.AddAnimalItem != null)
            {
                // For DID and SID items the display text is AdditionalInfo, which is the option
                // value as a string, rather than the label. All other items show the label.
                _eventItem.AddAnimalItem.DisplayValue = _eventItem.ItemNumber == StandardItemNumber.DID || _eventItem.ItemNumber == StandardItemNumber.SID ? option.AdditionalInfo : option.ValueDisplay;
                _eventItem.AddAnimalItem.Value = option.Value;
                await NavigationService.Navigation.Close(this);
            }
            else if (NavigationService.CurrentItemEntry != null)
            {
                // Builds the change from the entry's own item definition rather than from the
                // selection, then stamps the cow and dairy ids. It stores the change as the
                // entry's raw value and flags the entry as edited, and nothing is saved here.
                NavigationService.CurrentItemEntry.CowItem.DisplayValue = option.Value.ToString();
                var item = GetItemChange(NavigationService.CurrentItemEntry.ItemDefinition.EntryType,
                                         (StandardItemNumber) NavigationService.CurrentItemEntry.ItemDefinition.ItemNumber,
                                         NavigationService.CurrentItemEntry.ItemDefinition.ValueType, option.Value);
                item.CowId = NavigationService.CurrentCow.Cow.Id;
                item.DairyId = NavigationService.CurrentDairySummary.Id;
                item.DisplayValue = option.Value.ToString();
                NavigationService.CurrentItemEntry.RawValue = item;
                NavigationService.CurrentItemEntry.IsEdited = true;
                await NavigationService.Navigation.Close(this);

            }
            else if (_eventItem.CalfItem != null)
            {
                _eventItem.CalfItem.DisplayValue = option.ValueDisplay;
                _eventItem.CalfItem.Value = option.Value;
                await NavigationService.Navigation.Close(this);
            }
            else
            {
                // For milking items, the chosen value is matched to a pen number so the rule
                // parameters know whether it is a milking or a dry pen. No match, including an
                // unparsable value, clears both flags.
                if (_eventItem.Type == ItemEntryType.Milking)
                {
                    var pen = _batchEntryService.GetPens().FirstOrDefault(p => p.PenNumber == TryGetUlong(option.Value));
                    _eventRuleParams.IsMilkingPen = pen?.IsMilkingPen ?? false;
                    _eventRuleParams.IsDryPen = pen?.IsDryPen ?? false;
                }

                var cow = await _herdService.FetchCowAsync(NavigationService.CurrentDairy.Model.Id, NavigationService.CurrentEvent.DairyCowId);
                var stdEventCode = (StandardEventCode) NavigationService.CurrentEvent.EventCode;

                // Rules are checked against the event code only for a milking item in a milking
                // event or for the STAT item in an add-animal event. Any other combination passes
                // 0.
                var eventType = (_eventItem.Type == ItemEntryType.Milking && stdEventCode == StandardEventCode.Milking)
                                || (_eventItem.ItemNumber == StandardItemNumber.STAT && stdEventCode == StandardEventCode.AddAnimal)
                    ? stdEventCode
                    : 0;

                // Lactation status is verified only when the STAT item of an add-animal event is
                // set to option 1. Because of the short-circuit, the value is parsed only in that
                // case.
                _eventRuleParams.VerifyLactationStatus = (_eventItem.ItemNumber == StandardItemNumber.STAT && stdEventCode == StandardEventCode.AddAnimal &&(int.Parse(option.Value.ToString())) == NewLactationOption);
                _eventRuleParams.EventDate = NavigationService.CurrentEvent.EventDate;
                // A ready result is saved at once. Otherwise the warning dialog decides whether it
                // is saved.
                var ruleResult = EventRuleCheckContext.Validate(eventType, cow, _eventRuleParams);
                ruleResult.AnimalId = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
                if (ruleResult.ReadyToProcess)
                    await AddEventItem(option);
                else
                    await ShowEventEntryWarning(ruleResult, option);
            }
        }

        /// <summary>
        /// Saves the change through the batch entry service, then mirrors it into the current event
        /// so the event screen shows the pick.
        /// </summary>
        private async Task AddEventItem(OptionItemViewModel option)
        {
            var itemChange = GetItemChange(_eventItem.Type, _eventItem.ItemNumber, _eventItem.ValueType, option.Value);

            bool currentEvent;

            var saveResult = _batchEntryService.AddEventItemChange(
                NavigationService.CurrentEvent.DairyCowId,
                NavigationService.CurrentEvent.EventCode,
                NavigationService.CurrentDairySummary.Id,
                NavigationService.CurrentUser.User.Id,
                itemChange);

            // A failed save still updates the current event when the entry came from the cow card
            // or the current list is a sort, batch or calving list. Otherwise only the screen
            // closes.
            if (!saveResult)
            {
                currentEvent = NavigationService.AddEventFromCowcard
                    || (NavigationService?.CurrentList?.ListType == WorklistType.SortList
                    || NavigationService?.CurrentList?.ListType == WorklistType.BatchList
                    || NavigationService?.CurrentList?.ListType == WorklistType.CalvingList);
            }
            else
            {
                currentEvent = true;
            }

            if (currentEvent)
            {
                // Removing any change with the same item number means a repeated pick for one item
                // replaces the earlier change instead of adding another. The cell at the
                // selection's index then shows the option label.
                var existingChange = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);
                if (existingChange != null)
                    NavigationService.CurrentEvent.Items.Remove(existingChange);

                NavigationService.CurrentEvent.Items.Add(itemChange);
                NavigationService.CurrentEvent.Cells[_eventItem.Index].Title = option.ValueDisplay;
            }

            await NavigationService.Navigation.Close(this);
        }

        private ulong TryGetUlong(Object input)
        {
            // Parses the value's string form. For example, "12" gives 12, while "A" gives
            // ulong.MaxValue.
            return ulong.TryParse(input.ToString(), out var converted) ? converted : ulong.MaxValue;
        }

        /// <summary>
        /// Only the primary action lets the change through, and any other dialog result returns
        /// without saving. The add flag, true by default, lets the dialog be shown without saving
        /// afterwards.
        /// </summary>
        private async Task ShowEventEntryWarning(EventChangeResult ruleResult, OptionItemViewModel option, bool add = true)
        {
            var dialogParameters = new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);

            var canProceed = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) == MorpheusDialogViewModel.UserAction.PrimaryAction;

            if (!canProceed)
                return;

            await Task.Delay(100);
            if (add)
            {
                await AddEventItem(option);
            }
        }

        /// <summary>
        /// Carries only the item number, entry type, value type and value. Callers add the cow,
        /// dairy or display fields they need.
        /// </summary>
        private ItemChangeData GetItemChange(ItemEntryType entryType, StandardItemNumber itemNumber, ItemValueType valueType, Object value)
        {
            return new ItemChangeData
            {
                ItemNumber = (int)itemNumber,
                EntryType = entryType,
                ValueType = valueType,
                Value = value
            };
        }

        private void OnSearch(string filterBy)
        {
            // An empty filter rebuilds the rows from the selection's option items rather than
            // reusing _allOptions.
            if (string.IsNullOrEmpty(filterBy))
            {
                _options = _eventItem.OptionItems.Select(x => new OptionItemViewModel
                {
                    ValueDisplay = x.Label,
                    Value = x.Value,
                    AdditionalInfo = x.Value.ToString(),
                    ShowAdditionalInfo = true
                }).ToList();
                Options.ReplaceWith(_options);
            }
            else
            {
                // Each search filters the full set of options built in Prepare, not the list
                // already shown.
                _options = _allOptions.Where(x => x.ValueDisplay.ToUpper().Contains(OptionNameFilter.ToUpper())).ToList();
                Options.ReplaceWith(_options);
            }
        }
    }

    /// <summary>
    /// Builds the sanity-check dialog for a rule result. The title reads as error or warning for
    /// the animal id, the message comes from the rules helper, and the Continue text is set only
    /// when the result has no errors.
    /// </summary>
    public class EventSanityCheckDialogParameters : MorpheusDialogParameters
    {
        public EventSanityCheckDialogParameters(EventChangeResult ruleResult, IMorpheusNavigationService navigationService, IEventRulesHelper helper)
        {
            Title = (ruleResult.HasErrors ? LocalizedResources.Misc_Error : LocalizedResources.Misc_Warning) + " " + LocalizedResources.Misc_For + " " + ruleResult.AnimalId;
            Description = helper.GetSanityCheckRuleMessage(ruleResult, navigationService.CurrentCow.Cow);
            PrimaryActionText = !ruleResult.HasErrors ? LocalizedResources.Credential_Continue: null;
            SecondaryActionText = LocalizedResources.Misc_Dont_Add;
            // Don't-add is both the secondary and the preferred action.
            PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction;
        }

        /// <summary>
        /// Writes the parsed new cow number into the current cow before building the same dialog,
        /// so the helper's message sees that number. A non-numeric value makes int.Parse throw
        /// before any dialog field is set.
        /// </summary>
        public EventSanityCheckDialogParameters(EventChangeResult ruleResult, IMorpheusNavigationService navigationService, IEventRulesHelper helper, string newCowNumber)
        {
            navigationService.CurrentCow.Cow.CowNumber = int.Parse(newCowNumber);
            Title = (ruleResult.HasErrors ? LocalizedResources.Misc_Error : LocalizedResources.Misc_Warning) + " " + LocalizedResources.Misc_For + " " + ruleResult.AnimalId;
            Description = helper.GetSanityCheckRuleMessage(ruleResult, navigationService.CurrentCow.Cow);
            PrimaryActionText = !ruleResult.HasErrors ? LocalizedResources.Credential_Continue: null;
            SecondaryActionText = LocalizedResources.Misc_Dont_Add;
            PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
    }
}

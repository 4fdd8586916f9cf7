/*
 * Runs the edit dialog for one batch-entry item and writes the value typed into its
 * DialogInputParameters back to whichever target the navigation service or the parameters point
 * to. The shared navigation service supplies the current item entry, event, cow, dairy, user and
 * worklist. The secondary action checks these in turn and updates a cow item entry, a CDat option,
 * an event's stored item changes, or a calf or add-animal item. New cow numbers are first
 * validated against the FRESH event rules, and a failure opens a warning or error dialog instead
 * of saving. Closing reports the chosen UserAction to the caller.
 */
using System;
using MvvmCross.Navigation;
using Dranovex.Mobile.Application.Navigation;
using MvvmCross.ViewModels;
using System.Globalization;
using System.Threading.Tasks;
using MvvmCross.Commands;
using System.Windows.Input;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Models.Herd;
using System.Linq;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class EditEntryDialogViewModel : MvxViewModel<DialogInputParameters, EditEntryDialogViewModel.UserAction>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IBatchEntryService _batchEntryService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;

        public EditEntryDialogViewModel(
            IMorpheusNavigationService navigationService,
            IBatchEntryService batchEntryService,
            IEventRuleParams eventRuleParams,
            IEventRulesHelper eventRulesHelper)
        {
            _navigationService = navigationService;
            // Only the back command exists from construction; the primary and secondary commands
            // are created in Prepare, so they are null until a parameter is supplied.
            BackActionCommand = new MvxAsyncCommand(BackActionCommandExecute);
            _batchEntryService = batchEntryService;
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;
        }

        #region ViewModel properties
        public DialogInputParameters Configuration { get; private set; }

        public ICommand PrimaryActionCommand { get; private set; }

        public ICommand SecondaryActionCommand { get; private set; }
        
        public ICommand BackActionCommand { get; }


        public UserAction SelectedAction { get; private set; }

        public bool EnableNumericKeyboard { get; set; }
        
        #endregion
        
        public override void Prepare(DialogInputParameters parameter)
        {
            Configuration = parameter;
            // Any change on the parameter object, such as a new ShowError or Description,
            // re-raises Configuration so bindings on this view model refresh.
            Configuration.PropertyChanged += DialogEntryOnPropertyChanged;
            // Only Integer items get the numeric keyboard; Float items keep the regular one.
            EnableNumericKeyboard = Configuration.ValueType == ItemValueType.Integer;
            PrimaryActionCommand = new MvxAsyncCommand(PrimaryActionCommandExecute);
            SecondaryActionCommand = new MvxAsyncCommand(SecondaryActionCommandExecute);
        }
        
        public override async void ViewDisappeared()
        {
            base.ViewDisappeared();

            ((MvxNotifyPropertyChanged)_navigationService.AddEventViewModelInstance)?.RaiseAllPropertiesChanged();
            ((MvxNotifyPropertyChanged)_navigationService.VetlistAddEventViewModelInstance)?.RaiseAllPropertiesChanged();
        }

        private async Task PrimaryActionCommandExecute()
        {
            // The primary action saves nothing; it only closes with PrimaryAction.
            SelectedAction = UserAction.PrimaryAction;
            await CloseAsync();
        }

        private async Task SecondaryActionCommandExecute()
        {
            // When a cow item entry is being edited, the value goes into that entry's RawValue as
            // an ItemChangeData tagged with the current cow and dairy, and IsEdited marks it; no
            // batch-entry service call is made on this path.
            if (_navigationService.CurrentItemEntry != null)
            {
                if (Configuration?.CDatOptionItem != null)
                    Configuration.CDatOptionItem.DisplayValue = Configuration.Description;

                _navigationService.CurrentItemEntry.CowItem.DisplayValue = Configuration.Description;

                var itemChange = GetItemChange(Configuration.Description);

                itemChange.CowId = _navigationService.CurrentCow.Cow.Id;
                itemChange.DairyId = _navigationService.CurrentDairySummary.Id;
                itemChange.DisplayValue = Configuration.Description;

                _navigationService.CurrentItemEntry.RawValue = itemChange;

                _navigationService.CurrentItemEntry.IsEdited = true;

                SelectedAction = UserAction.SecondaryAction;
                await CloseAsync();
                return;
            }

            // Without a current item entry, a CDat option only has its displayed value updated
            // before the dialog closes.
            if (Configuration?.CDatOptionItem != null)
            {
                Configuration.CDatOptionItem.DisplayValue = Configuration.Description;
                SelectedAction = UserAction.SecondaryAction;
                await CloseAsync();
                return;
            }

            if (Configuration.CalfItem == null && Configuration.AddAnimalItem == null)
            {
                // A non-empty integer NewCowNumber is checked against the FRESH event rules using
                // a blank Cow before anything is stored.
                if (!string.IsNullOrEmpty(Configuration.Description) &&
                    Configuration.ItemNumber == StandardItemNumber.NewCowNumber &&
                    Configuration.ValueType == ItemValueType.Integer)
                {
                    _eventRuleParams.NewCowNumber = int.Parse(Configuration.Description);
                    EventChangeResult ruleResult =
                        EventRuleCheckContext.Validate(StandardEventCode.FRESH, new Cow(), _eventRuleParams);

                    if (!ruleResult.ReadyToProcess)
                    {
                        // On a rule failure this dialog closes without a UserAction and the
                        // sanity-check warning is shown for the current event's animal; nothing is
                        // saved.
                        await _navigationService.Navigation.Close(this);
                        ruleResult.AnimalId = _navigationService.CurrentEvent.DisplayIdentityNumber;
                        await ShowEventEntryWarning(ruleResult);
                        return;
                    }
                }

                var currentCell = _navigationService.CurrentEvent.Cells[Configuration.ItemIndex];

                var itemChange = GetItemChange(Configuration.Description);

                // Drops the first in-memory item with the same item number, so the event holds the
                // new value in place of the old one.
                var item = _navigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);
                if (item != null)
                    _navigationService.CurrentEvent.Items.Remove(item);

                currentCell.Title = Configuration.Description;

                //If entry is empty then remove it from the event entry items
                if (Configuration.Description.Length == 0)
                {
                    // Clearing the text deletes the stored change through the batch-entry service,
                    // keyed by cow, event code, dairy, user and item number, after the in-memory
                    // item was already removed above.
                    _batchEntryService.RemoveEventItemChange(_navigationService.CurrentEvent.DairyCowId,
                        _navigationService.CurrentEvent.EventCode,
                        _navigationService.CurrentDairySummary.Id,
                        _navigationService.CurrentUser.User.Id,
                        itemChange.ItemNumber);
                    SelectedAction = UserAction.SecondaryAction;
                    await CloseAsync();
                    return;
                }

                // The service call always runs because it is the left operand. If the service
                // returns false, the item is still added to the event's in-memory list when the
                // current worklist is Breeder, Veterinary or ProvenResults, or when the event was
                // opened from the cow card.
                if (_batchEntryService.AddEventItemChange(_navigationService.CurrentEvent.DairyCowId,
                        _navigationService.CurrentEvent.EventCode,
                        _navigationService.CurrentDairySummary.Id,
                        _navigationService.CurrentUser.User.Id,
                        itemChange) || _navigationService?.CurrentList?.ListType == WorklistType.Breeder ||
                                         _navigationService?.CurrentList?.ListType == WorklistType.Veterinary ||
                                         _navigationService?.CurrentList?.ListType == WorklistType.ProvenResults ||
                                        _navigationService.AddEventFromCowcard
                        )
                    _navigationService.CurrentEvent.Items.Add(itemChange);
            }
            else
            {
                // For calf and add-animal items, the new number must pass both the FRESH rules and
                // the service's calf-ID availability check for the current event code, which is 0
                // when there is no current event.
                if (!string.IsNullOrEmpty(Configuration.Description) &&
                    Configuration.ItemNumber == StandardItemNumber.NewCowNumber &&
                    Configuration.ValueType == ItemValueType.Integer)
                {
                    _eventRuleParams.NewCowNumber = int.Parse(Configuration.Description);
                    EventChangeResult ruleResult =
                        EventRuleCheckContext.Validate(StandardEventCode.FRESH, new Cow(), _eventRuleParams);

                        if(!_batchEntryService.CalfIdAvalaible(_navigationService.CurrentEvent?.EventCode ??0, _navigationService.CurrentDairySummary.Id, _navigationService.CurrentUser.User.Id, Configuration.Description) || !ruleResult.ReadyToProcess) {
                            var dialogParameters = new MorpheusDialogParameters()
                            {
                                Title = _navigationService.CurrentEvent != null ?
                                    $"{LocalizedResources.Misc_Error} {LocalizedResources.Misc_For} {_navigationService.CurrentEvent.DisplayIdentityNumber}" :
                                    $"{LocalizedResources.Misc_Error} {LocalizedResources.Misc_For} {Configuration.Description}",
                                Description = string.Format(LocalizedResources.Sanitycheck_AnimalIdInUse,
                                    Configuration.Description),
                                PrimaryActionText = string.Empty,
                                SecondaryActionText = LocalizedResources.Misc_Dont_Add
                            };

                            // Choosing the error dialog's secondary action, the only one given a
                            // label, closes this dialog without a result; any other choice leaves
                            // it open so the number can be changed.
                            var canProceed = await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) == MorpheusDialogViewModel.UserAction.SecondaryAction;

                            if (canProceed)
                                await _navigationService.Navigation.Close(this);

                            return;
                        }
                }

                if (Configuration?.CalfItem != null)
                {
                    // The calf item gets the raw text for display and a typed Value: an int or
                    // decimal for numeric types, left unchanged when the text is empty, and the
                    // string itself otherwise.
                    Configuration.CalfItem.DisplayValue = Configuration.Description;
                    switch (Configuration.ValueType)
                    {
                    case ItemValueType.Integer:
                        if (!string.IsNullOrEmpty(Configuration.Description))
                            Configuration.CalfItem.Value = int.Parse(Configuration.Description);
                        break;
                    case ItemValueType.Float:
                        if (!string.IsNullOrEmpty(Configuration.Description))
                            Configuration.CalfItem.Value = decimal.Parse(Configuration.Description, CultureInfo.InvariantCulture);
                        break;
                    default:
                        Configuration.CalfItem.Value = Configuration.Description;
                        break;
                    }
                    // Closes without a UserAction, unlike the other successful paths.
                    await _navigationService.Navigation.Close(this);
                    return;
                }
                
                // Reached only when no calf item is set, so a parameter carrying both items
                // updates just the calf item; the conversion matches the calf case.
                if (Configuration?.AddAnimalItem != null)
                {
                    Configuration.AddAnimalItem.DisplayValue = Configuration.Description;
                    switch (Configuration.ValueType)
                    {
                        case ItemValueType.Integer:
                            if (!string.IsNullOrEmpty(Configuration.Description))
                                Configuration.AddAnimalItem.Value = int.Parse(Configuration.Description);
                            break;
                        case ItemValueType.Float:
                            if (!string.IsNullOrEmpty(Configuration.Description))
                                Configuration.AddAnimalItem.Value = decimal.Parse(Configuration.Description, CultureInfo.InvariantCulture);
                            break;
                        default:
                            Configuration.AddAnimalItem.Value = Configuration.Description;
                            break;
                    }
                    await _navigationService.Navigation.Close(this);
                    return;
                }
            }

            // Reached after the event path has stored its item change.
            SelectedAction = UserAction.SecondaryAction;
            await CloseAsync();
        }

        private async Task BackActionCommandExecute()
        {
            SelectedAction = UserAction.BackAction;
            await CloseAsync();
        }

        private async Task CloseAsync()
        {
            // Passes SelectedAction as the navigation result, so a caller awaiting Navigate
            // receives the action that was chosen.
            await _navigationService.Navigation.Close(this, SelectedAction);
        }
        
        /// <summary>
        /// Builds the change record from the configured item number and types; for example, a Float
        /// item with "3.5" gets Value 3.5m, while empty Integer or Float text leaves Value unset.
        /// </summary>
        private ItemChangeData GetItemChange(object value)
        {
            ItemChangeData item = new ItemChangeData
            {
                ItemNumber = (int)Configuration.ItemNumber,
                EntryType = Configuration.EntryType,
                ValueType = Configuration.ValueType
            };

            switch (Configuration.ValueType)
            {
                case ItemValueType.Integer:
                    if (!string.IsNullOrEmpty(value.ToString()))
                        item.Value = int.Parse(value.ToString());
                    break;
                case ItemValueType.Float:
                    if (!string.IsNullOrEmpty(value.ToString())) 
                        item.Value = decimal.Parse(value.ToString(), CultureInfo.InvariantCulture);
                    break;
                default:
                    item.Value = value;
                    break;
            }
            return item;
        }
        
        private void DialogEntryOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(() => Configuration);
        }

        private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
        {
            // Shows the sanity-check dialog for a failed rule result and reports whether its
            // primary action was picked; in that case this view model is closed again after a 100
            // ms pause.
            var dialogParameters = new EventSanityCheckDialogParameters(ruleResult,
                _navigationService,
                _eventRulesHelper,
                Configuration.Description);
            var canProceed = 
                (await _navigationService.Navigation.Navigate<MorpheusDialogViewModel,
                        MorpheusDialogParameters,
                        MorpheusDialogViewModel.UserAction>(dialogParameters)) ==
                MorpheusDialogViewModel.UserAction.PrimaryAction;

            await Task.Delay(100);

            if (canProceed)
                await _navigationService.Navigation.Close(this);

            return canProceed;
        }

        public enum UserAction
        {
            /// <summary>
            /// Default value of SelectedAction until one of the commands runs.
            /// </summary>
            NotSet,
            BackAction,
            PrimaryAction,
            SecondaryAction
        }
    }
}

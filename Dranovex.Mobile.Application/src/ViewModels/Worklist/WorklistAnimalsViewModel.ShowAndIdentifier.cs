/*
 * Drives the worklist animals screen through its first appearance, its vet event picker,
 * tag-driven identifier assignment and the search filtering for this partial view model. AfterShow
 * does its setup once per instance. With write access it subscribes the tag-assignment and
 * Bluetooth scan handlers, and on vet lists it calls SetupEvents to fill EventsOptions. A tag
 * assigned while this page is current either starts a search or, through
 * UpdateSelectedAnimalIdentifier, is saved onto the selected animal, which then moves into this
 * pen and gets a follow-up that depends on the list type. GetAnimalsAsync turns a page of CowIndex
 * records into view models on a background task and filters them by the active identifier.
 */
using Microsoft.VisualStudio.Threading;
using MvvmCross.Commands;
using System;
using System.Linq;
using Dranovex.Mobile.Application.Core.ViewModels;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Services.Services.Sterility;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Actions;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.Services;
using Dranovex.Mobile.Data.Entities;
using System.Collections.Generic;
using Dranovex.Mobile.Data.Responses;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        /// <summary>
        /// Declared async void, so callers cannot await it and it reports failures only through the
        /// tracker. The definition with standard item number 83 picks the cow item whose value is
        /// passed to GetVetCodesAsync. Without a selected animal or a matching item, no lookup is
        /// made.
        /// </summary>
        async void SetupEvents() {
            EventsDefinitions = _batchEntryService.LoadEventDefinitions();
            var cowDefinition = _itemDefinitions.FirstOrDefault(x => x.StandardItemNumber == 83);
            var currentVetCode = SelectedAnimal?.WorklistCow.Items.FirstOrDefault(xy => xy.Itemdefinition == cowDefinition?.Id);
            try {
                var vetCode = currentVetCode != null ? await RunSafe(() => _vetService.GetVetCodesAsync(currentVetCode.Value)) : null;
                // On vet lists the codes come from the protocol codes the server assigned to this
                // animal on the current list. Otherwise they come from the EventCodes of the
                // looked-up vet code, or are null when there was none.
                var events = NavigationService.CurrentList.ListType == WorklistType.VetList ?
                    (await RunSafe(() => _worklistService.GetAssignedProtocolVetCodes(_dairyId,NavigationService.CurrentList.Id,SelectedAnimal.WorklistCow.AnimalMasterId)))
                     : vetCode?.EventCodes;
                // Each code is resolved against the ReproCodes definitions, and codes with no
                // definition are dropped, while the order of the list is kept. For example, codes
                // [A, B] where only B is defined give a single option for B.
                EventsOptions.ReplaceWith(events.Select(x => EventsDefinitions.ReproCodes.FirstOrDefault(cx => cx.EventCode == x)).Where(x => x != null)
                    .Select(e => new EventEntryItemViewModel(){EventName = e.EventName, Eventtype = e.EventType, EventCode = e.EventCode, Vaccine = e.Vaccine}).ToList());
            }
            catch(Exception e) {
                // Any failure while building the options leaves the list empty rather than partly
                // filled.
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                EventsOptions.Clear();
            }

            // Kept as a separate try so the trailing entry is still added after the first block
            // failed and cleared the list.
            try {
                // The trailing entry reads "Other" when real options exist and "Select" when the
                // list is empty, so the picker always has at least one entry.
                var currentEvent = new EventEntryItemViewModel() { IsOther = true, EventName = EventsOptions.Any() ? LocalizedResources.Vetlist_Other : LocalizedResources.Vetlist_Select};

                EventsOptions.Add(currentEvent);
                // Notified explicitly because the visibility properties below are derived from
                // EventsOptions and are not raised on their own.
                await RaisePropertyChanged(nameof(EventsOptions));
                await RaisePropertyChanged(nameof(HasEventOptions));
                await RaisePropertyChanged(nameof(ShowEventList));
                await RaisePropertyChanged(nameof(ShowEventGrid));
            }
            catch (Exception e) {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }
        }

        /// <summary>
        /// Runs on every appearance, but the work inside the guard runs only the first time for
        /// this instance.
        /// </summary>
        protected override async void AfterShow()
        {
            // Set on every appearance because RunFlowAfterTagAssignment ignores tags unless this
            // page is current.
            NavigationService.CurrentPage = typeof(WorklistAnimalsViewModel);
            if (!_alreadyAppeared)
            {
                HospitalModalDisplayed = false;
                _alreadyAppeared = true;

                // Must run first, because the fallback below reads IdentityFilters[0]. The user's
                // saved filter is used when present.
                GetIdentifyFilters();
                SelectIdentifyFilterCommandExecuteAsync(NavigationService.CurrentUser.CurrentIdentityFilter ?? IdentityFilters[0]);

                if (HasWriteAccess)
                {
                    // Removing the handler before adding it keeps exactly one subscription on the
                    // shared navigation service and Bluetooth helper.
                    NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
                    NavigationService.RunFlowAfterTagAssignment += RunFlowAfterTagAssignment;

                    _bluetoothHelper.Scanned -= OnScanReceivedAsync;
                    _bluetoothHelper.Scanned += OnScanReceivedAsync;

                    // The switch starts out matching the current connection state.
                    SwitchChecked = _bluetoothHelper.IsConnected;

                    CameFromEvetSection = SelectedAnimal != null && SelectedAnimal.IsVetListAnimal;
                }

                // The add-event check is awaited before the pen lists refresh, so they reflect its
                // result.
                if (SelectedAnimal != null && (SelectedAnimal.IsVetListAnimal || SelectedAnimal.IsEventListAnimal))
                {
                    await CheckAddEventAsync();
                }

                RefreshPenLists();

                // Event options are only needed on vet lists.
                if (NavigationService.CurrentList?.ListType == WorklistType.VetList)
                    SetupEvents();
                ShowStartWorklistModalWhenAppropriate();
            }
        }

        async void RunFlowAfterTagAssignment(object sender, Helpers.TagAssignationEvent args)
        {
            try
            {
                // Tag events are raised by the shared navigation service, so tags arriving while
                // another page is current, and empty tags, are ignored.
                if (NavigationService.CurrentPage != typeof(WorklistAnimalsViewModel) || string.IsNullOrEmpty(args.TagText)) return;

                // The tag becomes the search text in both branches.
                SearchAnimal = args.TagText;

                if (SelectedAnimal == null)
                {
                    // With no animal selected, the tag is used as a search term rather than as a
                    // new identifier.
                    FindAnimalsAsync();
                }
                else
                {
                   await UpdateSelectedAnimalIdentifier(args.TagText);
                }
            }
            catch(Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }

        }

        /// <summary>
        /// Saves newIdentifier as an item on the selected animal's cow under the currently selected
        /// identifier definition, moves the animal into this pen, then runs the follow-up for the
        /// list type. If no definition's name matches SelectedIdentifierDefinition, nothing is
        /// changed.
        /// </summary>
        private async Task UpdateSelectedAnimalIdentifier(string newIdentifier)
        {
            try
            {
                // Captured before the save; removal from the old pen list uses this value, while
                // the pen update below reads the cow's current PenNumber.
                var originalPenNumber = SelectedAnimal.WorklistCow.PenNumber;

                var selectedIdentifierDefinition = _itemDefinitions.FirstOrDefault(x => x.Name == SelectedIdentifierDefinition);

                if (selectedIdentifierDefinition == null)
                {
                    return;
                }

                var itemWorklistCow = CreateItemWorklistCow(selectedIdentifierDefinition, newIdentifier);

                // The item is added locally first because the update sends the whole cow,
                // including its items.
                SelectedAnimal.WorklistCow.Items.Add(itemWorklistCow);

                await _worklistService.UpdateWorklistCowAsync(SelectedAnimal.WorklistCow, _dairyId, NavigationService.CurrentList.Id);

                // The animal joins this pen's list before it leaves its original pen list.
                WorklistPen.Animals.Add(SelectedAnimal);

                RemoveAnimalFromPenList(originalPenNumber, SelectedAnimal.CowNumber);

                // The pen change is only reported to the service for animals that have a Status.
                if (SelectedAnimal.Status != null)
                    await _worklistService.UpdatePenNumberOnChangeAsync(SelectedAnimal.WorklistCow.DairyCowId, NavigationService.CurrentUser.User.Id, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentList.Id, GetPenId(SelectedAnimal.WorklistCow.PenNumber), SelectedAnimal.WorklistCow.PenNumber);

                // Vet, event and breeding lists keep the animal selected after the move and
                // refresh the binding. Every other list type is marked as done instead.
                switch (NavigationService.CurrentList.ListType)
                {
                    case WorklistType.VetList:
                        PenCorrectionVetlistMoveAction();
                        SelectedAnimal.IsSelected = true;
                        await RaisePropertyChanged(nameof(SelectedAnimal));
                        break;
                    case WorklistType.EventList:
                        PenCorrectionlistMoveAction();
                        SelectedAnimal.IsSelected = true;
                        await RaisePropertyChanged(nameof(SelectedAnimal));
                        break;
                    case WorklistType.BreedingList:
                        PenCorrectionlistMoveAction();
                        SelectedAnimal.IsSelected = true;
                        await RaisePropertyChanged(nameof(SelectedAnimal));
                        break;

                    default:

                        await PenCorrectionMarkAsDoneAction();

                        break;

                }

            }
            catch(Exception e)
            {
                    NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }
        }

        /// <summary>
        /// FindBy is read once, so the filtering uses the search text as it was when the call
        /// started, even if the text changes while the task runs.
        /// </summary>
        async Task GetAnimalsAsync(IEnumerable<CowIndex> pagedCowIndex)
        {
            var findBy = FindBy;
            await RunSafe(() => Task.Run(() =>
            {
                // An existing view model from _searchSource is reused when its display identifier
                // matches the record's identify value; otherwise a new one is created from the
                // index record.
                IEnumerable<WorklistAnimalViewModel> search = pagedCowIndex.Select(
                   c => _searchSource.FirstOrDefault(wa => wa.DisplayIdenfityNumber == GetIdentifyValue(c)) != null
                       ? GetWorklistAnimalViewModelFromWorklistsAnimalsList(c, GetIdentifyValue(c))
                       : CreateWorklistAnimalViewModelFromCowIndex(c, GetIdentifyValue(c))).ToList();

                if (search.Any())
                {
                    // Reached only when the page produced animals, which clears ItemsToDisplay and
                    // marks cows as loaded.
                    ItemsToDisplay = null;
                    ReportCowsLoaded = true;

                    var wasSelected = SelectedAnimal;
                    var filterItemDefinition = GetCurrentIdentifierByDefault;

                    // FilterBy names a WorklistAnimalViewModel property. Each branch keeps animals
                    // whose identifier contains findBy (an empty findBy keeps all of them), then
                    // sets the shown identifier. A FilterBy matching no case leaves
                    // FilteredAnimals unchanged.
                    switch (FilterBy)
                    {
                        case nameof(WorklistAnimalViewModel.CowNumber):
                            // Cow numbers match with a case-sensitive Contains on their text:
                            // findBy "12" matches 112 and 1203. When DotIdFactor is positive,
                            // DisplayCowNumber is searched instead.
                            FilteredAnimals = search
                            .Where(c => string.IsNullOrWhiteSpace(findBy) || (_herdService.DotIdFactor > 0 ? c.DisplayCowNumber.Contains(findBy) : c.CowNumber.ToString().Contains(findBy)))
                            .Select(c =>
                            {
                                c.SearchBy = findBy;

                                // DisplayCowNumber is shown only when DotIdFactor is positive and
                                // the default identifier's standard item number is 1. "-" appears
                                // only when DisplayCowNumber is null.
                                c.DisplayIdenfityNumber = (_herdService.DotIdFactor > 0 && GetCurrentIdentifierByDefault.StandardItemNumber == 1)
                                    ? (c.DisplayCowNumber?.ToString() ?? "-")
                                    : c.CowNumber.ToString() ?? "-";

                                c.SelectedIdentifier = filterItemDefinition.Name;

                                return c;
                            })
                            .ToList();
                            break;
                        case nameof(WorklistAnimalViewModel.CowName):
                            // Name, ISO, electronic and visible ids match case-insensitively, and
                            // animals with a blank value are excluded unless findBy is empty.
                            FilteredAnimals = search
                                .Where(c => string.IsNullOrWhiteSpace(findBy) || (!string.IsNullOrWhiteSpace(c.CowName) && c.CowName.ToLower().Contains(findBy.ToLower())))
                                .Select(c =>
                                {
                                    c.SearchBy = findBy;
                                    c.DisplayIdenfityNumber = c.CowName;

                                    c.SelectedIdentifier = filterItemDefinition.Name;

                                    return c;
                                })
                                .ToList();
                            break;
                        case nameof(WorklistAnimalViewModel.IsoId):
                            FilteredAnimals = search
                            .Where(c => string.IsNullOrWhiteSpace(findBy) || (!string.IsNullOrWhiteSpace(c.Index.IsoId) && c.Index.IsoId.ToLower().Contains(findBy.ToLower())))
                            .Select(c =>
                            {
                                c.SearchBy = findBy;
                                c.DisplayIdenfityNumber = c.Index.IsoId;

                                c.SelectedIdentifier = filterItemDefinition.Name;

                                return c;
                            })
                         .ToList();
                            break;
                        case nameof(WorklistAnimalViewModel.ControlNumber):
                            FilteredAnimals = search
                            .Where(c => string.IsNullOrWhiteSpace(findBy) || (!string.IsNullOrWhiteSpace(c.Index.ControlNumber?.ToString()) && c.Index.ControlNumber?.ToString()?.ToLower().Contains(findBy.ToLower()) == true))
                            .Select(c =>
                            {
                                c.SearchBy = findBy;
                                // A control number of 0 is shown as "-", and a null one leaves the
                                // shown identifier null.
                                c.DisplayIdenfityNumber = c.Index.ControlNumber == 0 ? "-" : c.Index.ControlNumber?.ToString();

                                c.SelectedIdentifier = filterItemDefinition.Name;

                                return c;
                            })
                         .ToList();
                            break;
                        case nameof(WorklistAnimalViewModel.ElectronicId):
                            FilteredAnimals = search
                            .Where(c => string.IsNullOrWhiteSpace(findBy) || (!string.IsNullOrWhiteSpace(c.Index.ElectronicId) && c.Index.ElectronicId.ToLower().Contains(findBy.ToLower())))
                            .Select(c =>
                            {
                                c.SearchBy = findBy;
                                c.DisplayIdenfityNumber = c.Index.ElectronicId;

                                c.SelectedIdentifier = filterItemDefinition.Name;

                                return c;
                            })
                         .ToList();
                            break;
                        case nameof(WorklistAnimalViewModel.VisibleId):
                            FilteredAnimals = search
                            .Where(c => string.IsNullOrWhiteSpace(findBy) || (!string.IsNullOrWhiteSpace(c.Index.VisibleId) && c.Index.VisibleId.ToLower().Contains(findBy.ToLower())))
                            .Select(c =>
                            {
                                c.SearchBy = findBy;
                                c.DisplayIdenfityNumber = c.Index.VisibleId;

                                c.SelectedIdentifier = filterItemDefinition.Name;
                             
                                return c;
                            })
                         .ToList();
                            break;
                    }

                    // Taken when every filtered entry is the previously selected instance. Its
                    // flag is cleared and the first entry becomes SelectedAnimal.
                    if (FilteredAnimals.Any() && !FilteredAnimals.Any(x => x != wasSelected))
                    {
                        wasSelected.IsSelected = false;
                        SelectedAnimal = FilteredAnimals.FirstOrDefault();
                    }
                    else {

                        if (FilteredAnimals.Any() && FilteredAnimals.Any(x => x != wasSelected))
                        {
                            if (SelectedAnimal != null) SelectedAnimal.IsSelected = false;
                            // The selection is kept by matching Index.Id. If the previous animal
                            // is not among the results, SelectedAnimal becomes null and nothing is
                            // flagged.
                            SelectedAnimal = FilteredAnimals.FirstOrDefault(c => c.Index.Id == wasSelected?.Index.Id);
                            if (SelectedAnimal != null) SelectedAnimal.IsSelected = true;
                        }
                        else
                        {
                            // An empty filtered result resets the collection, the same as an empty
                            // page below.
                            ResetWorklistAnimalsCollection();
                        }
                    }
                }
                else
                {
                    ResetWorklistAnimalsCollection();
                }
            }));
        }
    }
}

/*
 * Handles an electronic ID scan on the worklist animals screen. The scanned text is cleaned and
 * resolved to a dairy cow id, and then one of three things happens: the user is offered a way to
 * assign an unknown tag, an animal missing from the list is reported (possibly after a
 * pen-correction prompt), or the matching worklist animal is selected and a status sound is
 * played. ProcessElectronicId shares DairyCowId, SelectedAnimal, ScannedAnimal and
 * CowNumberNotFound with GetCowFromCarePkg, which reads DairyCowId, so that property must be set
 * before calling it. The finally block runs on every path, re-enabling actions and subscribing
 * OnScanReceivedAsync to the Bluetooth Scanned event unless a pen dialog is showing.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Text.RegularExpressions;

using MvvmCross.Plugin.Messenger;
using Microsoft.VisualStudio.Threading;

using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        #region events

        /// <summary>
        /// Handle Scanned animal not in the list
        /// </summary>
        public EventHandler ScannedAnimalNotFound;

        #endregion

        #region public methods

        /// <summary>
        /// Every match of TrimPattern is stripped from the scanned id, and the cleaned value is
        /// used for the lookup, the dialogs and the navigation state.
        /// </summary>
        public async Task ProcessElectronicId(string electronicId)
        {
            try
            {
                DisableActions = true;
                var tmpElectronicId = Regex.Replace(electronicId, TrimPattern, string.Empty);
                var dairyCowId = await _herdService.FetchCowIdByElectronicIdAsync(tmpElectronicId,
                                                                                  NavigationService.CurrentDairySummary.Id,
                                                                                  NavigationService.DairyScannableIdsItems);

                // A zero id from the lookup means no cow in this dairy carries the tag.
                if (dairyCowId == 0)
                {
                    // _modalDisplayed keeps a second scan from opening another dialog while one is
                    // waiting; it is cleared once the dialog returns.
                    if (!_modalDisplayed)
                    {
                        // If the item list is null, the comparison `null > 0` is false, so the
                        // dairy is treated as having nothing to assign.
                        var hasMatchingItemsForDairy = NavigationService.DairySelectableItemsToShow?.Count > 0;
                        _soundHelper.PlayNoMatchFoundForRFIDSound();

                        // With no assignable items, the only button is the secondary one, labelled
                        // Ignore. Otherwise the primary button is Ignore and the secondary one is
                        // Assign.
                        var param = new MorpheusDialogParameters
                        {
                            Title = string.Format(LocalizedResources.RfId_NoMatchFoundTitle, tmpElectronicId),
                            Description = !hasMatchingItemsForDairy ? LocalizedResources.RfId_NoAssignableItemsMessage : string.Format(LocalizedResources.RfId_NoMatchFoundMessage, tmpElectronicId),
                            PrimaryActionText = !hasMatchingItemsForDairy ? string.Empty : LocalizedResources.Misc_Ignore.ToUpper(),
                            SecondaryActionText = !hasMatchingItemsForDairy ? LocalizedResources.Misc_Ignore.ToUpper() : LocalizedResources.Misc_Assign.ToUpper(),
                            PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
                        };

                        _modalDisplayed = true;
                        var dialogResult = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(param);
                        var isAssignAction = dialogResult == MorpheusDialogViewModel.UserAction.SecondaryAction;

                        _modalDisplayed = false;

                        // Both checks are needed because the secondary action means Ignore when
                        // there are no assignable items.
                        if (isAssignAction && hasMatchingItemsForDairy)
                        {
                            // The navigation state is filled in before opening cow search, so the
                            // tag-assignment flow has the EID and knows to return to the worklist
                            // flow.
                            NavigationService.RunFlowForAssignTag = true;
                            NavigationService.ElectronicId = tmpElectronicId;
                            NavigationService.FlowToRunAfterTagAssignment = TagAssignationEvent.WorklistFlow;
                            await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
                        }
                    }

                    return;
                }

                // Earlier pen-correction, selection and not-found state is cleared so nothing from
                // the previous scan leaks into this one.
                PenCorrectionCow = null;
                if (SelectedAnimal != null)
                {
                    SelectedAnimal.IsSelected = false;
                }

                CowNumberNotFound = string.Empty;
                DairyCowId = null;
                var cow = await GetCowByEid(tmpElectronicId, dairyCowId);

                // A null cow here leads to the not-in-list branch, which always returns early.
                if (cow == null)
                {
                    _notificationHelper.DismissToastNotification();
                    // This lookup uses DairyCowId, which is set here to the scanned cow's id.
                    DairyCowId = dairyCowId;
                    // GetCowFromCarePkg reads DairyCowId, which is why it was set on the line
                    // above.
                    var cowFromCarePkg = await GetCowFromCarePkg(tmpElectronicId);

                    if (cowFromCarePkg != null)
                    {
                        var index = _herdService.GetCowFromIndex(dairyCowId);
                        if (index != null)
                        {
                            AnimalToAdd = CreateWorklistAnimalViewModelFromCowIndex(index, GetIdentifyValue(index));
                            AnimalToAdd.IdentificationType = IdentificationType.ElectronicID;
                        }

                        // The pen check runs only when the worklist pen allows pen correction and
                        // the view is not in all-pen mode.
                        if (WorklistPen.PenCorrection != PenCorrectionOption.MoveNone && !AllPenMode)
                        {
                            var penCorrectionCow = _batchEntryService.GetPenCorrectionCowAsync(cowFromCarePkg.Id);
                            // The cow counts as being in the wrong pen in two cases: it has no
                            // recorded correction and its current pen differs from the worklist
                            // pen, or its recorded correction names a different pen. Example:
                            // worklist pen 5, cow in pen 3, no correction gives a wrong pen. If a
                            // correction to pen 5 exists, the cow passes the check.
                            if ((penCorrectionCow.Result == null && !(cowFromCarePkg.Pen?.PenNumber == WorklistPen.PenNumber)) || (penCorrectionCow.Result != null && !(penCorrectionCow.Result?.PenNumber == WorklistPen.PenNumber)))
                            {
                                _soundHelper.PlayWrongPenSound();

                                // The dialog is given the cow's number and id. This path returns
                                // without raising ScannedAnimalNotFound.
                                CowNumberNotFound = cowFromCarePkg?.CowNumber.ToString() ?? string.Empty;
                                DairyCowId = cowFromCarePkg?.Id;
                                await ShowPenCorrectionDialog(cowFromCarePkg);
                                if (SelectedAnimal != null)
                                {
                                    SelectedAnimal.IsSelected = false;
                                }

                                SelectedAnimal = null;
                                return;
                            }
                        }
                    }

                    // The displayed identifier comes from the care-package cow's index entry, or
                    // from the scanned id when no care-package cow was found.
                    CowNumberNotFound = GetIdentifyValue(_herdService.GetCowFromIndex(cowFromCarePkg?.Id ?? dairyCowId));
                    DairyCowId = cowFromCarePkg?.Id;

                    if (SelectedAnimal != null)
                    {
                        SelectedAnimal.IsSelected = false;
                    }

                    ScannedAnimal = SelectedAnimal = null;
                    NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Not Found Animal - DairyCowId: {DairyCowId}", PriorityLevel.Trace, Tags.Trace);
                    
					// The buzz sound plays and subscribers are told the scanned animal is not in
					// the list.
					_soundHelper.PlayBuzzSound();
					ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                    return;
                }

                // The cow belongs to this worklist if its pen matches the current pen, or if every
                // pen is shown. Otherwise the current list's pens are searched for the cow's own
                // pen.
                var isCowInWL = cow.PenNumber == WorklistPen?.PenNumber || AllPenMode;
                var pen = !isCowInWL ? NavigationService.CurrentList.Pens?.FirstOrDefault(p => p.PenNumber == cow.PenNumber) : WorklistPen;
                // If the pen is missing or is not a WorklistPenViewModel, selAnimal ends up null
                // and the scan is silently ignored.
                var worklistPen = pen as WorklistPenViewModel;
                var selAnimal = worklistPen?.Animals.FirstOrDefault(a => a.Index.DairyCowId == cow.Id);

                if (selAnimal != null)
                {
                    // Exactly one of these flags can be true, depending on the current list type.
                    selAnimal.IsVetListAnimal = NavigationService.CurrentList?.ListType == WorklistType.VetExam;
                    selAnimal.IsHospitalListAnimal = NavigationService.CurrentList?.ListType == WorklistType.Hospital;
                    selAnimal.IsEventListAnimal = NavigationService.CurrentList?.ListType == WorklistType.Event;
                    selAnimal.IsSelected = true;
                    ScannedAnimal = selAnimal;
                    ScannedAnimal.IdentificationType = IdentificationType.ElectronicID;
                    SelectedAnimal = ScannedAnimal;
                    NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Scanned Animal - CowNumber: {selAnimal?.CowNumber} - WorklistId: {selAnimal?.WorklistId} - PenNumber: {selAnimal?.WorklistCow?.PenNumber}", PriorityLevel.Trace, Tags.Trace);

                    // Vet, hospital and event lists are handled here. Every other list type goes
                    // through PenCorrectionActionWorklist.
                    if (selAnimal.IsVetListAnimal || selAnimal.IsHospitalListAnimal || selAnimal.IsEventListAnimal)
                    {
                        if (isCowInWL || WorklistPen?.PenCorrection == PenCorrectionOption.MoveNone)
                        {
                            // An animal with no status, or status None, plays the needed sound. An
                            // animal whose status is set plays the done sound. Hospital-list
                            // animals play neither.
                            if ((!ScannedAnimal.Status.HasValue || ScannedAnimal.Status == ChangeStatus.None) && !SelectedAnimal.IsHospitalListAnimal)
                            {
                                PlayNeededCowSound();
                            }
                            else
                            {
                                if (ScannedAnimal.Status.HasValue && ScannedAnimal.Status != ChangeStatus.None && !SelectedAnimal.IsHospitalListAnimal)
                                {
                                    _soundHelper.PlayDoneCowSound();
                                }
                            }
                        }
                        else
                        {
                            // The animal is in another pen and pen correction is enabled, so the
                            // pen validation runs instead of a sound.
                            await PenCorrectionValidation(cow);
                        }
                    }
                    else
                    {
                        await PenCorrectionActionWorklist(cow, isCowInWL);
                    }
                }
            }
            finally
            {
                // The subscription is skipped while a pen dialog is showing.
                if (!PenDialogDisplayed)
                {
                    _bluetoothHelper.Scanned += OnScanReceivedAsync;
                }

                DisableActions = false;
            }
        }

        /// <summary>
        /// Fetches the cow for DairyCowId, falling back to the selected animal's id, and returns
        /// null when neither is available.
        /// </summary>
        public async Task<Cow> GetCowFromCarePkg(string electronicId)
        {
            var dairyCowId = DairyCowId ?? SelectedAnimal?.Index.DairyCowId;
            if (!dairyCowId.HasValue)
            {
                return null;
            }

            var cow = await RunSafe(() => _herdService.FetchCowAsync(_dairyId, dairyCowId.Value));

            if (cow != null && SelectedAnimal != null)
            {
                // The selected animal's source farm name is copied onto the fetched cow.
                cow.SourceFarmName = SelectedAnimal.SourceFarmName;
            }

            return cow;
        }

        #endregion
    }
}

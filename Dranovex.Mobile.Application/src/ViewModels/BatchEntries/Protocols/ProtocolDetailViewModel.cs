/*
 * Lets the user pick which quarters a chosen protocol applies to, then writes the result into the
 * current event held by the navigation service. Prepare copies a ProtocolItemViewModel's detail
 * items and labels into bindable properties. The quarter commands toggle selection flags whose
 * setters write through to those detail items, while ToBeProcessedCount and the enable flags track
 * how many quarters are picked and whether more may be. Saving turns the selected items into the
 * protocol's quarter list and records the protocol through IBatchEntryService. It then fills the
 * first "QQ" placeholder in the protocol remark, may add a pen change, and closes the view.
 * Prepare must run before any selection command, because the selection setters index Details.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols
{
    public class ProtocolDetailViewModel : MvxViewModel<object>
    {
        /// <summary>
        /// Positions in Details for the four quarter items, matching how Prepare reads labels: 0
        /// feeds QQTopLeft, 1 QQBottomLeft, 2 QQTopRight and 3 QQBottomRight.
        /// </summary>
        private const int LF = 0;
        private const int LH = 1;
        private const int RF = 2;
        private const int RH = 3;
        private const int ALL = 4;
        /// <summary>
        /// Placeholder searched for in the protocol remark; only its first occurrence is replaced,
        /// by the chosen quarter labels or by AllQuarterString when the all option applies.
        /// </summary>
        private const string QuarterString = "QQ";
        private const string AllQuarterString = "A4";
        /// <summary>
        /// Number of individual quarter positions. It is also the selection quota outside
        /// 8-character mode and the cap on the count when everything is selected.
        /// </summary>
        private const int QQAvalaibles = 4;
        /// <summary>
        /// Index into CurrentEvent.Cells of the cell whose title shows the protocol name after
        /// saving.
        /// </summary>
        private const int Protocol_cell_id = 1;
        /// <summary>
        /// Used both as the item number of the remark definition and remark change, and as an event
        /// code that forces 8-character mode in Prepare.
        /// </summary>
        private const int CultureEventCode = 21;
        private readonly IBatchEntryService _batchEntryService;
        private readonly IMorpheusNavigationService _navigationService;
        private string _selectedQuarter;
        private string _qqBottomLeft;
        private string _qqBottomRight;
        private string _continueLabel;
        private string _qqTopRight;
        private string _qqTopLeft;
        private string _qqAll;
        private bool _qqBottomLeftIsSelected = false;
        private bool _qqBottomRightIsSelected = false;
        private bool _qqTopRightIsSelected = false;
        private bool _qqTopLeftIsSelected = false;
        private bool _qqAllIsSelected = false;
        private bool _allIsEnabled = false;
        private bool _qqLHIsEnabled = false;
        private bool _qqRHIsEnabled = false;
        private bool _qqLFIsEnabled = false;
        private bool _qqRFIsEnabled = false;
        private bool _hasChangesToBeProcessed = false;
        /// <summary>
        /// Number of quarters currently picked, kept up to date by the selection commands rather
        /// than counted from Details.
        /// </summary>
        private int _toBeProcessedCount = 0;

        public ProtocolDetailViewModel(IBatchEntryService batchEntryService,
            IMorpheusNavigationService navigationService)
        {
            _batchEntryService = batchEntryService;
            _navigationService = navigationService;
            Details = new MvxObservableCollection<ProtocolDetailItemViewModel>();
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SaveChangesCommand = new MvxAsyncCommand(SaveCommandExecuteAsync);
            SelectQQTopRightCommand = new MvxCommand(SelectQQTopRightCommandExecute);
            SelectQQTopLeftCommand = new MvxCommand(SelectQQTopLeftCommandExecute);
            SelectQQBottomRightCommand = new MvxCommand(SelectQQBottomRightCommandExecute);
            SelectQQBottomLeftCommand = new MvxCommand(SelectQQBottomLeftCommandExecute);
            SelectQQAllCommand = new MvxCommand(SelectQQAllCommandExecute);
        }

        public MvxObservableCollection<ProtocolDetailItemViewModel> Details { get; }

        /// <summary>
        /// Does nothing unless the parameter is a ProtocolItemViewModel. Labels are only read when
        /// there are at least four detail items; a fifth item, if present, supplies the
        /// all-quarters label, otherwise the localized "All" text is used. Setting
        /// ToBeProcessedCount to 0 also clears HasChangesToBeProcessed and rebuilds ContinueLabel.
        /// </summary>
        public override void Prepare(object parameter)
        {
            if (parameter is ProtocolItemViewModel item)
            {
                Title = string.Format(LocalizedResources.Event_With_Protocols_Detail_Navigation_Title,
                    item.ProtocolName.Trim()).ToUpper();
                Details.ReplaceWith(item.Details);
                ProtocolsDetail = item;
                ItemRemark = _navigationService.CurrentEvent.ItemsDefinitions.FirstOrDefault(x =>
                    x.ItemNumber == CultureEventCode);

                if (item.Details.Count >= QQAvalaibles)
                {
                    QQTopLeft = item.Details[0].ValueDisplay;
                    QQTopRight = item.Details[2].ValueDisplay;
                    QQBottomLeft = item.Details[1].ValueDisplay;
                    QQBottomRight = item.Details[3].ValueDisplay;
                    QQAll = item.Details.Count > 4
                        ? item.Details[4].ValueDisplay
                        : LocalizedResources.Protocol_Quarter_Selection_All;
                }

                // ItemRemark comes from FirstOrDefault, so it may be null if the event has no
                // item 21 definition. In 8-character mode only one quarter may be picked.
                Is8RemarkMaximumLength =
                    ItemRemark?.Constraints.MaximumLength == 8 ||
                    _navigationService.CurrentEvent.EventCode == CultureEventCode;
                // With a quota of 1, RefreshEnabled treats a single selected quarter as a full
                // selection; otherwise the quota is all four.
                TotalQQAvalaibles = Is8RemarkMaximumLength ? 1 : QQAvalaibles;
                ToBeProcessedCount = 0;
                // Every quarter button and the all button start enabled, because no quarter is
                // selected yet.
                SelectAllIsEnabled = SelectQQRFIsEnabled = SelectQQLFIsEnabled = SelectQQRHIsEnabled =
                    SelectQQLHIsEnabled = true;
            }
        }

        public string QQBottomLeft
        {
            get => _qqBottomLeft;
            set
            {
                _qqBottomLeft = value;
                RaisePropertyChanged(() => QQBottomLeft);
            }
        }

        public string QQBottomRight
        {
            get => _qqBottomRight;
            set
            {
                _qqBottomRight = value;
                RaisePropertyChanged(() => QQBottomRight);
            }
        }

        public string ContinueLabel
        {
            get => _continueLabel;
            set
            {
                _continueLabel = value;
                RaisePropertyChanged(() => ContinueLabel);
            }
        }

        public string QQTopRight
        {
            get => _qqTopRight;
            set
            {
                _qqTopRight = value;
                RaisePropertyChanged(() => QQTopRight);
            }
        }

        public string QQTopLeft
        {
            get => _qqTopLeft;
            set
            {
                _qqTopLeft = value;
                RaisePropertyChanged(() => QQTopLeft);
            }
        }

        public string QQAll
        {
            get => _qqAll;
            set
            {
                _qqAll = value;
                RaisePropertyChanged(() => QQAll);
            }
        }

        /// <summary>
        /// Each quarter flag setter also sets Selected on the matching Details entry, so saving can
        /// read the choice straight from Details. It therefore needs Details to hold at least four
        /// entries.
        /// </summary>
        public bool QQBottomLeftIsSelected
        {
            get => _qqBottomLeftIsSelected;
            set
            {
                _qqBottomLeftIsSelected = value;
                Details[LH].Selected = value;
                RaisePropertyChanged(() => QQBottomLeftIsSelected);
            }
        }

        public bool QQBottomRightIsSelected
        {
            get => _qqBottomRightIsSelected;
            set
            {
                _qqBottomRightIsSelected = value;
                Details[RH].Selected = value;
                RaisePropertyChanged(() => QQBottomRightIsSelected);
            }
        }

        public bool QQTopRightIsSelected
        {
            get => _qqTopRightIsSelected;
            set
            {
                _qqTopRightIsSelected = value;
                Details[RF].Selected = value;
                RaisePropertyChanged(() => QQTopRightIsSelected);
            }
        }

        public bool QQTopLeftIsSelected
        {
            get => _qqTopLeftIsSelected;
            set
            {
                _qqTopLeftIsSelected = value;
                Details[LF].Selected = value;
                RaisePropertyChanged(() => QQTopLeftIsSelected);
            }
        }

        /// <summary>
        /// Unlike the four quarter flags, this setter does not touch Details, so the fifth detail
        /// item is never marked here; the all choice reaches Details only through the four quarter
        /// flags set alongside it.
        /// </summary>
        public bool QQAllIsSelected
        {
            get => _qqAllIsSelected;
            set
            {
                _qqAllIsSelected = value;
                RaisePropertyChanged(() => QQAllIsSelected);
            }
        }

        /// <summary>
        /// Marks the four quarter items selected through their setters but leaves QQAllIsSelected
        /// and ToBeProcessedCount unchanged.
        /// </summary>
        public void SelectAll()
        {
            QQTopLeftIsSelected = QQTopRightIsSelected = QQBottomRightIsSelected = QQBottomLeftIsSelected = true;
        }

        public bool SelectAllIsEnabled
        {
            get => _allIsEnabled;
            set
            {
                _allIsEnabled = value;
                RaisePropertyChanged(() => SelectAllIsEnabled);
            }
        }

        public bool SelectQQLHIsEnabled
        {
            get => _qqLHIsEnabled;
            set
            {
                _qqLHIsEnabled = value;
                RaisePropertyChanged(() => SelectQQLHIsEnabled);
            }
        }

        public bool SelectQQRHIsEnabled
        {
            get => _qqRHIsEnabled;
            set
            {
                _qqRHIsEnabled = value;
                RaisePropertyChanged(() => SelectQQRHIsEnabled);
            }
        }

        public bool SelectQQLFIsEnabled
        {
            get => _qqLFIsEnabled;
            set
            {
                _qqLFIsEnabled = value;
                RaisePropertyChanged(() => SelectQQLFIsEnabled);
            }
        }

        public bool SelectQQRFIsEnabled
        {
            get => _qqRFIsEnabled;
            set
            {
                _qqRFIsEnabled = value;
                RaisePropertyChanged(() => SelectQQRFIsEnabled);
            }
        }

        public IMvxCommand<ProtocolDetailItemViewModel> SelectCommand { get; }
        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand SaveChangesCommand { get; }
        public IMvxCommand SelectQQTopRightCommand { get; }
        public IMvxCommand SelectQQTopLeftCommand { get; }
        public IMvxCommand SelectQQBottomRightCommand { get; }
        public IMvxCommand SelectQQBottomLeftCommand { get; }
        public IMvxCommand SelectQQAllCommand { get; }
        public string Title { get; set; }

        public bool HasChangesToBeProcessed
        {
            get => _hasChangesToBeProcessed;
            set
            {
                _hasChangesToBeProcessed = value;
                RaisePropertyChanged(() => HasChangesToBeProcessed);
            }
        }

        /// <summary>
        /// The setter keeps the derived state in step. For example, a count of 2 turns
        /// HasChangesToBeProcessed on and formats 2 into the continue label, while 0 turns it off.
        /// </summary>
        public int ToBeProcessedCount
        {
            get => _toBeProcessedCount;
            set
            {
                _toBeProcessedCount = value;
                HasChangesToBeProcessed = _toBeProcessedCount > 0;
                ContinueLabel = string.Format(LocalizedResources.Protocol_Quarter_Selection_Continue,
                    ToBeProcessedCount);
                RaisePropertyChanged(() => ToBeProcessedCount);
            }
        }

        /// <summary>
        /// Recomputed from the current event on every read and raises no change notification of its
        /// own.
        /// </summary>
        public string NavigationSubtitle =>
            string.Format(LocalizedResources.Protocol_Quarter_Selection_Title_Navigation,
                _navigationService.CurrentEvent.TitleEvent);

        private ProtocolItemViewModel ProtocolsDetail { get; set; }
        private ItemEntryDefinition ItemRemark { get; set; }
        /// <summary>
        /// Selection quota that RefreshEnabled compares with ToBeProcessedCount: 1 in 8-character
        /// mode, otherwise 4.
        /// </summary>
        private int TotalQQAvalaibles { get; set; }
        private bool Is8RemarkMaximumLength { get; set; }


        /// <summary>
        /// Clears Selected on every detail item before closing, so no item is left marked when the
        /// user leaves without saving.
        /// </summary>
        private async Task BackCommandExecuteAsync()
        {
            Details.ToList().ForEach(t => { t.Selected = false; });
            await _navigationService.Navigation.Close(this);
        }

        /// <summary>
        /// When no detail item is selected it returns without saving and the view stays open. The
        /// quarter list is rebuilt before AddItemDataChange because that method passes
        /// CurrentProtocol to the service. After that the protocol cell shows the protocol name and
        /// AvoidShow is set before the view closes.
        /// </summary>
        private async Task SaveCommandExecuteAsync()
        {
            if (Details.Any(d => d.Selected))
            {
                _navigationService.CurrentEvent.CurrentProtocol.Quarters = new List<StandardQuarter>();
                _selectedQuarter = string.Empty;
                Details.ToList().ForEach(t =>
                {
                    if (t.Selected)
                    {
                        // Each selected item's Value is parsed as an integer and cast to
                        // StandardQuarter. A non-numeric Value makes int.Parse throw after the
                        // list has already been replaced.
                        _navigationService.CurrentEvent.CurrentProtocol.Quarters.Add((StandardQuarter) int.Parse(t.Value.ToString()));
                        _selectedQuarter += t.ValueDisplay.Trim().Count() < 2 ? t.ValueDisplay.Trim() + " " : t.ValueDisplay.Trim();
                    }
                });
              AddItemDataChange();
              _navigationService.CurrentEvent.Cells[Protocol_cell_id].Title = _navigationService.CurrentEvent.CurrentProtocol.ProtocolName;
              _navigationService.AvoidShow = true;
            }
            else
                return;

            await _navigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Replaces only the first occurrence of search and returns text unchanged when search is
        /// absent. For example, text "AB QQ QQ" with search "QQ" and replace "CD" gives "AB CD QQ".
        /// IndexOf(string) compares using the current culture.
        /// </summary>
        private string ReplaceFirst(string text, string search, string replace)
        {
            var pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }

            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        /// <summary>
        /// Each write is applied to the local event when the service call returns true, or
        /// regardless of that result when the current list is a BatchRegister, Custom or
        /// DairyNeedGave worklist or the event came from the cow card. The protocol record gates
        /// both the remark and the pen change. The remark step is skipped when the protocol remark
        /// is blank or the event defines no item 21.
        /// </summary>
        private void AddItemDataChange()
        {
            if (_batchEntryService.AddEventProtocol(_navigationService.CurrentEvent.DairyCowId,
                    _navigationService.CurrentEvent.EventCode, _navigationService.CurrentDairySummary.Id,
                    _navigationService.CurrentUser.User.Id, _navigationService.CurrentEvent.CurrentProtocol) ||
                _navigationService?.CurrentList?.ListType == WorklistType.BatchRegister ||
                _navigationService?.CurrentList?.ListType == WorklistType.Custom ||
                _navigationService?.CurrentList?.ListType == WorklistType.DairyNeedGave ||
                _navigationService.AddEventFromCowcard)
            {
                // With an empty protocol remark there is nothing to fill in. The pen change is
                // handled after this block.
                if (ProtocolsDetail.Remark != null && !string.IsNullOrWhiteSpace(ProtocolsDetail.Remark))
                {
                    if (ItemRemark != null)
                    {
                        var remarkToBeProcessed = ProtocolsDetail.Remark;

                        // With the all option on, its label replaces the placeholder, but a label
                        // equal to the localized "All" text or longer than two characters is
                        // swapped for AllQuarterString. For example, a three-character label
                        // becomes "A4", while a two-character label is used as it is.
                        if (QQAllIsSelected)
                        {
                            var remark = QQAll;
                            if (QQAll.Equals(LocalizedResources.Protocol_Quarter_Selection_All) || QQAll.Count() > 2)
                                remark = AllQuarterString;
                            remarkToBeProcessed = ReplaceFirst(remarkToBeProcessed, QuarterString, remark).Trim();
                        }
                        else
                        {
                            // Selected labels are trimmed and joined in Details order, and a label
                            // under two characters gets a trailing space. For example, picks "X"
                            // then "YZ" give "X YZ", which then replaces the first placeholder
                            // before the whole remark is trimmed.
                            var quarterString = string.Empty;
                            Details.ToList().ForEach(t =>
                            {
                                if (t.Selected)
                                {
                                    quarterString +=
                                        t.ValueDisplay.Trim().Count() < 2 ? t.ValueDisplay.Trim() + " " : t.ValueDisplay.Trim();
                                }
                            });
                            remarkToBeProcessed = ReplaceFirst(remarkToBeProcessed, QuarterString, quarterString).Trim();
                        }

                        // The filled remark text is recorded under item number 21, typed by the
                        // event's own remark definition.
                        var remarkChange = new ItemChangeData
                        {
                            ItemNumber = CultureEventCode,
                            EntryType = ItemRemark.EntryType,
                            ValueType = ItemRemark.ValueType,
                            Value = remarkToBeProcessed
                        };

                        if (_batchEntryService.AddEventItemChange(_navigationService.CurrentEvent.DairyCowId,
                                _navigationService.CurrentEvent.EventCode, _navigationService.CurrentDairySummary.Id,
                                _navigationService.CurrentUser.User.Id, remarkChange) ||
                            _navigationService?.CurrentList?.ListType == WorklistType.BatchRegister ||
                            _navigationService?.CurrentList?.ListType == WorklistType.Custom ||
                            _navigationService?.CurrentList?.ListType == WorklistType.DairyNeedGave ||
                            _navigationService.AddEventFromCowcard)
                        {
                            // Removing any item with the same number before adding keeps at most
                            // one remark entry from this path in CurrentEvent.Items. The remark
                            // cell then shows the new text and is editable only when the protocol
                            // allows it.
                            var itemToDelete = _navigationService.CurrentEvent.Items.FirstOrDefault(x =>
                                x.ItemNumber == remarkChange.ItemNumber);
                            if (itemToDelete != null)
                                _navigationService.CurrentEvent.Items.Remove(itemToDelete);
                            _navigationService.CurrentEvent.Items.Add(remarkChange);
                            _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.RemarkIndex].Title =
                                remarkToBeProcessed;
                            _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.RemarkIndex]
                                    .IsEnabled =
                                ProtocolsDetail.IsRemarkEditable;
                        }
                        else
                        {
                            // When the change is not recorded and no override applies, the remark
                            // cell is left enabled for editing.
                            _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.RemarkIndex]
                                .IsEnabled =
                                true;
                        }
                    }
                }

                    // The pen step runs whether or not a remark was written, but only inside the
                    // protocol-recorded branch.
                    var itemPensModel =
                        _navigationService.CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.PEN);

                    // GoToPen reads back the localized no-change text when the raw pen is "0", so
                    // that test and the PenZero check both filter a zero pen. An empty or null
                    // GoToPen short-circuits before int.Parse, which throws on a non-numeric
                    // PenNumber.
                    if (itemPensModel != null && !string.IsNullOrEmpty(ProtocolsDetail.GoToPen) &&
                        ProtocolsDetail.GoToPen != LocalizedResources.Event_With_Protocols_Item_Pen_Value_No_Change &&
                        int.Parse(ProtocolsDetail.PenNumber) != ProtocolSelectionViewModel.PenZero)
                    {
                        // Pen changes use item number 2 and are created disabled. Value is the
                        // parsed pen number, so PenNumber "15" gives 15.
                        var penChange = new ItemChangeData
                        {
                            ItemNumber = 2,
                            EntryType = itemPensModel.EntryType,
                            ValueType = itemPensModel.ValueType,
                            Value = int.Parse(ProtocolsDetail.PenNumber),
                            IsEnabled = false
                        };

                        if (_batchEntryService.AddEventItemChange(_navigationService.CurrentEvent.DairyCowId,
                                _navigationService.CurrentEvent.EventCode, _navigationService.CurrentDairySummary.Id,
                                _navigationService.CurrentUser.User.Id, penChange) ||
                            _navigationService?.CurrentList?.ListType == WorklistType.BatchRegister ||
                            _navigationService?.CurrentList?.ListType == WorklistType.Custom ||
                            _navigationService?.CurrentList?.ListType == WorklistType.DairyNeedGave ||
                            _navigationService.AddEventFromCowcard)
                        {
                            var itemToDelete = _navigationService.CurrentEvent.Items.FirstOrDefault(x =>
                                x.ItemNumber == penChange.ItemNumber);
                            if (itemToDelete != null)
                                _navigationService.CurrentEvent.Items.Remove(itemToDelete);
                            // The pen cell shows the raw PenNumber rather than the GoToPen display
                            // text and is locked, matching IsEnabled = false on the change.
                            _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.PenIndex].Title =
                                ProtocolsDetail.PenNumber;
                            _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.PenIndex].IsEnabled =
                                false;
                            _navigationService.CurrentEvent.Items.Add(penChange);
                        }
                    }
            }
        }


        private async void ShowWarningEmptyFields()
        {
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.More_Info_Required_Title,
                Description = LocalizedResources.More_Info_Required_Description,
                SecondaryActionText = LocalizedResources.Misc_Ok,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };

            await _navigationService.Navigation
                .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(
                    dialogParams);
        }

        /// <summary>
        /// Toggles the all option and copies it onto the four quarter flags, which in turn mark
        /// their Details items. The count is capped at four: five detail items give 4, and turning
        /// the option off resets the count to 0. This path does not call RefreshEnabled, so the
        /// enable flags keep their previous values.
        /// </summary>
        private void SelectQQAllCommandExecute()
        {
            QQAllIsSelected = !QQAllIsSelected;
            QQBottomLeftIsSelected = QQAllIsSelected;
            QQBottomRightIsSelected = QQAllIsSelected;
            QQTopLeftIsSelected = QQAllIsSelected;
            QQTopRightIsSelected = QQAllIsSelected;
            ToBeProcessedCount = QQAllIsSelected
                ? (Details.Count > QQAvalaibles ? QQAvalaibles : Details.Count)
                : 0;
        }

        /// <summary>
        /// Runs only when RefreshEnabled allows a new pick or this quarter is already selected, so
        /// deselecting is always possible. In 8-character mode, selecting one quarter clears the
        /// other three. The second RefreshEnabled call recomputes QQAllIsSelected and the enable
        /// flags from the updated count.
        /// </summary>
        private void SelectQQBottomLeftCommandExecute()
        {
            if (RefreshEnabled() || QQBottomLeftIsSelected)
            {
                QQBottomLeftIsSelected = !QQBottomLeftIsSelected;
                if (Is8RemarkMaximumLength)
                {
                    QQTopRightIsSelected = QQTopLeftIsSelected = QQBottomRightIsSelected = false;
                }

                ValidateAllSelection(QQBottomLeftIsSelected);
                RefreshEnabled();
            }
        }

        /// <summary>
        /// Same flow as the bottom-left command, applied to the bottom-right flag and Details[RH].
        /// </summary>
        private void SelectQQBottomRightCommandExecute()
        {
            if (RefreshEnabled() || QQBottomRightIsSelected)
            {
                QQBottomRightIsSelected = !QQBottomRightIsSelected;
                if (Is8RemarkMaximumLength)
                {
                    QQBottomLeftIsSelected = QQTopLeftIsSelected = QQTopRightIsSelected = false;
                }

                ValidateAllSelection(QQBottomRightIsSelected);
                RefreshEnabled();
            }
        }

        /// <summary>
        /// Same flow as the bottom-left command, applied to the top-left flag and Details[LF].
        /// </summary>
        private void SelectQQTopLeftCommandExecute()
        {
            if (RefreshEnabled() || QQTopLeftIsSelected)
            {
                QQTopLeftIsSelected = !QQTopLeftIsSelected;
                if (Is8RemarkMaximumLength)
                {
                    QQTopRightIsSelected = QQBottomLeftIsSelected = QQBottomRightIsSelected = false;
                }

                ValidateAllSelection(QQTopLeftIsSelected);
                RefreshEnabled();
            }
        }

        /// <summary>
        /// Same flow as the bottom-left command, applied to the top-right flag and Details[RF].
        /// </summary>
        private void SelectQQTopRightCommandExecute()
        {
            if (RefreshEnabled() || QQTopRightIsSelected)
            {
                QQTopRightIsSelected = !QQTopRightIsSelected;
                if (Is8RemarkMaximumLength)
                {
                    QQBottomLeftIsSelected = QQTopLeftIsSelected = QQBottomRightIsSelected = false;
                }

                ValidateAllSelection(QQTopRightIsSelected);
                RefreshEnabled();
            }
        }

        /// <summary>
        /// Adjusts ToBeProcessedCount after a toggle: a deselect clears the all option and
        /// subtracts one, and a select adds one. In 8-character mode the count is pinned to 0 or 1
        /// instead, because the other quarters are cleared without their own decrement.
        /// </summary>
        private void ValidateAllSelection(bool QQStatus)
        {
            if (!QQStatus)
            {
                QQAllIsSelected = false;
                ToBeProcessedCount = Is8RemarkMaximumLength ? 0 : ToBeProcessedCount - 1;
            }
            else
            {
                ToBeProcessedCount = Is8RemarkMaximumLength ? 1 : ToBeProcessedCount + 1;
            }
        }

        private int GetQQAvalaibles()
        {
            var valueCount = Regex.Matches(ProtocolsDetail.Remark, QuarterString).Count;
            return Is8RemarkMaximumLength ? (valueCount > 0) ? 1 : 0 : valueCount;
        }

        /// <summary>
        /// Returns false only when the count has reached the quota outside 8-character mode, which
        /// blocks new picks in the callers. In 8-character mode with one quarter picked it returns
        /// true, so another quarter can replace that one. When the count is below the quota in
        /// 8-character mode, every selection flag is cleared, which also resets the four Details
        /// items. These side effects happen even when the method is used only as a guard.
        /// </summary>
        private bool RefreshEnabled()
        {
            // Example outside 8-character mode: with three quarters picked, the guard sees 3 ≠ 4
            // and allows the fourth. After ValidateAllSelection raises the count to 4, the
            // follow-up call finds 4 == 4 and sets QQAllIsSelected, so picking all four by hand
            // also marks the all option.
            if (TotalQQAvalaibles == ToBeProcessedCount)
            {
                QQAllIsSelected = TotalQQAvalaibles == QQAvalaibles;
                if (Is8RemarkMaximumLength)
                {
                    QQAllIsSelected = false;
                    SelectAllIsEnabled = SelectQQRHIsEnabled = SelectQQLHIsEnabled = SelectQQRFIsEnabled = SelectQQLFIsEnabled = true;
                    return true;
                }

                SelectQQRHIsEnabled = QQBottomRightIsSelected;
                SelectQQRFIsEnabled = QQTopRightIsSelected;
                SelectQQLHIsEnabled = QQBottomLeftIsSelected;
                SelectQQLFIsEnabled = QQTopLeftIsSelected;
                if (ToBeProcessedCount == 1)
                    SelectQQLFIsEnabled = SelectQQRFIsEnabled = SelectQQLHIsEnabled = SelectQQRHIsEnabled = true;
                SelectQQLFIsEnabled = SelectQQRFIsEnabled = SelectQQLHIsEnabled = SelectQQRHIsEnabled = true;
                return false;
            }
            else
            {
                SelectQQLFIsEnabled = SelectQQLHIsEnabled = SelectQQRFIsEnabled = SelectQQRHIsEnabled = true;
                if (Is8RemarkMaximumLength)
                {
                    QQTopLeftIsSelected = QQBottomLeftIsSelected = QQTopRightIsSelected = QQBottomRightIsSelected = QQAllIsSelected = false;
                }
                return true;
            }
        }
    }
}

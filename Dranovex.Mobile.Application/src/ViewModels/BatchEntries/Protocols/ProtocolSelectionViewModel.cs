/*
 * Lists the treatment protocols that fit the current cow's lactation and applies the one the user
 * picks to the event being edited. Prepare turns the incoming ProtocolDefinition list into row
 * view models. When exactly one hospital pen is enabled, it resolves the hospital-pen marker to
 * that pen. Picking a row takes one of three paths: pen selection, quarter detail entry, or
 * applying the protocol at once and closing. The first two paths park the ProtocolChangeData in
 * NavigationService.CurrentEvent.CurrentProtocol, and the pen path finishes through the
 * CloseFlowAfterPenSelection event, which reads it back and applies it. Applying writes protocol,
 * remark and pen changes through IBatchEntryService and mirrors them into the shared CurrentEvent
 * items and cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Xamarin.Essentials;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols
{
    public class ProtocolSelectionViewModel : BaseViewModel<object>
    {
        /// <summary>
        /// Pen number treated as no pen: a parsed PenNumber equal to it stops AddItemDataChange
        /// from writing a pen change.
        /// </summary>
        public static readonly int PenZero = 0;
        /// <summary>
        /// A protocol destination pen whose text equals this value is resolved against the enabled
        /// hospital pens in Prepare rather than shown as is.
        /// </summary>
        public static readonly string PenH = "1023";

        private const string EmptyDay1 = "-";
        private const string PositiveDay = "+";
        /// <summary>
        /// Serves both as the index of the protocol cell in CurrentEvent.Cells and as the offset
        /// that makes quarter detail values start at 1.
        /// </summary>
        private const int Protocol_cell_id = 1;
        /// <summary>
        /// Lactation 0 selects heifer protocols and 1 or more selects adult protocols, so a
        /// negative lactation matches neither.
        /// </summary>
        private const int HeiferLactation = 0;
        private const int AdultLactation = 1;
        private const string NumeralSymbol = "#";
        private const string Separator = " - ";
        /// <summary>
        /// Remark templates containing this text get the quarter detail step, provided the dairy
        /// has quarters configured.
        /// </summary>
        private const string QuarterString = "QQ";
        private readonly IBatchEntryService _batchEntryService;
        private readonly INetworkHelper _networkHelper;
        #region Constructor

        public ProtocolSelectionViewModel(IBatchEntryService batchEntryService
            , IMorpheusNavigationService navigationService
            , INetworkHelper networkHelper)
        {
            _batchEntryService = batchEntryService;
            NavigationService = navigationService;
            _networkHelper = networkHelper;
            Protocols = new MvvmCross.ViewModels.MvxObservableCollection<ProtocolItemViewModel>();

            SelectProtocolCommand = new MvxAsyncCommand<ProtocolItemViewModel>(SelectProtocolCommandAsync);

            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);

            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        /// <summary>
        /// When AvoidShow was raised before this view appeared, the page closes itself straight
        /// away; the flag is cleared either way, so only one appearance is skipped.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            if (NavigationService.AvoidShow)
                NavigationService.Navigation.Close(this);
            NavigationService.AvoidShow = false;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Unsubscribing before subscribing keeps the handler attached once even when the view
            // appears several times, so one pen selection applies the protocol only once.
            NavigationService.CloseFlowAfterPenSelection -= CloseFlowAfterPenSelection;
            NavigationService.CloseFlowAfterPenSelection += CloseFlowAfterPenSelection;
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            // Detaching here keeps the handler from running while this page is not showing.
            NavigationService.CloseFlowAfterPenSelection -= CloseFlowAfterPenSelection;
        }
        #endregion

        public MvxObservableCollection<ProtocolItemViewModel> Protocols { get; }

        /// <summary>
        /// Builds one row per protocol that fits the current cow's lactation and swaps the rows
        /// into Protocols. A parameter that is not an IList&lt;ProtocolDefinition&gt; returns
        /// before the swap and leaves the list untouched. Any exception is logged to the tracker
        /// rather than thrown.
        /// </summary>
        public override void Prepare(object parameter)
        {
            try
            {
                var dairyQuarters = NavigationService.DairyQuarters;

                var protocols = parameter as IList<ProtocolDefinition>;
                var protocolsViewModel = new List<ProtocolItemViewModel>();
                if (protocols == null) return;
                protocols.Where(x => (NavigationService.CurrentCow.Cow.CurrentLactation == HeiferLactation
                                  && x.IsHeiferProtocol)
                                 || (NavigationService.CurrentCow.Cow.CurrentLactation >= AdultLactation
                                  && x.IsAdultProtocol)).ToList().ForEach(p =>
                    {
                        var needSelectPen = false;
                        var destinationPen = p.DestinationPen.ToString() ?? string.Empty;
                        // With exactly one enabled hospital pen, for example pen 40, GoToPen
                        // becomes "40" and no choice is needed. With zero or several, GoToPen
                        // keeps the marker text and NeedSelectPen is set, so selecting the row
                        // asks for a pen.
                        if (destinationPen == PenH)
                        {
                            var hospitalPens = _batchEntryService.GetPens().Where(c => c.IsHospitalPen && c.IsEnabled).ToList();
                            destinationPen = hospitalPens.Count == 1
                            ? hospitalPens[0].PenNumber.ToString() 
                            : destinationPen;
                            needSelectPen = hospitalPens.Count != 1;
                        }
                        // Day1 shows the first detail's note, or "-" when that note is empty or
                        // there are no details. Meat and Milk prefix the formatted withdrawal days
                        // with "+". Quarter detail values count from 1, so four quarters map to
                        // values 1 to 4. Details is null when the dairy has no quarters.
                        var day1 = p.Details?.Count > 0 ? p.Details?[0].Note : string.Empty;
                        protocolsViewModel.Add(new ProtocolItemViewModel
                        {
                            ProtocolTitle = NumeralSymbol + p.ProtocolNumber + Separator + p.Name?.ToUpper(),
                            ProtocolName = p.Name,
                            ProtocolNumber = p.ProtocolNumber,
                            IsRemarkEditable = p.Prompt,
                            Day1 = p.Details != null && !string.IsNullOrEmpty(day1)
                            ? p.Details?[0]?.Note ?? string.Empty
                            : EmptyDay1,
                            Meat = PositiveDay + string.Format(LocalizedResources.Event_With_Protocols_Days
                            , p.BeefWithdrawalDays.ToString()),
                            Milk = PositiveDay + string.Format(LocalizedResources.Event_With_Protocols_Days
                            , p.MilkWithdrawalDays.ToString()),
                            Remark = p.RemarkTemplate == null ? string.Empty : p.RemarkTemplate,
                            HasDetails = (dairyQuarters?.Count > 0 && p.RemarkTemplate != null &&
                            p.RemarkTemplate.Contains(QuarterString)),
                            ActionType = (p.Details?.Count > 0 ? p.Details?[0].ActionType : default(AnimalTaskType)),
                            GoToPen = destinationPen,
                            NeedSelectPen = needSelectPen,
                            Details = dairyQuarters?.Count > 0
                            ? dairyQuarters?.Select((d,index) => new ProtocolDetailItemViewModel()
                            {
                                ValueDisplay = d.ToString(), Value = index + Protocol_cell_id, Selected = false
                            })?.ToList()
                            : null
                        });
                    });
                // Rows are built into a local list first and swapped in with one call.
                Protocols.ReplaceWith(protocolsViewModel);
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }
        }

        #region Commands
        public IMvxAsyncCommand<ProtocolItemViewModel> SelectProtocolCommand { get; }
        public IMvxAsyncCommand BackCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }

        #endregion
        #region Properties

        /// <summary>
        /// Fills the localized title template with the current event's title and the cow's display
        /// identity number.
        /// </summary>
        public string Title => string.Format(LocalizedResources.Event_With_Protocols_Title
        , NavigationService.CurrentEvent.TitleEvent, NavigationService.CurrentEvent.DisplayIdentityNumber);

        public string TitleNavigation => LocalizedResources.Event_With_Protocols_Title_Cell;

        #endregion
        #region Methods

        /// <summary>
        /// Builds the change record from the row, then routes by the row's flags. NeedSelectPen is
        /// checked before HasDetails, so a row needing both goes to pen selection. PenNumber must
        /// parse as an integer, or int.Parse throws before any branch runs.
        /// </summary>
        private async Task SelectProtocolCommandAsync(ProtocolItemViewModel protocolItemViewModel)
        {
            var protocolChange = new ProtocolChangeData
            {
                ProtocolNumber = protocolItemViewModel.ProtocolNumber,
                ProtocolName = protocolItemViewModel.ProtocolName,
                PenNumber = int.Parse(protocolItemViewModel.PenNumber),
                IsRemarkEditable = protocolItemViewModel.IsRemarkEditable
            };
            if (protocolItemViewModel.NeedSelectPen)
            {
                // Stored here because the pen screen returns through CloseFlowAfterPenSelection,
                // which applies whatever CurrentEvent.CurrentProtocol holds.
                NavigationService.CurrentEvent.CurrentProtocol = protocolChange;

                var hospitalPens = _batchEntryService.GetPens().Where(p => p.IsHospitalPen && p.IsEnabled)
                    .Select(p => new ChoiceDefinition()
                    {
                        Value = p.PenNumber,
                        Label = p.PenNumber.ToString()
                    }).ToList();

                var dairyPens = _batchEntryService.GetPens()
                    .Select(p => new ChoiceDefinition()
                    {
                        Value = p.PenNumber,
                        Label = p.PenNumber.ToString()
                    }).ToList();

                // Enabled hospital pens are offered when any exist; otherwise every pen from
                // GetPens is listed, enabled or not. The subtitle asks for a hospital pen only
                // when more than one hospital pen exists.
                var optionsToShow = hospitalPens?.Count > 0
                    ? hospitalPens
                    : dairyPens;

                await NavigationService.Navigation.Navigate<EventOptionsViewModel, EventChoiceSelection>(
                    new EventChoiceSelection()
                    {
                        ProtocolItem = protocolItemViewModel,
                        Type = ItemEntryType.PenSelection,
                        ItemNumber = StandardItemNumber.PEN,
                        ValueType = ItemValueType.Integer,
                        Title = LocalizedResources.Event_Entry_Pen_Title,
                        SubTitle = hospitalPens.Count > 1
                                    ? LocalizedResources.Event_With_Protocols_Select_Hospital_Pen
                                    : LocalizedResources.Event_With_Protocols_Select_Pen,
                        OptionItems = optionsToShow ?? new List<ChoiceDefinition>()
                    });
            }
            else if (protocolItemViewModel.HasDetails)
            {
                // The detail screen receives the row itself, while the change record stays on the
                // shared event.
                NavigationService.CurrentEvent.CurrentProtocol = protocolChange;

                await NavigationService.Navigation.Navigate<ProtocolDetailViewModel, object>(protocolItemViewModel);
            }
            else
            {
                // Nothing else needs to be asked, so the protocol is applied and the page closes.
                AddItemDataChange(protocolItemViewModel, protocolChange);
                await NavigationService.Navigation.Close(this);
            }
        }

        /// <summary>
        /// Applies a chosen protocol to the current event. AddEventProtocol always runs first, and
        /// MultiProtocol, MultiTreatment and Protocol worklists and cow-card events go on even when
        /// it returns false. The remark and pen steps then each either write a change or clear an
        /// old one. The protocol cell and CurrentProtocol are set last.
        /// </summary>
        private void AddItemDataChange(ProtocolItemViewModel protocolItemViewModel, ProtocolChangeData protocolChange)
        {
            if (_batchEntryService.AddEventProtocol(NavigationService.CurrentEvent.DairyCowId,
                NavigationService.CurrentEvent.EventCode,
                NavigationService.CurrentDairySummary.Id,
                NavigationService.CurrentUser.User.Id, protocolChange)
                    || NavigationService?.CurrentList?.ListType == WorklistType.MultiProtocol
                    || NavigationService?.CurrentList?.ListType == WorklistType.MultiTreatment
                    || NavigationService?.CurrentList?.ListType == WorklistType.Protocol
                    || NavigationService.AddEventFromCowcard)
            {
                // A non-blank remark becomes a REM item change, but only when the event defines a
                // REM item.
                if (protocolItemViewModel.Remark != null && !string.IsNullOrWhiteSpace(protocolItemViewModel.Remark))
                {
                    var remarkDefinition = NavigationService.CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.REM);

                    if (remarkDefinition != null)
                    {
                        var remarkChange = new ItemChangeData
                        {
                            ItemNumber = (int)StandardItemNumber.REM,
                            EntryType = remarkDefinition.EntryType,
                            ValueType = remarkDefinition.ValueType,
                            Value = protocolItemViewModel.Remark
                        };
                        if (_batchEntryService.AddEventItemChange(
                        NavigationService.CurrentEvent.DairyCowId,
                        NavigationService.CurrentEvent.EventCode,
                        NavigationService.CurrentDairySummary.Id,
                        NavigationService.CurrentUser.User.Id, remarkChange)
                            || NavigationService?.CurrentList?.ListType == WorklistType.MultiTreatment
                            || NavigationService?.CurrentList?.ListType == WorklistType.MultiProtocol
                            || NavigationService?.CurrentList?.ListType == WorklistType.Protocol
                            || NavigationService.AddEventFromCowcard)
                        {
                            // Any earlier REM entry is removed before the new one is added, so
                            // Items holds one entry per item number. The remark cell is locked
                            // unless the protocol allows editing.
                            var durationChangeData = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == remarkChange.ItemNumber);
                            if (durationChangeData != null)
                                NavigationService.CurrentEvent.Items.Remove(durationChangeData);
                            NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.RemarkIndex].Title = protocolItemViewModel.Remark;
                            NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.RemarkIndex].IsEnabled = protocolChange.IsRemarkEditable;
                            NavigationService.CurrentEvent.Items.Add(remarkChange);
                        }
                    }
                }
                else
                {
                    // A blank remark clears any REM change left by an earlier protocol, both in
                    // the service and on the event, and unlocks the remark cell.
                    var remarkChange = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.REM);
                    if (remarkChange != null)
                    {
                        _batchEntryService.RemoveEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode,
                        NavigationService.CurrentDairySummary.Id,
                        NavigationService.CurrentUser.User.Id, (int)StandardItemNumber.REM);
                        NavigationService.CurrentEvent.Items.Remove(remarkChange);
                        NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.RemarkIndex].Title = string.Empty;
                        NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.RemarkIndex].IsEnabled = true;
                    }
                }

                // A pen is written only for a real destination, meaning GoToPen is neither blank
                // nor the localized no-change text.
                if (protocolItemViewModel.GoToPen != null
                && !string.IsNullOrWhiteSpace(protocolItemViewModel.GoToPen)
                && protocolItemViewModel.GoToPen != LocalizedResources.Event_With_Protocols_Item_Pen_Value_No_Change)
                {
                    var penDefinition = NavigationService.CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.PEN);

                    // The value written comes from PenNumber, not GoToPen, and a parsed 0 writes
                    // nothing. For example, PenNumber "0" skips the change, while "12" writes pen
                    // 12 with IsEnabled false.
                    if (penDefinition != null && !string.IsNullOrEmpty(protocolItemViewModel.GoToPen)
                    && protocolItemViewModel.GoToPen != LocalizedResources.Event_With_Protocols_Item_Pen_Value_No_Change
                    && int.Parse(protocolItemViewModel.PenNumber) != PenZero)
                    {
                        var penChange = new ItemChangeData
                        {
                            ItemNumber = (int)StandardItemNumber.PEN,
                            EntryType = penDefinition.EntryType,
                            ValueType = penDefinition.ValueType,
                            Value = int.Parse(protocolItemViewModel.PenNumber),
                            IsEnabled = false
                        };
                        if (_batchEntryService.AddEventItemChange(
                        NavigationService.CurrentEvent.DairyCowId,
                        NavigationService.CurrentEvent.EventCode,
                        NavigationService.CurrentDairySummary.Id,
                        NavigationService.CurrentUser.User.Id, penChange)
                            || NavigationService?.CurrentList?.ListType == WorklistType.MultiTreatment
                            || NavigationService?.CurrentList?.ListType == WorklistType.Protocol
                            || NavigationService?.CurrentList?.ListType == WorklistType.MultiProtocol
                            || NavigationService.AddEventFromCowcard)
                        {
                            // Uses the same replace-then-add step as the remark. The pen cell then
                            // shows the number and is disabled.
                            var durationChangeData = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == penChange.ItemNumber);
                            if (durationChangeData != null)
                                NavigationService.CurrentEvent.Items.Remove(durationChangeData);
                            NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.PenIndex].Title = protocolItemViewModel.PenNumber;
                            NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.PenIndex].IsEnabled = false;
                            NavigationService.CurrentEvent.Items.Add(penChange);
                        }
                    }
                }
                else
                {
                    // With no destination pen, an earlier PEN change is removed and the pen cell
                    // reopened, unless PenIndex is 0.
                    var penChange = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.PEN);
                    if (penChange != null && NavigationService.CurrentEvent.PenIndex != 0)
                    {
                        _batchEntryService.RemoveEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode,
                        NavigationService.CurrentDairySummary.Id,
                        NavigationService.CurrentUser.User.Id, (int)StandardItemNumber.PEN);
                        NavigationService.CurrentEvent.Items.Remove(penChange);
                        NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.PenIndex].Title = string.Empty;
                        NavigationService.CurrentEvent.Cells[NavigationService.CurrentEvent.PenIndex].IsEnabled = true;
                    }
                }

                // Cell 1 shows the protocol name, and the change record stays on
                // CurrentEvent.CurrentProtocol for later steps.
                NavigationService.CurrentEvent.Cells[Protocol_cell_id].Title = protocolItemViewModel.ProtocolName;
                NavigationService.CurrentEvent.CurrentProtocol = protocolChange;
            }
        }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Opens help only when CheckConnection reports a connection; otherwise it returns
            // without opening the browser.
            if (!_networkHelper.CheckConnection(true, false)) return;
                await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }

        /// <summary>
        /// Runs when the pen screen raises CloseFlowAfterPenSelection. It applies the protocol
        /// stored in CurrentEvent.CurrentProtocol to the returned row, then closes this page
        /// without awaiting the close.
        /// </summary>
        private void CloseFlowAfterPenSelection(object sender, ProtocolItemViewModel protocolItem)
        {
            AddItemDataChange(protocolItem, NavigationService.CurrentEvent.CurrentProtocol);
            NavigationService.Navigation.Close(this);
        }
        #endregion
    }
}

/*
 * Holds one cow's row in a batch event entry: its identifiers, event code, item values, protocol
 * and display colors, plus editable cells built from item definitions by ItemEntryCellBuilder.
 * Setting ItemsDefinitions rebuilds Cells, subscribes to each cell's PropertyChanged and
 * recomputes readiness through UpdateEntryStatus, which needs Cells to be set first. Whenever a
 * cell's IsModified changes, readiness is recomputed and EventItemPropertyChanged is raised, while
 * each ToBeProcessed assignment also raises UpdateStatus. Remark and Protocol format localized
 * labels from Items and CurrentProtocol.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.UI;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class EventItemChangeViewModel : MvxViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Placeholder put into the remark label when Items holds no REM item.
        /// </summary>
        private const string RemarkEmpty = "-";
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IHerdService _herdService;
        private readonly IBatchEntryService _batchEntryService;
        private ItemEntryCellBuilder _cellBuilder;
        private int _id;
        private int _index;
        private ulong _dairyCowId;
        private string _displayId;
        private string _displayIdentityNumber;
        private MvxColor _foregroundColor;
        private MvxColor _backgroundColor;
        private ProtocolChangeData _currentProtocol;
        private bool _toBeProcessed = false;
        private IList<ItemEntryDefinition> _itemsDefinitions;
        /// <summary>
        /// Resolved from the MvvmCross container when the instance is created; supplies the
        /// fallback colors used by ForegroundColor and BackgroundColor.
        /// </summary>
        private readonly ITheme _theme = MvvmCross.Mvx.IoCProvider.Resolve<Dranovex.Mobile.Application.Themes.Interface.ITheme>();

        public EventItemChangeViewModel(IMorpheusNavigationService morpheusNavigationService,
            IHerdService herdService, IBatchEntryService batchEntryService)
        {
            _navigationService = morpheusNavigationService;
            _herdService = herdService;
            _batchEntryService = batchEntryService;
            // Replacing the builder through CellBuilder only affects cells built by later
            // ItemsDefinitions assignments.
            _cellBuilder = new ItemEntryCellBuilder(_navigationService, _herdService, _batchEntryService);
            SelectCellCommand = new MvxAsyncCommand<int>(SelectCellCommandExecuteAsync);
        }

        public DateTimeOffset EventDate { get; set; } = DateTimeOffset.Now;
        public string TitleEvent { get; set; }
        public int Id
        {
            get => _id;
            set
            {
                _id = value;
                RaisePropertyChanged();
            }
        }

        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                RaisePropertyChanged();
            }
        }

        public ulong DairyCowId
        {
            get => _dairyCowId;
            set
            {
                _dairyCowId = value;
                RaisePropertyChanged();
            }
        }

        public string DisplayCowNumber
        {
            get => _displayId;
            set
            {
                _displayId = value;
                RaisePropertyChanged();
            }
        }

        public string DisplayIdentityNumber
        {
            get => _displayIdentityNumber;
            set
            {
                _displayIdentityNumber = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Every assignment raises PropertyChanged and UpdateStatus, even when the value is
        /// unchanged.
        /// </summary>
        public bool ToBeProcessed
        {
            get => _toBeProcessed;
            set
            {
                _toBeProcessed = value;
                RaisePropertyChanged();

                UpdateStatus?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The entry is ready only when every required cell has been modified. For example, with
        /// three cells where one is required and unmodified, ToBeProcessed becomes false and the
        /// method returns early without calling the service. With no cells the loop is skipped and
        /// the status becomes true. Only a true result is sent to UpdateEventChangeStatus, together
        /// with the current dairy and user ids.
        /// </summary>
        public void UpdateEntryStatus()
        {
            foreach (GenericEventCellItem cell in Cells)
            {
                if (cell.IsRequired && !cell.IsModified)
                {
                    ToBeProcessed = false;
                    return;
                }
            }

            ToBeProcessed = true;

            _batchEntryService.UpdateEventChangeStatus(DairyCowId, EventCode,
                _navigationService.CurrentDairySummary.Id, _navigationService.CurrentUser.User.Id, ToBeProcessed);
        }

        public IMvxAsyncCommand<int> SelectCellCommand { get; }
        public int EventCode { get; set; }
        public StandardEventCode? StandardEventCode { get; set; }
        public List<ItemChangeData> Items { get; set; }
        public ulong EmbryoId { get; set; }
        public IList<ProtocolDefinition> Protocols { get; set; }
        public IList<GenericEventCellItem> Cells { get; set; }
        public IList<ItemEntryDefinition> ItemsDefinitions
        {
            get => _itemsDefinitions;
            set
            {
                _itemsDefinitions = value;
                // The builder receives this view model, so it can read properties already set
                // here, such as Items and EventCode.
                Cells = _cellBuilder.GetCellItemEntry(this);
                foreach (GenericEventCellItem cell in Cells)
                    cell.PropertyChanged += GenericEventCellItemOnPropertyChanged;

                // Computed right away so a freshly built row shows its status before any cell is
                // edited.
                UpdateEntryStatus();
            }
        }

        /// <summary>
        /// The command argument is a position in Cells, not a cell id, and the call is forwarded to
        /// that cell's own select command.
        /// </summary>
        private async Task SelectCellCommandExecuteAsync(int cellId)
        {
            Cells[cellId].SelectCellCommand.Execute();
        }

        public MvxColor ForegroundColor
        {
            // Equal foreground and background would hide the text, so the theme's black is used
            // instead. For example, gray set for both reads as black on white.
            get => _foregroundColor == _backgroundColor ? _theme.Black : _foregroundColor;
            set => _foregroundColor = value;
        }

        public MvxColor BackgroundColor
        {
            // Paired with ForegroundColor: when both colors match, the theme's white replaces the
            // background.
            get => _backgroundColor == _foregroundColor ? _theme.White : _backgroundColor;
            set => _backgroundColor = value;
        }

        private string _remark = string.Empty;

        public string Remark
        {
            get => _remark;
            set
            {
                // The assigned value is ignored; any assignment rebuilds the label from the first
                // REM item's value, or from "-" when Items is null or has no REM item.
                _remark = Items != null && Items.Any(x => x.ItemNumber == (int)StandardItemNumber.REM) ?
                    string.Format(LocalizedResources.Vetlist_Remark_Label,
                       Items.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.REM)?.Value) : string.Format(LocalizedResources.Vetlist_Remark_Label, RemarkEmpty);
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// True only when a protocol is set and the current list is of type Worklist.
        /// </summary>
        public bool HasProtocol => CurrentProtocol != null && _navigationService.CurrentList.ListType == WorklistType.Worklist;

        public string Protocol => CurrentProtocol != null
            ? string.Format(LocalizedResources.Vetlist_Protocol_Label, CurrentProtocol.ProtocolName)
            : string.Empty;

        public int CowCurrentLactation { get; set; }

        public ProtocolChangeData CurrentProtocol
        {
            get => _currentProtocol;
            set
            {
                // HasProtocol and Protocol are computed from this field, so they are notified
                // alongside it.
                SetProperty(ref _currentProtocol, value);
                RaisePropertyChanged(nameof(HasProtocol));
                RaisePropertyChanged(nameof(Protocol));
            }
        }

        public int RemarkIndex { get; internal set; }
        public int PenIndex { get; internal set; }
        public EventEntryItemViewModel EventDefinition { get; internal set; }
        public DateTimeOffset? DryDate { get; internal set; }
        public object EventName { get; internal set; }
        public ItemEntryCellBuilder CellBuilder { get => _cellBuilder; set => _cellBuilder = value; }

        public event PropertyChangedEventHandler EventItemPropertyChanged;
        /// <summary>
        /// Kept separate from PropertyChanged, so listeners hear about cell edits without receiving
        /// the row's ordinary property notifications.
        /// </summary>
        protected virtual void OnEventItemPropertyChanged([CallerMemberName] string propertyName = null)
        {
            EventItemPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void GenericEventCellItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsModified changes affect readiness. The raised name is this handler's name,
            // not a property name.
            if (e.PropertyName == nameof(GenericEventCellItem.IsModified))
            {
                UpdateEntryStatus();
                OnEventItemPropertyChanged(nameof(GenericEventCellItemOnPropertyChanged));
            }
        }

        public event EventHandler UpdateStatus;
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class TaskItemViewModel : BaseViewModel, ISimpleRowViewModel<TaskItemViewModel>
    {
        private const string _defaultLabel = "-";
        /// <summary>
        /// Appended after text that has been cut short, as TaskRemark does.
        /// </summary>
        private const string SufixCutString = "...";
        private const string RequiredCharacter = "*";
        private const int MaxSizeTaskName = 14;
        /// <summary>
        /// Remarks longer than this many characters are cut to this length before the suffix is
        /// added.
        /// </summary>
        private const int MaxSizeRemarkValue = 8;
        private const int MaxSizeProtocolName = 13;

        private ProtocolAction _protocolAction;
        private CowIndexViewModel _cowIndex;
        private IHerdService _herdService;
        private bool _isFirstInGroup;
        private int _totalDoneByAnimal;
        private int _totalTodoByAnimal;
        private bool _isSelected;
        /// <summary>
        /// Backing field that the IsSelected setter also writes.
        /// </summary>
        private bool _isNotFirstInGroupSelected;
        private string _displayIdenfityNumber;
        private StatusTaskRow _statusTaskRow;

        public TaskItemViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, ProtocolAction protocolAction, CowIndexViewModel cowIndex)
        {
            // _cowIndex is assigned before DisplayIdenfityNumber because CowNumber reads
            // _cowIndex.Index; reversing the order would dereference a null field.
            _cowIndex = cowIndex;
            _herdService = herdService;
            ProtocolAction = protocolAction;
            NavigationService = navigationService;
            DisplayIdenfityNumber = CowNumber;
            TouchSelectedCow = new MvxAsyncCommand(ShowCowCardCommandExecuteAsync);
        }

        public Guid Id => _protocolAction.Id;

        #region Properties

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // Selecting or clearing the row also writes this field for
                // IsNotFirstInGroupSelected, but only the IsSelected change is raised here.
                _isNotFirstInGroupSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public bool IsNotFirstInGroupSelected
        {
            get
            {
                return _isNotFirstInGroupSelected;
            }
            set
            {
                _isNotFirstInGroupSelected = value;
                RaisePropertyChanged(() => IsNotFirstInGroupSelected);
            }
        }

        public bool SearchMode { get; set; }

        public object Status { get; set; }

        /// <summary>
        /// These identity properties read through _cowIndex.Index on every access.
        /// </summary>
        public int? ControlNumber => _cowIndex.Index.ControlNumber;

        public int PenNumber => _protocolAction.PenNumber;

        public string PenNumberTitle => string.Format(LocalizedResources.Pen_Label_cell, _protocolAction.PenNumber);

        public ProtocolType ProtocolType => _protocolAction.ProtocolType;

        public string CowName => _cowIndex.Index.CowName;

        public string VisibleId => _cowIndex.Index.VisibleId;

        public string RegisteredName => _cowIndex.Index.RegisteredName;

        public string DisplayCowNumber => _cowIndex.Index.DisplayCowNumber;

        public string DisplayIdenfityNumber
        {
            get
            {
                return _displayIdenfityNumber;
            }

            set
            {
                _displayIdenfityNumber = value;
                RaisePropertyChanged(() => DisplayIdenfityNumber);
            }
        }

        public string SearchBy { get; set; }

        public string TaskDateFormatter => AppResources.DateTimeFormatSpecial;

        public StatusTaskRow StatusRow
        {
            get { return _statusTaskRow; }
            set
            {
                _statusTaskRow = value;
                RaisePropertyChanged(() => StatusRow);
            }
        }

        public string IsoId => _cowIndex.Index.IsoId;

        public bool IsRequired => _protocolAction.IsRequired;

        public string ElectronicId => _cowIndex.Index.ElectronicId;

        public string CowNumber => GetIdentifyValue(_cowIndex.Index);

        /// <summary>
        /// Skip is offered only with write access, for optional tasks that are still open; a
        /// required task can be marked done but is never offered Skip from this row.
        /// </summary>
        public bool ShowSkippedButton => HasWriteAccess && !_protocolAction.IsRequired && ProtocolAction.ActionStatus != ActionStatus.Completed && ProtocolAction.ActionStatus != ActionStatus.Skipped;

        /// <summary>
        /// Done and Undo are complementary under write access: Done while the action is neither
        /// Completed nor Skipped, Undo once it is either; without write access all three buttons
        /// are hidden.
        /// </summary>
        public bool ShowDoneButton => HasWriteAccess && ProtocolAction.ActionStatus != ActionStatus.Completed && ProtocolAction.ActionStatus != ActionStatus.Skipped;

        public bool ShowUndoButton => HasWriteAccess && (ProtocolAction.ActionStatus == ActionStatus.Completed || ProtocolAction.ActionStatus == ActionStatus.Skipped);

        public ulong DairyCowId => ProtocolAction.DairyCowId;

        public string TaskDate => ProtocolAction.ActionDate.ToString(UserViewModel.ShortDateFormat);

        public DateTimeOffset ActionDate => ProtocolAction.ActionDate;

        public string TaskRemark
        {
            get
            {
                // Example: the remark "Check left hoof" has 15 characters, more than 8, so it
                // shows as "Check le..."; a remark of 8 or fewer characters shows unchanged, and a
                // null or empty remark shows "-".
                return _protocolAction.Remark?.Length > MaxSizeRemarkValue ? _protocolAction.Remark.Substring(0, MaxSizeRemarkValue) + SufixCutString : (_protocolAction.Remark?.Length > 0 ? _protocolAction.Remark : "-") ?? "-";
            }
        }

        /// <summary>
        /// Example: with 2 done and 3 to do (total 5), an open row uses the to-do format with 2 and
        /// 5, while a row showing Undo uses the done format with 3 and 5; rows that are not first
        /// in their group, or have nothing done, get an empty string.
        /// </summary>
        public string ToDoVsDoneByAnimal => ShowLabelToDoVsDone ? (!ShowUndoButton ? string.Format(LocalizedResources.Tasks_ToDo_By_Animal, TotalDoneByAnimal, TotalByAnimal) : string.Format(LocalizedResources.Tasks_Done_By_Animal, TotalTodoByAnimal, TotalByAnimal)) : string.Empty;

        public ActionStatus TaskStatus => ProtocolAction.ActionStatus;

        public string TaskStatusDisplay
        {
            get
            {
                // Today's date at midnight is compared with the action's full date and time: an
                // action dated yesterday 09:00 is overdue, while one dated today 09:00 is not,
                // because midnight today is not later than it.
                if ((ProtocolAction.ActionStatus == ActionStatus.ToDo || ProtocolAction.ActionStatus == ActionStatus.ToDo) && DateTimeOffset.Now.Date > ProtocolAction.ActionDate.DateTime)
                    return LocalizedResources.Misc_Overdue.ToUpper();

                // Statuses other than the three listed fall through to an empty string.
                switch (ProtocolAction.ActionStatus)
                {
                    case ActionStatus.ToDo:
                        return LocalizedResources.Misc_ToDo.ToUpper();
                    case ActionStatus.Completed:
                        return LocalizedResources.Misc_Completed.ToUpper();
                    case ActionStatus.Skipped:
                        return LocalizedResources.Misc_Skipped.ToUpper();
                }


                return string.Empty;
            }
        }

        public string TaskTypeDisplay
        {
            get
            {
                // Any action type other than Treatment or TimedAI is labelled Other.
                switch (ProtocolAction.ActionType)
                {
                    case AnimalTaskType.Treatment:
                        return LocalizedResources.Protocol_Type_Treatment;
                    case AnimalTaskType.TimedAI:
                        return LocalizedResources.Protocol_Type_TAI;
                }

                return LocalizedResources.Protocol_Type_Other;
            }
        }

        public MvxAsyncCommand TouchSelectedCow { get; }

        public CowIndex CowIndex => _cowIndex.Index;

        public CowIndexViewModel Cow => _cowIndex;

        public AnimalTaskType ActionType => _protocolAction.ActionType;

        public string TaskName => (_protocolAction.ActionName?.Length > MaxSizeTaskName ? _protocolAction.ActionName : _protocolAction.ActionName ?? string.Empty).ToUpper();

        public string TaskNameOriginal => _protocolAction.ActionName;

        /// <summary>
        /// The special format is applied, then the text is uppercased and every period is removed.
        /// </summary>
        public string ActionDateFormatted => ActionDate.ToString(TaskDateFormatter).ToUpper().Replace(".", string.Empty);

        /// <summary>
        /// A null protocol name shows as "-", and the result is uppercased in every case.
        /// </summary>
        public string ProtocolName => (_protocolAction.ProtocolName?.Length > MaxSizeProtocolName ? _protocolAction.ProtocolName : (_protocolAction.ProtocolName ?? "-")).ToUpper();

        public ProtocolAction ProtocolAction
        {
            get => _protocolAction;
            set => _protocolAction = value;
        }

        public bool IsFirstInGroup
        {
            get => _isFirstInGroup;
            set
            {
                _isFirstInGroup = value;
                RaisePropertyChanged(() => IsFirstInGroup);
                RaisePropertyChanged(() => ShowLabelToDoVsDone);
                RaisePropertyChanged(() => ToDoVsDoneByAnimal);
            }
        }

        public int TotalDoneByAnimal
        {
            get => _totalDoneByAnimal;
            set
            {
                _totalDoneByAnimal = value;
                RaisePropertyChanged(() => TotalDoneByAnimal);
            }
        }

        public int TotalTodoByAnimal
        {
            get => _totalTodoByAnimal;
            set
            {
                _totalTodoByAnimal = value;
                RaisePropertyChanged(() => TotalTodoByAnimal);
            }
        }

        private int TotalByAnimal => TotalDoneByAnimal + TotalTodoByAnimal;
        #endregion

        #region Protected & Private Methods

        private async Task ShowCowCardCommandExecuteAsync()
        {
            // RunSafe wraps the fetch; a null cow stops here without touching navigation state.
            var cow = await RunSafe(() => _herdService.FetchCowAsync(NavigationService.CurrentDairySummary.Id, DairyCowId));
            if (cow == null) return;
            NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
            // These flags are written before Navigate so they are already in place when navigation
            // to the cow card starts; DataSourceCowcard marks the open-task list as the source.
            NavigationService.DisableCowNavigation = false;
            NavigationService.RetainScannerStatus = false;
            NavigationService.FromCowcard = true;
            NavigationService.DataSourceCowcard = DataSourceType.OpenTask;
            await NavigationService.Navigation.Navigate<CowCardViewModel>();
        }


        #endregion

        /// <summary>
        /// The row is its own display value for every index.
        /// </summary>
        public TaskItemViewModel GetDisplayValueForIndex(int index)
        {
            return this;
        }

        public int? Lact => _protocolAction.Lactation;

        public string Age => _protocolAction.Age;

        public int? Dcc => _protocolAction.DaysCarriedCalf;

        public int? Tbrd => _protocolAction.TimesBred;

        public int? Dim => _protocolAction.DaysInMilk;

        /// <summary>
        /// Lactation above zero shows the lactation items, exactly zero shows the times-bred items,
        /// and a null lactation shows neither.
        /// </summary>
        public bool ShowLactItems => _protocolAction.Lactation != null && _protocolAction.Lactation > 0;

        public bool ShowTbrdItems => _protocolAction.Lactation != null && _protocolAction.Lactation == 0;

        public string TaskDateDayOfWeek => ((_protocolAction.ActionDate).ToString(AppResources.DateTimeFormatDayOfWeek)).ToUpper();

        /// <summary>
        /// The to-do/done label appears only on the first row of a group, and only once at least
        /// one action counts as done.
        /// </summary>
        private bool ShowLabelToDoVsDone => TotalDoneByAnimal > 0 && IsFirstInGroup;

        /// <summary>
        /// Visual state of the row, assigned through StatusRow.
        /// </summary>
        public enum StatusTaskRow
        {
            None,
            Selected,
            Scanned,
            Complete,
            Current
        }
    }
}

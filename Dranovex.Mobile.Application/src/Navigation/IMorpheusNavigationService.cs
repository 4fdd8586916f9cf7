using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols;
using Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Tasks.Filters;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using Dranovex.Mobile.Data.Entities;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;

namespace Dranovex.Mobile.Application.Navigation
{
    public interface IMorpheusNavigationService
    {
        /// <summary>
        /// Carries a TagAssignationEvent, the same type as the settable FlowToRunAfterTagAssignment
        /// selection further down.
        /// </summary>
        event EventHandler<TagAssignationEvent> RunFlowAfterTagAssignment;

        /// <summary>
        /// Carries a ProtocolItemViewModel, the same type that CloseProtocolFlowAfterPenSelection
        /// receives.
        /// </summary>
        event EventHandler<ProtocolItemViewModel> CloseFlowAfterPenSelection;

        /// <summary>
        /// A list of EditCowItemViewModel definitions, kept apart from the single CurrentItemEntry
        /// selection further down.
        /// </summary>
        IList<EditCowItemViewModel> CurrentItemEntryDefinitions { get; set; }

        event EventHandler<ulong> CowChanged;
        /// <summary>
        /// Carries an int, the same type as the settable OpenTaskCount that follows.
        /// </summary>
        event EventHandler<int> OpenTasksChanged;
        int OpenTaskCount { get; set; }
        event EventHandler<string> AddedNewAnimal;
        event EventHandler NewCPDownloaded;
        event EventHandler<LastUpdateChangedEventArgs> LastUpdateChanged;
        /// <summary>
        /// Carries a bool and sits beside the settable IsDairyNotUpToDateDC305 flag.
        /// </summary>
        event EventHandler<bool> DairyNotUpToDateDC305;
        bool IsDairyNotUpToDateDC305 { get; set; }
        bool FromCowcard { get; set; }
        /// <summary>
        /// Get-only access to the underlying MvvmCross IMvxNavigationService.
        /// </summary>
        IMvxNavigationService Navigation { get; }
        UserViewModel CurrentUser { get; set; }
        DairyViewModel CurrentDairy { get; set; }
        bool NeedDataRefresh();
        DairySummary CurrentDairySummary { get; set; }
        List<int> DairyAssignableIdsItems { get; set; }
        List<int> DairyScannableIdsItems { get; set; }
        List<string> DairyQuarters { get; set; }
        List<int> DairySelectableItemsToShow { get; set; }
        Filter OpenTaskFilterTodo { get; set; }
        Filter OpenTaskFilterDone { get; set; }
        CowViewModel CurrentCow { get; set; }
        string AddedAnimal { get; set; }
        EventItemChangeViewModel CurrentEvent { get; set; }
        CowViewModel FemaleSelected { get; set; }
        IList<CowIndexViewModel> Herd { get; set; }

        /// <summary>
        /// These collections are get-only, so callers change their contents in place instead of
        /// assigning new ones; as MvxObservableCollections they raise collection-change
        /// notifications that bound lists pick up.
        /// </summary>
        MvxObservableCollection<CowIndexViewModel> FilteredHerd { get; }
        MvxObservableCollection<HerdFilterBase> AppliedFilters { get; }

        MvxObservableCollection<TaskItemViewModel> CurrentTasks { get; }
        MvxObservableCollection<TaskItemViewModel> TodoFilteredTask { get; }
        MvxObservableCollection<TaskItemViewModel> DoneFilteredTask { get; }
        MvxObservableCollection<TaskFilterBase> TaskAppliedFilters { get; }

        TaskTypeOptions TodoTaskTypeFilterSelection { get; set; }
        TaskTypeOptions DoneTaskTypeFilterSelection { get; set; }
        TaskStatusOptions DoneTaskStatusFilterSelection { get; set; }
        ProtocolTypeOptions TodoTaskProtocolTypeFilterSelection { get; set; }
        ProtocolTypeOptions DoneTaskProtocolTypeFilterSelection { get; set; }
        ProtocolPlan TmpTodoTaskProtocolFilterSelection { get; set; }
        ProtocolPlan TmpDoneTaskProtocolFilterSelection { get; set; }
        TaskOverdueOptions TodoTaskExcludeOverdueFilterSelection { get; set; }
        bool TodoTaskRequiredFilterSelection { get; set; }
        bool DoneTaskRequiredFilterSelection { get; set; }
        ProtocolPlan TodoTaskProtocolFilterSelection { get; set; }
        ProtocolPlan DoneTaskProtocolFilterSelection { get; set; }
        Responsible TodoTaskResponsibleFilterSelection { get; set; }
        Responsible DoneTaskResponsibleFilterSelection { get; set; }
        Responsible TmpTodoTaskResponsibleFilterSelection { get; set; }
        Responsible TmpDoneTaskResponsibleFilterSelection { get; set; }
        int TodoAppliedTaskFiltersCount { get; set; }
        int DoneAppliedTaskFiltersCount { get; set; }
        TaskTabs CurrentTaskTab { get; set; }

        TaskFilterViewModel TaskFilterViewModelInstance { get; set; }

        List<CowItemDefinition> DairyCowIdentityFilters { get; set; }

        bool IsDotIdFactorEnabled { get; set; }

        /// <summary>
        /// Progress goes out through the progressInPercentage callback, connectivity arrives as a
        /// parameter, and only tryGetNewDataForce has a default, false.
        /// </summary>
        Task NavigateToDairyAsync(DairySummary dairy, Action<int> progressInPercentage, bool isInternetConnectionAvailable,bool forcePreGeneration, bool tryGetNewDataForce = false);

        Task LoadCowsAsync(DairySummary dairy);

        Task LoadDairyInfoAsync(DairySummary dairy);

        DateTimeOffset? LastUpdateTimestamp { get; set; }

        bool DisableCowNavigation { get; set; }

        /// <summary>
        /// Returns a string-to-string context map, the same shape DiagnosticsHelper builds for
        /// crash reports.
        /// </summary>
        Dictionary<string, string> GetExceptionInfo();
        void ClearTodoTasksFilters();
        void ClearDoneTasksFilters();
        void ClearOpenTaskFilters();
        void ClearGridListViewOptions();

        ListViewModel CurrentList { get; set; }
        bool RetainScannerStatus { get; set; }
        bool FromEvents { get; set; }
        /// <summary>
        /// Get-only, like CurrentIdentityFilterDefault and GeneralWorklist, while most state on
        /// this interface is settable.
        /// </summary>
        bool CurrentDairyWriteAccess { get; }
        bool AddEventFromCowcard { get; set; }
        CalfItemViewModel CurrentCalfEntry { get; set; }
        Task ShowLabelDatNotIsUpTodate();
        Task ContinueFlowAfterTagAssignation();
        Task CloseProtocolFlowAfterPenSelection(ProtocolItemViewModel protocolItem);
        PrevBreedingItemViewModel CurrentCDatEntry { get; set; }
        FreshAndFrozenItemViewModel CurrentFreshAndFrozenEmbryo { get; set; }
        bool AvoidShow { get; set; }
        IList<ulong> UsedEmbryos { get; set; }
        bool FromEventList { get; set; }
        bool RunFlowForAssignTag { get; set; }
        string ElectronicId { get; set; }
        TagAssignationEvent FlowToRunAfterTagAssignment { get; set; }
        WorklistAnimalViewModel CurrentWorlistAnimal { get; set; }
        bool MarkAsDone { get; set; }
        IFirebaseTracker FirebaseTracker { get; }
        Type CurrentPage { get; set; }
        ListViewModel GeneralWorklist { get; }
        /// <summary>
        /// Written with its full namespace, so it does not depend on which WorklistType the imports
        /// would resolve to.
        /// </summary>
        Dranovex.Mobile.Data.Entities.WorklistType? CurrentListType { get; }
        IList<EventEntryItemViewModel> EventEntries { get; }
        EditCowItemViewModel CurrentItemEntry { get; set; }
        bool ShowEditItemNotification { get; set; }
        bool EditItemsSuccess { get; set; }
        bool BlockedScanning { get; set; }
        DataSourceType DataSourceCowcard { get; set; }
        CancellationTokenSource CancellationTokenSource { get; set; }
        AddEventViewModel AddEventViewModelInstance { get; set; }
        /// <summary>
        /// The token is its own settable property, so this contract does not tie it to the source
        /// declared above.
        /// </summary>
        CancellationToken CancellationToken { get; set; }
        bool IsBusy { get; set; }
        CowCardSegment CurrentCowCardTab { get; set; }
        CowItemDefinition CurrentIdentityFilterDefault { get; }
        Task RefreshDairyProductType(DairySummary dairySummary);
        IList<TaskItemViewModel> TodayTasks { get; set; }
        IdentificationType? IdentificationType { get; set; }

        /// <summary>
        /// Groups of ProtocolAction keyed by an int, the shape LINQ GroupBy yields.
        /// </summary>
        IEnumerable<IGrouping<int, ProtocolAction>> PensTasks { get; set; }
        CowIndexViewModel CurrentCowIndex { get; set; }
        TasksViewModel CurrentTaskList { get; set; }
        bool AddedEventFlow { get; set; }
        bool BackToTheCowcard { get; set; }
        VetlistAddEventViewModel VetlistAddEventViewModelInstance { get; set; }
        bool AllPenMode { get; set; }
        bool UndoOpenTaskFlow { get; set; }
        Task RefreshOpenTaskCount(DairySummary dairySummary, CowViewModel cow);
        List<TaskItemViewModel> TodoTasks();
        List<TaskItemViewModel> DoneTasks();
        ListViewOptions CurrentOpenTaskListViewOption { get; set; }
        ListViewOptions CurrentTodoListViewOption { get; set; }
        ListViewOptions CurrentHospitalListViewOption { get; set; }
        ListViewOptions CurrentVetlListViewOption { get; set; }
        ListViewOptions CurrentEventListViewOption { get; set; }
        EmbryoCriteriaFilter SelectedEmbryoFilterCriteria { get; set; }
        Task GetQuartersAsync();
    }
}

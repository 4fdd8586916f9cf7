using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Tasks.Filters;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
	public class TaskFilterViewModel : BaseViewModel
	{
		#region Private Varaibles

		private TaskTypeOptions _todoTaskTypeFilterSelection;
		private TaskTypeOptions _doneTaskTypeFilterSelection;

		private TaskStatusOptions _doneTaskStatusFilterSelection;

		private ProtocolTypeOptions _todoTaskProtocolTypeFilterSelection;
		private ProtocolTypeOptions _doneTaskProtocolTypeFilterSelection;

		private TaskOverdueOptions _todoTaskExcludeOverdueFilterSelection;

		private int _appliedTodoTaskFiltersCount;
		private int _appliedDoneTaskFiltersCount;
		/// <summary>
		/// Shared by both tabs; the constructor loads it from the saved required setting of the
		/// current tab.
		/// </summary>
		bool _isOnlyRequiredTask;

		/// <summary>
		/// A null protocol means no protocol filter: the protocol helpers add nothing and the
		/// labels fall back to the all-protocols text.
		/// </summary>
		private ProtocolPlan _selectedProtocol;
		private Responsible _selectedResponsible;
		private string _filteredResults;

		private String _displayProtocolValue;
		private string _displayProtocolLabel;
		private  string _displayResponsibleLabel;
		private string _displayResponsibleValue;
		/// <summary>
		/// Stops repeated taps from opening more than one picker. The picker commands set it under
		/// a lock, and ViewAppearing clears it when this screen shows again.
		/// </summary>
		bool clicked = false;

		/// <summary>
		/// The constructor creates only the current tab's composite; the other one stays null
		/// unless ApplyTaskFiltersSetup loads a saved one.
		/// </summary>
		private FilterComposite _filterTodo;
		private FilterComposite _filterDone;

		#endregion

		/// <summary>
		/// CurrentTaskTab is read here and decides section visibility, which saved choices are
		/// loaded and which composite exists, so the tab must already be set when the screen is
		/// created.
		/// </summary>
		public TaskFilterViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, ISoundHelper soundHelper)
		{
			NavigationService = navigationService;
			APIClientService = herdService;
			SoundHelper = soundHelper;
			BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
			ClearFiltersCommand = new MvxCommand(ClearFiltersCommandExecute);
			ApplyFiltersCommand = new MvxAsyncCommand(ApplyFiltersCommandExecuteasync);
			_isOnlyRequiredTask = false;
			IsVisibleTaskStatusFilter = NavigationService.CurrentTaskTab == TaskTabs.Todo ? false : true;
			IsVisibleResponsibleFilter = NavigationService.CurrentTaskTab == TaskTabs.Todo ? false : true;
			IsVisibleOverdueFilter = NavigationService.CurrentTaskTab == TaskTabs.Todo ? true : false;


			SelectTaskTypeItemCommand = new MvxCommand<TaskTypeItemViewModel>(SelectTaskTypeCommandAsync);
			TaskTypeItems = new ObservableCollection<TaskTypeItemViewModel>();
			// Each enum value becomes one unselected item, in Enum.GetValues order. All items
			// share one command, so the handler receives the tapped item.
			// ClearFiltersCommandExecute treats item 0 as the reset choice.
			Enum.GetValues(typeof(TaskTypeOptions)).OfType<TaskTypeOptions>().ToList().ForEach(taskType => TaskTypeItems.Add(new TaskTypeItemViewModel(taskType)
			{
				Selected = false,
				SelectItemCommand = SelectTaskTypeItemCommand
			}));

			SelectTaskStatusItemCommand = new MvxCommand<TaskStatusItemViewModel>(SelectTaskStatusCommandAsync);
			TaskStatusItems = new ObservableCollection<TaskStatusItemViewModel>();
			Enum.GetValues(typeof(TaskStatusOptions)).OfType<TaskStatusOptions>().ToList().ForEach(taskStatus => TaskStatusItems.Add(new TaskStatusItemViewModel(taskStatus)
			{
				Selected = false,
				SelectItemCommand = SelectTaskStatusItemCommand
			}));


			SelectProtocolTypeItemCommand = new MvxCommand<ProtocolTypeItemViewModel>(SelectProtocolTypeCommandAsync);
			ProtocolTypeItems = new ObservableCollection<ProtocolTypeItemViewModel>();
			Enum.GetValues(typeof(ProtocolTypeOptions)).OfType<ProtocolTypeOptions>().ToList().ForEach(taskProtocolType => ProtocolTypeItems.Add(new ProtocolTypeItemViewModel(taskProtocolType)
			{
				Selected = false,
				SelectItemCommand = SelectProtocolTypeItemCommand
			}));

			SelectTaskOverdueItemCommand = new MvxCommand<TaskOverdueItemViewModel>(SelectTaskOverdueCommandAsync);
			TaskOverdueItems = new ObservableCollection<TaskOverdueItemViewModel>();
			Enum.GetValues(typeof(TaskOverdueOptions)).OfType<TaskOverdueOptions>().ToList().ForEach(taskOverdue => TaskOverdueItems.Add(new TaskOverdueItemViewModel(taskOverdue)
			{
				Selected = false,
				SelectItemCommand = SelectTaskOverdueItemCommand
			}));

			// Default label until ClearLabels runs in ViewAppearing and fills it from the restored
			// protocol.
			DisplayProtocolLabel = LocalizedResources.Protocol_All_Label;

			switch (NavigationService.CurrentTaskTab)
			{
				case TaskTabs.Todo:
					_filterTodo = new FilterComposite();

					_todoTaskTypeFilterSelection = NavigationService.TodoTaskTypeFilterSelection;
					_todoTaskProtocolTypeFilterSelection = NavigationService.TodoTaskProtocolTypeFilterSelection;
					_isOnlyRequiredTask = NavigationService.TodoTaskRequiredFilterSelection;
					_todoTaskExcludeOverdueFilterSelection = NavigationService.TodoTaskExcludeOverdueFilterSelection;

					// First throws if no item has the saved value; because every enum value has an
					// item, the saved value must be a defined member of the enum.
					TaskTypeItems.First(x => x.Setting == NavigationService.TodoTaskTypeFilterSelection).Selected = true;
					ProtocolTypeItems.First(x => x.Setting == NavigationService.TodoTaskProtocolTypeFilterSelection).Selected = true;
					TaskOverdueItems.First(x => x.Setting == NavigationService.TodoTaskExcludeOverdueFilterSelection).Selected = true;
					SelectedProtocol = NavigationService.TodoTaskProtocolFilterSelection;
					SelectedResponsible = NavigationService.TodoTaskResponsibleFilterSelection;
					NavigationService.TodoTaskProtocolFilterSelection = SelectedProtocol;
					break;
				case TaskTabs.Done:
					_filterDone = new FilterComposite();

					_doneTaskTypeFilterSelection = NavigationService.DoneTaskTypeFilterSelection;
					_doneTaskProtocolTypeFilterSelection = NavigationService.DoneTaskProtocolTypeFilterSelection;
					_isOnlyRequiredTask = NavigationService.DoneTaskRequiredFilterSelection;
					_doneTaskStatusFilterSelection = NavigationService.DoneTaskStatusFilterSelection;

					TaskStatusItems.First(x => x.Setting == NavigationService.DoneTaskStatusFilterSelection).Selected = true;
					TaskTypeItems.First(x => x.Setting == NavigationService.DoneTaskTypeFilterSelection).Selected = true;
					ProtocolTypeItems.First(x => x.Setting == NavigationService.DoneTaskProtocolTypeFilterSelection).Selected = true;
					SelectedProtocol = NavigationService.DoneTaskProtocolFilterSelection;
					SelectedResponsible = NavigationService.DoneTaskResponsibleFilterSelection;
					NavigationService.DoneTaskProtocolFilterSelection = SelectedProtocol;
					break;
			}

			SelectProtocolPlanFilterCommand = new MvxCommand(SelectProtocolPlanFilterCommandExecute);
			SelectResponsibleFilterCommand = new MvxCommand(SelectResponsibleFilterCommandExecute);

			// Stores this instance on the navigation service, so the open filter screen can be
			// reached through that service.
			NavigationService.TaskFilterViewModelInstance = this;
		}

		#region Commands

		public ICommand BackCommand { get; }

		public ICommand ClearFiltersCommand { get; }

		public ICommand ApplyFiltersCommand { get; }

		#endregion

		#region Properties

		public IList<HerdReproFilter> ReproFilters { get; }

		public IList<HerdReproFilter> TasksFilters { get; }

		public ObservableCollection<TaskTypeItemViewModel> TaskTypeItems { get; private set; }

		public IMvxCommand<TaskTypeItemViewModel> SelectTaskTypeItemCommand { get; }

		public ObservableCollection<TaskStatusItemViewModel> TaskStatusItems { get; private set; }

		public ObservableCollection<ProtocolTypeItemViewModel> ProtocolTypeItems { get; private set; }

		public ObservableCollection<TaskOverdueItemViewModel> TaskOverdueItems { get; private set; }

		public IMvxCommand<TaskStatusItemViewModel> SelectTaskStatusItemCommand { get; }

		public IMvxCommand<ProtocolTypeItemViewModel> SelectProtocolTypeItemCommand { get; }

		public IMvxCommand<TaskOverdueItemViewModel> SelectTaskOverdueItemCommand { get; }

		public IMvxCommand SelectProtocolPlanFilterCommand { get; }
		public IMvxCommand SelectResponsibleFilterCommand { get; }

		public IList<ProtocolDefinition> Protocols { get; set; }

		public String DisplayProtocolValue
		{
			get { return _displayProtocolValue; }
			set
			{
				_displayProtocolValue = value;
				RaisePropertyChanged(() => DisplayProtocolValue);
			}
		}

		public string DisplayProtocolLabel
		{
			get { return _displayProtocolLabel; }
			set
			{
				_displayProtocolLabel = value;
				RaisePropertyChanged(() => DisplayProtocolLabel);
			}

		}

		public bool IsOnlyRequiredTask
		{
			get { return _isOnlyRequiredTask; }
			set
			{
				_isOnlyRequiredTask = value;
				RaisePropertyChanged(() => IsOnlyRequiredTask);
			}
		}

		/// <summary>
		/// Set once in the constructor; with no change notification, bindings see only that value.
		/// </summary>
		public bool IsVisibleTaskStatusFilter { get; set; }

		public bool IsVisibleOverdueFilter { get; set; }

		public bool IsVisibleResponsibleFilter { get; set; }

		public bool IsClearFilters { get; set; }

		public string FilteredResults
		{
			get => _filteredResults;
			set
			{
				_filteredResults = value;
				RaisePropertyChanged(() => FilteredResults);
			}
		}

		public void ApplyTaskFilters()
		{
			switch (NavigationService.CurrentTaskTab)
			{
				case TaskTabs.Todo:
					var filteredTodo = new List<TaskItemViewModel>();

					foreach (var tasks in NavigationService.CurrentTasks.Where(x => x.TaskStatus == ActionStatus.ToDo || x.TaskStatus == ActionStatus.ToDo))
					{
						if (_filterTodo.ApplyFilter(tasks))
							filteredTodo.Add(tasks);
					}

					// The filtered list receives the whole new result, so it holds exactly the
					// tasks kept on this run, and the count shown with it is the one from the last
					// rebuild.
					NavigationService.TodoFilteredTask.ReplaceWith(filteredTodo);
					NavigationService.TodoAppliedTaskFiltersCount = _appliedTodoTaskFiltersCount;
					break;
				case TaskTabs.Done:
					var filteredDone = new List<TaskItemViewModel>();
					foreach (TaskItemViewModel tasks in NavigationService.CurrentTasks.Where(x => x.TaskStatus == ActionStatus.Completed || x.TaskStatus == ActionStatus.Skipped))
					{
						if (_filterDone.ApplyFilter(tasks))
							filteredDone.Add(tasks);
					}
					NavigationService.DoneFilteredTask.ReplaceWith(filteredDone);
					NavigationService.DoneAppliedTaskFiltersCount = _appliedDoneTaskFiltersCount;
					break;
			}
		}

		/// <summary>
		/// Refreshes both tabs' filtered lists, not only the current one, using composites and
		/// counts saved by earlier applies. A tab with no composite shows every task of its
		/// statuses.
		/// </summary>
		public void ApplyTaskFiltersSetup()
		{
			#region Open previous applied filters on another task 

			if (NavigationService.OpenTaskFilterTodo != null)
			{
				// The saved value is cast back to FilterComposite, so anything else stored there
				// throws InvalidCastException.
				_filterTodo = (FilterComposite)NavigationService.OpenTaskFilterTodo;
				_appliedTodoTaskFiltersCount = NavigationService.TodoAppliedTaskFiltersCount;
			}

			if (NavigationService.OpenTaskFilterDone != null)
			{
				_filterDone = (FilterComposite)NavigationService.OpenTaskFilterDone;
				_appliedDoneTaskFiltersCount = NavigationService.DoneAppliedTaskFiltersCount;
			}

			
			var filteredTodo = new List<TaskItemViewModel>();
			foreach (var tasks in NavigationService.CurrentTasks.Where(x => x.TaskStatus == ActionStatus.ToDo || x.TaskStatus == ActionStatus.ToDo))
			{
				if ((_filterTodo != null && _filterTodo.ApplyFilter(tasks)) || _filterTodo == null)
					filteredTodo.Add(tasks);
			}

			NavigationService.TodoFilteredTask.ReplaceWith(filteredTodo);
			NavigationService.TodoAppliedTaskFiltersCount = _appliedTodoTaskFiltersCount;
			

			var filteredDone = new List<TaskItemViewModel>();
			foreach (TaskItemViewModel tasks in NavigationService.CurrentTasks.Where(x => x.TaskStatus == ActionStatus.Completed || x.TaskStatus == ActionStatus.Skipped))
			{
				if ((_filterDone != null && _filterDone.ApplyFilter(tasks)) || _filterDone == null)
					filteredDone.Add(tasks);
			}
			NavigationService.DoneFilteredTask.ReplaceWith(filteredDone);
			NavigationService.DoneAppliedTaskFiltersCount = _appliedDoneTaskFiltersCount;

			#endregion
		}

		public ProtocolPlan SelectedProtocol
		{
			get { return _selectedProtocol; }
			set
			{
				_selectedProtocol = value;
				RaisePropertyChanged(() => SelectedProtocol);
			}
		}

		public Responsible SelectedResponsible
		{
			get { return _selectedResponsible; }
			set
			{
				_selectedResponsible = value;
				RaisePropertyChanged(() => SelectedResponsible);
			}
		}

		public string DisplayResponsibleLabel
		{
			get { return _displayResponsibleLabel; }
			set
			{
				_displayResponsibleLabel = value;
				RaisePropertyChanged(() => DisplayResponsibleLabel);
			}
		}

		public string DisplayResponsibleValue
		{
			get { return _displayResponsibleValue; }
			set
			{
				_displayResponsibleValue = value;
				RaisePropertyChanged(() => DisplayResponsibleValue);
			}
		}

		#endregion

		#region Lifecyle

		public override async Task Initialize()
		{
			await base.Initialize();
		}

		/// <summary>
		/// Runs each time the screen shows, including the return from a protocol or responsible
		/// picker. It rebuilds the labels from the current selection and re-enables the pickers by
		/// clearing the guard flag.
		/// </summary>
		public override void ViewAppearing()
		{

			base.ViewAppearing();
			ClearLabels();
			clicked = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Closes without SetupSelectionOptions, so pending choices are dropped and the next visit
		/// starts from the saved values.
		/// </summary>
		private async Task BackCommandExecuteAsync()
		{
			await NavigationService.Navigation.Close(this);
		}

		/// <summary>
		/// Resets only pending choices; nothing reaches the navigation service or the filtered
		/// lists until Apply. The responsible choice is cleared only on Done because only Done has
		/// that filter.
		/// </summary>
		private void ClearFiltersCommandExecute()
		{
			if (NavigationService.CurrentTaskTab == TaskTabs.Todo)
			{
				_todoTaskTypeFilterSelection = TaskTypeOptions.AllTaskTypes;
				_todoTaskProtocolTypeFilterSelection = ProtocolTypeOptions.AllProtocolTypes;
				_todoTaskExcludeOverdueFilterSelection = TaskOverdueOptions.IncludeOverdue;
			}
			else
			{
				_doneTaskTypeFilterSelection = TaskTypeOptions.AllTaskTypes;
				_doneTaskProtocolTypeFilterSelection = ProtocolTypeOptions.AllProtocolTypes;
				_doneTaskStatusFilterSelection = TaskStatusOptions.AllTaskStatus;
				SelectedResponsible = null;
			}
			// Item 0 of each list is marked as the reset choice, matching the All and
			// IncludeOverdue values set above.
			TaskTypeItems[0].Selected = true;
			TaskStatusItems[0].Selected = true;
			ProtocolTypeItems[0].Selected = true;
			TaskOverdueItems[0].Selected = true;
			SelectedProtocol = null;
			IsOnlyRequiredTask = false;
			ClearLabels();
		}

		/// <summary>
		/// Fills the display labels from the current selection. A chosen protocol shows its number
		/// as label and its name as value; no protocol shows the all-protocols label and an empty
		/// value. The responsible label is filled only on the Done tab: the chosen name, or the
		/// all-responsible text when none is chosen.
		/// </summary>
		void ClearLabels()
		{
			if (NavigationService.CurrentTaskTab == TaskTabs.Done)
			{
				if (SelectedResponsible != null)
				{
					DisplayResponsibleLabel = SelectedResponsible.Name;
				}
				else
				{
					DisplayResponsibleLabel = LocalizedResources.Responsible_All_Label;
				}
			}

			if (NavigationService.CurrentTaskTab == TaskTabs.Done)
			{
				if (SelectedProtocol != null)
				{
					DisplayProtocolLabel = SelectedProtocol.ProtocolNumber.ToString();
					DisplayProtocolValue = SelectedProtocol.ProtocolName;
				}
				else
				{
					DisplayProtocolLabel = LocalizedResources.Protocol_All_Label;
					DisplayProtocolValue = string.Empty;
				}
			}

			if (NavigationService.CurrentTaskTab == TaskTabs.Todo)
			{
				if (SelectedProtocol != null)
				{
					DisplayProtocolLabel = SelectedProtocol.ProtocolNumber.ToString();
					DisplayProtocolValue = SelectedProtocol.ProtocolName;
				}
				else
				{
					DisplayProtocolLabel = LocalizedResources.Protocol_All_Label;
					DisplayProtocolValue = string.Empty;
				}
			}
		}

		/// <summary>
		/// Order matters: SetupSelectionOptions must save the choices and rebuild the composite and
		/// count before ApplyTaskFilters reads them, and closing comes last.
		/// </summary>
		private async Task ApplyFiltersCommandExecuteasync()
		{
			SetupSelectionOptions();

			ApplyTaskFilters();
			await NavigationService.Navigation.Close(this);
		}

		/// <summary>
		/// Marks the tapped item and stores its setting for the current tab only; the other tab's
		/// pending choice is left unchanged. It locks on the same object as the picker commands.
		/// </summary>
		private void SelectTaskTypeCommandAsync(TaskTypeItemViewModel vm)
		{
			lock (this)
			{
				vm.Selected = true;
				switch (NavigationService.CurrentTaskTab)
				{
					case TaskTabs.Todo:
						_todoTaskTypeFilterSelection = vm.Setting;
						break;
					case TaskTabs.Done:
						_doneTaskTypeFilterSelection = vm.Setting;
						break;
				}
			}
		}

		/// <summary>
		/// Status filtering exists only on Done, so the Done field is written whatever the tab.
		/// </summary>
		private void SelectTaskStatusCommandAsync(TaskStatusItemViewModel vm)
		{
			lock (this)
			{
				vm.Selected = true;
				_doneTaskStatusFilterSelection = vm.Setting;
			}
		}

		private void SelectProtocolTypeCommandAsync(ProtocolTypeItemViewModel vm)
		{
			lock (this)
			{
				vm.Selected = true;
				switch (NavigationService.CurrentTaskTab)
				{
					case TaskTabs.Todo:
						_todoTaskProtocolTypeFilterSelection = vm.Setting;
						break;
					case TaskTabs.Done:
						_doneTaskProtocolTypeFilterSelection = vm.Setting;
						break;
				}
			}
		}

		private void SelectTaskOverdueCommandAsync(TaskOverdueItemViewModel vm)
		{
			lock (this)
			{
				vm.Selected = true;
				_todoTaskExcludeOverdueFilterSelection = vm.Setting;
			}
		}

		private void SetupSelectionOptions()
		{
			switch (NavigationService.CurrentTaskTab)
			{
				case TaskTabs.Todo:
					NavigationService.TodoTaskTypeFilterSelection = _todoTaskTypeFilterSelection;
					NavigationService.TodoTaskProtocolTypeFilterSelection = _todoTaskProtocolTypeFilterSelection;
					NavigationService.TmpTodoTaskProtocolFilterSelection = _selectedProtocol;
					NavigationService.TodoTaskProtocolFilterSelection = _selectedProtocol;
					NavigationService.TodoTaskExcludeOverdueFilterSelection = _todoTaskExcludeOverdueFilterSelection;
					NavigationService.TodoTaskRequiredFilterSelection = _isOnlyRequiredTask;
					_appliedTodoTaskFiltersCount = 0;
					_filterTodo.Clear();
					GetTodoTaskTypeFiltered();
					GetTodoProtocolTypeFiltered();
					GetTodoProtocolFiltered();
					GetTodoExcludeOverdueFiltered();
					GetTodoRequiredFiltered();
					// Saves the rebuilt composite so ApplyTaskFiltersSetup can reapply it later.
					NavigationService.OpenTaskFilterTodo = _filterTodo;
					break;
				case TaskTabs.Done:
					NavigationService.DoneTaskTypeFilterSelection = _doneTaskTypeFilterSelection;
					NavigationService.DoneTaskStatusFilterSelection = _doneTaskStatusFilterSelection;
					NavigationService.DoneTaskProtocolTypeFilterSelection = _doneTaskProtocolTypeFilterSelection;
					NavigationService.TmpDoneTaskProtocolFilterSelection = _selectedProtocol;
					NavigationService.DoneTaskProtocolFilterSelection = _selectedProtocol;
					NavigationService.TmpDoneTaskResponsibleFilterSelection = _selectedResponsible;
					NavigationService.DoneTaskResponsibleFilterSelection = _selectedResponsible;
					NavigationService.DoneTaskRequiredFilterSelection = _isOnlyRequiredTask;
					_appliedDoneTaskFiltersCount = 0;
					_filterDone.Clear();
					GetDoneTaskTypeFiltered();
					GetDoneTaskStatusFiltered();
					GetDoneProtocolTypeFiltered();
					GetDoneProtocolFiltered();
					GetDoneResponsibleFiltered();
					GetDoneRequiredFiltered();
					NavigationService.OpenTaskFilterDone = _filterDone;
					break;
			}

		}

		/// <summary>
		/// The flag is checked and set under a lock, so a quick second tap returns early. The flag
		/// stays set until ViewAppearing clears it. Navigation runs on Task.Run, so the command
		/// returns without waiting for the picker.
		/// </summary>
		private void SelectProtocolPlanFilterCommandExecute()
		{
			lock (this)
			{
				if (clicked)
					return;
				clicked = true;
			}

			Task.Run(async () => await NavigationService.Navigation.Navigate<ProtocolFilterViewModel>());
		}

		/// <summary>
		/// Same guard and non-awaited navigation as the protocol picker, opening the responsible
		/// picker instead.
		/// </summary>
		private void SelectResponsibleFilterCommandExecute()
		{
			lock (this)
			{
				if (clicked)
					return;
				clicked = true;
			}

			Task.Run(async () => await NavigationService.Navigation.Navigate<ResponsibleFilterViewModel>());
		}

		/// <summary>
		/// Only TimedAI, Treatment and Other add a filter. Any other value, AllTaskTypes included, means no
		/// task type filter and adds nothing to the count.
		/// </summary>
		void GetTodoTaskTypeFiltered()
		{
			switch (NavigationService.TodoTaskTypeFilterSelection)
			{
				case TaskTypeOptions.TimedAI:
				case TaskTypeOptions.Treatment:
				case TaskTypeOptions.Other:
					_filterTodo.Add(new FilterTaskType(NavigationService.TodoTaskTypeFilterSelection));
					_appliedTodoTaskFiltersCount++;
					break;
			}
		}

		void GetDoneTaskTypeFiltered()
		{
			switch (NavigationService.DoneTaskTypeFilterSelection)
			{
				case TaskTypeOptions.TimedAI:
				case TaskTypeOptions.Treatment:
				case TaskTypeOptions.Other:
					_filterDone.Add(new FilterTaskType(NavigationService.DoneTaskTypeFilterSelection));
					_appliedDoneTaskFiltersCount++;
					break;
			}
		}

		/// <summary>
		/// Only Completed and Skipped narrow the Done list. Other values leave both statuses
		/// visible.
		/// </summary>
		void GetDoneTaskStatusFiltered()
		{
			switch (NavigationService.DoneTaskStatusFilterSelection)
			{
				case TaskStatusOptions.Completed:
				case TaskStatusOptions.Skipped:
					_filterDone.Add(new FilterStatus(NavigationService.DoneTaskStatusFilterSelection));
					_appliedDoneTaskFiltersCount++;
					break;
			}
		}

		/// <summary>
		/// Reproduction and Other each add a protocol type filter; any other value, such as
		/// AllProtocolTypes, adds nothing and leaves the count unchanged.
		/// </summary>
		void GetTodoProtocolTypeFiltered()
		{
			switch (NavigationService.TodoTaskProtocolTypeFilterSelection)
			{
				case ProtocolTypeOptions.Reproduction:
				case ProtocolTypeOptions.Other:
					_filterTodo.Add(new FilterProtocolType(NavigationService.TodoTaskProtocolTypeFilterSelection));
					_appliedTodoTaskFiltersCount++;
					break;
			}
		}

		void GetDoneProtocolTypeFiltered()
		{
			switch (NavigationService.DoneTaskProtocolTypeFilterSelection)
			{
				case ProtocolTypeOptions.Reproduction:
				case ProtocolTypeOptions.Other:
					_filterDone.Add(new FilterProtocolType(NavigationService.DoneTaskProtocolTypeFilterSelection));
					_appliedDoneTaskFiltersCount++;
					break;
			}
		}

		/// <summary>
		/// Adds a required-task filter only when the saved required setting is true; false leaves
		/// the composite and count unchanged.
		/// </summary>
		void GetTodoRequiredFiltered()
		{
			if (NavigationService.TodoTaskRequiredFilterSelection)
			{
				_filterTodo.Add(new FilterRequired());
				_appliedTodoTaskFiltersCount++;
			}
		}

		void GetDoneRequiredFiltered()
		{
			if (NavigationService.DoneTaskRequiredFilterSelection)
			{
				_filterDone.Add(new FilterRequired());
				_appliedDoneTaskFiltersCount++;
			}
		}

		/// <summary>
		/// Any saved overdue option other than IncludeOverdue adds one exclusion filter and counts
		/// as one.
		/// </summary>
		void GetTodoExcludeOverdueFiltered()
		{
			if (NavigationService.TodoTaskExcludeOverdueFilterSelection != TaskOverdueOptions.IncludeOverdue)
			{
				_filterTodo.Add(new FilterExcludeOverdue());
				_appliedTodoTaskFiltersCount++;
			}
		}

		/// <summary>
		/// A saved protocol adds one protocol filter; null means tasks of any protocol pass.
		/// </summary>
		void GetTodoProtocolFiltered()
		{
			if (NavigationService.TodoTaskProtocolFilterSelection != null)
			{
				_filterTodo.Add(new FilterProtocol(NavigationService.TodoTaskProtocolFilterSelection));
				_appliedTodoTaskFiltersCount++;
			}
		}
		/// <summary>
		/// Done counterpart of the protocol helper, using the Done protocol selection.
		/// </summary>
		void GetDoneProtocolFiltered()
		{
			if (NavigationService.DoneTaskProtocolFilterSelection != null)
			{
				_filterDone.Add(new FilterProtocol(NavigationService.DoneTaskProtocolFilterSelection));
				_appliedDoneTaskFiltersCount++;
			}
		}
		/// <summary>
		/// The responsible filter is built only for Done; a null selection means tasks of any
		/// responsible pass and adds nothing to the count.
		/// </summary>
		void GetDoneResponsibleFiltered()
		{
			if (NavigationService.DoneTaskResponsibleFilterSelection != null)
			{
				_filterDone.Add(new FilterResponsible(NavigationService.DoneTaskResponsibleFilterSelection));
				_appliedDoneTaskFiltersCount++;
			}

		}

		#endregion
	}
}

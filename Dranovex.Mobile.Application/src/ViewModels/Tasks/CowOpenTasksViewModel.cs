/*
 * Loads and shows the open protocol tasks of the current cow. GetCowOpenTasksAsync checks
 * connectivity, fetches the tasks, builds sorted task item view models, replaces OpenTasks and
 * stores the count on the navigation service. A finally block raises a change for OpenTasks on
 * every exit. _currentCowId holds the last cow whose tasks were loaded, so ViewAppearing skips
 * reloading that same cow. A cow change triggers a reload, except on Android when the tasks tab is
 * not showing.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Helpers.Tasks;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class CowOpenTasksViewModel : HerdViewModelBase, PageViewModel.IExtendedMvxPagedViewModel
    {
        private readonly IProtocolService _protocolService;
        private readonly WorklistSoundHelper _worklistSoundHelper;
        private readonly IHerdService _herdService;
        private ulong _currentCowId;
        private readonly IDairyService _dairyService;
        private readonly INetworkHelper _networkHelper;
        private readonly ITheme _theme;
        public MorpheusObservableCollection<CowTaskItemViewModel> OpenTasks { get; }

        public CowOpenTasksViewModel(
            IMorpheusNavigationService navigationService,
            IHerdService herdService,
            IProtocolService protocolService,
            INetworkHelper networkHelper,
            IMvxMessenger messenger,
            WorklistSoundHelper worklistSoundHelper
        ) : base(navigationService, messenger)
        {
            NavigationService = navigationService;
            _protocolService = protocolService;
            _worklistSoundHelper = worklistSoundHelper;
            APIClientService = _herdService = herdService;
            OpenTasks = new MorpheusObservableCollection<CowTaskItemViewModel>();
            _networkHelper = networkHelper;
            // The theme comes from the MvvmCross IoC container rather than the constructor, and is
            // handed to every task item.
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        /// <summary>
        /// A new segment is built on each read, so its label reflects the task count at that
        /// moment.
        /// </summary>
        public CowCardSegmentItem Segment => new CowCardSegmentItem(
            CowCardSegment.OpenTasks,
            string.Format(LocalizedResources.Navigation_Herd_Tasks, OpenTasks.Count()));

        public string PagedViewId => "CowOpenTasksViewModel";

        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // Until a load completes _currentCowId is 0, so the first appearance fetches unless
            // the cow id itself is 0.
            if (_currentCowId != NavigationService.CurrentCow.Cow.Id)
                await GetCowOpenTasksAsync();
        }

        private bool _noConnection;

        public bool NoConnectionAvalaible
        {
            get => _noConnection;
            private set
            {
                _noConnection = value;
                RaisePropertyChanged(() => NoConnectionAvalaible);
            }
        }

        public async Task GetCowOpenTasksAsync()
        {
            try
            {
                NavigationService.FirebaseTracker.AddLog(
                    "CowOpenTasksViewModel - Refreshing Cow Tasks",
                    PriorityLevel.Trace,
                    Tags.Trace);

                // Reset before the check; when offline, the method returns with the old tasks
                // still in OpenTasks and the cow not marked as loaded.
                NoConnectionAvalaible = false;
                if (!_networkHelper.CheckConnection(false))
                {
                    NoConnectionAvalaible = true;
                    return;
                }

                var taskResults =
                    await RunSafe(() => _protocolService.GetCowOpenTaskAsync(
                        NavigationService.CurrentDairySummary.Id,
                        NavigationService.CurrentCow.Cow.Id));
                // A null result clears the list and returns without marking the cow as loaded.
                if (taskResults == null)
                {
                    OpenTasks.Clear();
                    return;
                }
                // An empty list clears the tasks and marks the cow as loaded, so ViewAppearing
                // will not fetch again for it.
                NoInformationAvailable = taskResults.Count == 0;

                if (NoInformationAvailable)
                {
                    OpenTasks.Clear();
                    _currentCowId = NavigationService.CurrentCow.Cow.Id;

                    return;
                }

                // May be null when the cow is not in the loaded herd; it is passed to each task as
                // is.
                var cowIndex = NavigationService.Herd.FirstOrDefault(c => c.Index.DairyCowId == NavigationService.CurrentCow.Cow.Id);
                Title = string.Format(LocalizedResources.Navigation_Herd_Tasks, OpenTasks.Count);

                lock (this)
                {
                    if (taskResults != null)
                    {
                        // Sorted by status, then action date, then name; the view models are
                        // created only when ReplaceWith enumerates the query.
                        var tasks =

                            taskResults
                                .Select(task => new CowTaskItemViewModel(NavigationService, _herdService,
                                    task,
                                    cowIndex, _protocolService, _theme, _worklistSoundHelper, _dairyService))
                                .OrderBy(a => a.TaskStatus)
                                .ThenBy(b => b.ActionDate)
                                .ThenBy(c => c.TaskName);

                        OpenTasks.ReplaceWith(tasks);
                        NavigationService.OpenTaskCount = OpenTasks.Count;
                        ShowEmptyState = !OpenTasks.Any();
                    }
                }

                // Always reported as an online result, since this point is reached only after the
                // connectivity check passed.
                PublishDataUpdate(true);
                _currentCowId = NavigationService.CurrentCow.Cow.Id;
            }
            finally
            {
                // Also runs after the early returns and after an exception, so bindings always
                // refresh.
                await RaisePropertyChanged(() => OpenTasks);
            }
        }

        protected override async void OnCowChanged()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android && NavigationService.CurrentCowCardTab != CowCardSegment.OpenTasks)
                return;
            base.OnCowChanged();
            await GetCowOpenTasksAsync();
        }
    }
}

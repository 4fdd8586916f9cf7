/*
 * Lets the user pick the responsible person used to filter done tasks, and writes the choice into
 * shared navigation state before closing. Initialize loads the dairy's responsibles and keeps only
 * those who appear as the user on a done task, sorted by name. It then downloads avatars and adds
 * each person to the bound Responsibles list one at a time. Selecting one person, selecting all
 * (null) or clearing filters each sets state on the task filter view model held by the navigation
 * service, then closes this screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class ResponsibleFilterViewModel : BaseViewModel
    {
        private const int DefaultDairyId = 0;
        private readonly IHerdService _herdService;
        private readonly IWorklistService _worklistService;
        private IProtocolService _protocolService;
        private MorpheusObservableCollection<Responsible> _responsibles;
        /// <summary>
        /// Staging list filled by ResponsiblesOnTasks; GetAvatarsAsync copies its entries into
        /// Responsibles after fetching each avatar.
        /// </summary>
        private MorpheusObservableCollection<Responsible> _responsiblesAvatars;

        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand SelectAllResponsiblesCommand { get; }
        public MorpheusObservableCollection<Responsible> Responsibles
        {
            get
            {
                return _responsibles;
            }
            set
            {
                _responsibles = value;
                RaisePropertyChanged(() => Responsibles);
            }
        }
        public System.Windows.Input.ICommand ClearFiltersCommand { get; }
        public string Title { get; set; }

        public ResponsibleFilterViewModel(IMorpheusNavigationService navigationService,
            IHerdService herdService,
            ISoundHelper soundHelper,
            IBluetoothHelper bluetoothHelper,
            IProtocolService protocolService,
            IWorklistService worklistService)
        {
            NavigationService = navigationService;
            APIClientService = _herdService = herdService;
            SoundHelper = soundHelper;
            _protocolService = protocolService;
            _worklistService = worklistService;
            Responsibles = new MorpheusObservableCollection<Responsible>();
            _responsiblesAvatars = new MorpheusObservableCollection<Responsible>();

            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectAllResponsiblesCommand = new MvxAsyncCommand(SelectAllResponsiblesCommandExecuteAsync);
            ClearFiltersCommand = new MvxCommand(ClearFiltersCommandExecute);
            SelectResponsibleCommand = new MvxAsyncCommand<Responsible>(SelectResponsibleCommandExecute);
            Title = LocalizedResources.Responsible_Filters_Title;
        }

        /// <summary>
        /// The choice is stored both in the navigation service's temporary selection and on the
        /// task filter view model, so the filter screen can read it after this screen closes.
        /// </summary>
        private async Task SelectResponsibleCommandExecute(Responsible responsible)
        {
            NavigationService.TmpDoneTaskResponsibleFilterSelection = responsible;
            NavigationService.TaskFilterViewModelInstance.SelectedResponsible = responsible;
            await BackCommandExecuteAsync();
        }

        public IMvxAsyncCommand<Responsible> SelectResponsibleCommand { get; }

        private Task LoadList()
        {
            // Falls back to dairy id 0 when there is no navigation service or current dairy
            // summary.
            return RunSafe(() => _worklistService.LoadResponsibles(NavigationService?.CurrentDairySummary?.Id ?? 0U));
        }
        private void LoadAvatars()
        {
            RunSafe(() => Task.FromResult(GetAvatarsAsync()));
        }       

        private void ClearFiltersCommandExecute()
        {
            NavigationService.TaskFilterViewModelInstance.IsClearFilters = true;
            // Close runs on a thread-pool task and is not awaited, so this command returns before
            // the screen has closed.
            Task.Run(async () => await NavigationService.Navigation.Close(this));
        }
        public async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        public async Task SelectAllResponsiblesCommandExecuteAsync()
        {
            // A null responsible means no responsible filter, so tasks of every responsible are
            // shown.
            NavigationService.TaskFilterViewModelInstance.SelectedResponsible = null;
            NavigationService.TmpDoneTaskResponsibleFilterSelection = null;
            await NavigationService.Navigation.Close(this); 
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The list for the current dairy is loaded before ResponsiblesOnTasks reads the
            // responsibles for that dairy.
            await LoadList();
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0U);
            try
            {
                ResponsiblesOnTasks();
                // GetAvatarsAsync is not awaited, so Initialize can finish while avatars are still
                // downloading and Responsibles is still growing; its exceptions are logged by its
                // own catch, not here.
                GetAvatarsAsync();
            }
            catch (Exception ex)
            {
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        private async Task GetAvatarsAsync()
        {
            try
            {
                // Everyone is listed for selection; only people with an avatar URL get a picture.
                foreach (var responsible in _responsiblesAvatars)
                { 
                    if (!string.IsNullOrEmpty(responsible?.AvatarUrl))
                    {
                        // The downloaded bytes are stored on the Responsible itself; a failed
                        // download jumps to the catch, so no later people are added.
                        responsible.Avatar =  await DownloadImage(responsible?.AvatarUrl);
                    }
                    // Each person is added only after their avatar download finishes, so entries
                    // appear one by one in name order.
                    Responsibles.Add(responsible);
                }
                
            }
            catch (Exception ex)
            {
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        private async Task<byte[]> DownloadImage(string imageUrl)
        {
            // Fetches the whole response body at the URL as a byte array.
            var httpClient = new System.Net.Http.HttpClient();
            var contentsTask = httpClient.GetByteArrayAsync(imageUrl);
            return await contentsTask;
        }
        private void ResponsiblesOnTasks()
        {
            // Ids are compared as strings: a task with UserId 42 matches the Responsible whose Id
            // prints as "42". Distinct removes repeats when one user did several tasks.
            string[] tasksResponsibles = NavigationService.DoneTasks().Select(task => task.ProtocolAction.UserId.ToString()).Distinct().ToArray();
            List<Responsible> AllResponsibles = _worklistService.GetResponsibles(NavigationService.CurrentDairySummary.Id);
            var AvatarResponsible = AllResponsibles.Where(responsible =>
                tasksResponsibles.Contains(responsible.Id.ToString()));
            // The staging list receives only the matching people, ordered by Name.
            _responsiblesAvatars.ReplaceWith(AvatarResponsible.OrderBy(l => l.Name));
        }
    }
}

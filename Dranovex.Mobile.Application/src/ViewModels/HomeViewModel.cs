/*
 * Provides the Home tab page. It exposes the current dairy, a cow search command, and call and
 * website commands taken from the IoC container. It refreshes scannable and assignable items when
 * initialized and again after the view disappears. PagedViewId and Title identify the page to its
 * paged container.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Commands;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class HomeViewModel : BaseViewModel, IExtendedMvxPagedViewModel
    {
        private readonly IHerdService _herdService;
        private readonly INetworkHelper _networkHelper;

        public HomeViewModel(
            IMorpheusNavigationService navigationService,
            IHerdService herdService,
            INetworkHelper networkHelper)
        {
            NavigationService = navigationService;
            APIClientService = _herdService = herdService;
            _networkHelper = networkHelper;

            // These two commands are resolved from the container rather than injected through the
            // constructor.
            MakeCallCommand = Mvx.IoCProvider.Resolve<MakeCallCommand>();
            VisitWebsiteCommand = Mvx.IoCProvider.Resolve<VisitWebsiteCommand>();

            // Read once at construction; later changes to the navigation service's current dairy
            // are not reflected.
            Dairy = NavigationService.CurrentDairy;
            SearchCowCommand = new MvxCommand(SearchCowCommandExecute);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Falls back to dairy id 0 when the navigation service or its summary is null.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
        }

        public override void ViewDisappeared()
        {
            // A background refresh that is not awaited, the same as in
            // HomeTabViewModel.ViewDisappeared.
            Task.Run(async () =>
            {
                await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
            });

            base.ViewDisappeared();
        }

        public string PagedViewId => nameof(HomeViewModel);

        public string Title => LocalizedResources.Navigation_Home;

        public DairyViewModel Dairy { get; }

        public ICommand SearchCowCommand { get; }

        public IMvxCommand<string> MakeCallCommand { get; }

        public IMvxCommand<string> VisitWebsiteCommand { get; }

        /// <summary>
        /// A synchronous MvxCommand, so the task returned by Navigate is discarded and the command
        /// returns before navigation finishes.
        /// </summary>
        private void SearchCowCommandExecute() => NavigationService.Navigation.Navigate<CowSearchViewModel>();
    }
}

/*
 * Runs a cow card screen. It builds the list of page types it hosts, exposes commands to go back,
 * search, edit items, add events and open help documentation, and listens to a Bluetooth scanner
 * while the screen is shown. The scanner handler is attached in ViewAppearing and may be removed
 * in ViewDisappearing, depending on RetainScannerStatus, FromEvents, the scanner's PreventCancel
 * and the _modalDisplayed flag. A scanned tag is looked up as a cow id: a known cow replaces
 * NavigationService.CurrentCow and refreshes the header, and an unknown tag opens a dialog. Flags
 * on the navigation service, such as AddedEventFlow and ShowEditItemNotification, are read during
 * appearance and cleared here once acted on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Xamarin.Essentials;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowCardViewModel : MorpheusPageViewModel
    {
        private readonly IHerdService _herdService;
        private readonly INetworkHelper _networkHelper;
        private readonly INotificationHelper _notificationHelper;
        private readonly IBluetoothHelper _scanner;
        private readonly ISoundHelper _soundHelper;
        /// <summary>
        /// Limits the reload and scanner setup in ViewAppearing to once per visible period.
        /// ViewDisappearing resets it.
        /// </summary>
        private bool _alreadyAppeared = false;
        /// <summary>
        /// True while a no-match dialog from the scan handler is open. It stops a second dialog
        /// from stacking and, together with the scanner's PreventCancel, can keep the scanner
        /// subscribed when the view disappears.
        /// </summary>
        private bool _modalDisplayed = false;
        private bool _isBusy;
        /// <summary>
        /// Updated only through the OpenTasksChanged event handler.
        /// </summary>
        private int _openTaskCount;
        private bool _reloadEvents;

        public CowCardViewModel(CowCardHeaderViewModel cowCardHeaderViewModel, IMorpheusNavigationService navigationService, IHerdService herdService, INetworkHelper networkHelper,
            INotificationHelper notificationHelper, ISoundHelper soundHelper, IBluetoothHelper scanner)
        {
            NavigationService = navigationService;
            // The same herd service instance serves as both the base APIClientService and the
            // local _herdService.
            APIClientService = _herdService = herdService;
            _networkHelper = networkHelper;
            _notificationHelper = notificationHelper;
            _scanner = scanner;
            _soundHelper = soundHelper;

            // Page order depends on the dairy setting. With task updates enabled there are six
            // pages and open tasks is at index 0. Otherwise there are five pages, starting with
            // items.
            var pages = new List<Type>();

            if (NavigationService.CurrentDairy.EnableUpdateTasks)
                pages.Add(typeof(CowOpenTasksViewModel));

            pages.AddRange(new List<Type>
            {
                typeof(CowItemsViewModel),
                typeof(CowEventsViewModel),
                typeof(CowTestDaysViewModel),
                typeof(CowPrevLactsViewModel),
                typeof(CowDailyViewModel)
            });

            PageTypes = new ObservableCollection<Type>(pages);
            CowCardHeader = cowCardHeaderViewModel;

            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SearchCowCommand = new MvxAsyncCommand(SearchCowCommandExecuteAsync);
            GoToCowItemEditorCommand = new MvxAsyncCommand(GoToCowItemEditorCommandExecuteAsync);
            GoToAddEventCommand = new MvxAsyncCommand(GoToAddEventCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
            // Each OpenTasksChanged event copies its integer argument into OpenTaskCount.
            NavigationService.OpenTasksChanged += NavigationService_OpenTasksChanged;
        }

        private async Task GoToAddEventCommandExecuteAsync()
        {
            // ViewAppearing resets this flag to false when the screen is shown again.
            NavigationService.AddEventFromCowcard = true;
            await NavigationService.Navigation.Navigate<VetlistEventListViewModel, CowIndexViewModel>(NavigationService.CurrentCowIndex);
        }

        /// <summary>
        /// The setter raises a change notification even when the value is unchanged, so setting it
        /// to true again still reaches the bindings.
        /// </summary>
        public bool ReloadEvents
        {
            get => _reloadEvents;
            set
            {
                _reloadEvents = value;
                RaisePropertyChanged(() => ReloadEvents);
            }
        }

        private void NavigationService_OpenTasksChanged(object sender, int e)
        {
            OpenTaskCount = e;
        }

        public bool EnabledEditItems => NavigationService.CurrentDairyWriteAccess &&
                                        NavigationService.CurrentDairy.EnableEditItems;

        public bool EnabledAddEvents => NavigationService.CurrentDairyWriteAccess &&
                                        NavigationService.CurrentDairy.EnableAddEvents;

        /// <summary>
        /// Uses the same condition as EnabledEditItems: write access plus EnableEditItems.
        /// </summary>
        public bool EnabledEdit => NavigationService.CurrentDairyWriteAccess &&
                                   NavigationService.CurrentDairy.EnableEditItems;

        public ICommand BackCommand { get; }
        public ICommand SearchCowCommand { get; }
        public MvxAsyncCommand GoToCowItemEditorCommand { get; }
        public MvxAsyncCommand GoToAddEventCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }
        public CowCardHeaderViewModel CowCardHeader { get; }
        public bool RetainScannerStatus => NavigationService.RetainScannerStatus;

        public override async Task Initialize()
        {
            await base.Initialize();
            // Falls back to dairy id 0 when there is no navigation service or no dairy summary.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
        }

        public override void ViewDisappeared()
        {
            // The update runs on the thread pool and is not awaited, so base.ViewDisappeared runs
            // without waiting for it.
            Task.Run(async () =>
            {
                await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
            });
            base.ViewDisappeared();
        }

        public bool EnableOpenTasks => NavigationService.CurrentDairy.EnableUpdateTasks;

        public override async void ViewAppearing()
        {
            // Cleared on every appearance, before the early return below.
            NavigationService.AddEventFromCowcard = false;
            IsBusy = false;
            // Any further appearance before a ViewDisappearing skips the refetch and the scanner
            // setup.
            if (_alreadyAppeared)
                return;
            _alreadyAppeared = true;
            _modalDisplayed = false;
            Cow cow = null;
            // The cow is refetched only after a successful edit whose notification is still
            // pending, or after an event was added. Otherwise cow stays null and the header is
            // refreshed with null.
            if ((NavigationService.ShowEditItemNotification && NavigationService.EditItemsSuccess) ||
                (NavigationService.AddedEventFlow))
            {
                // Runs before ViewAppeared clears AddedEventFlow, so both methods see the same
                // flag value.
                cow = await this.RunSafe(async () => await _herdService.FetchCowAsync(NavigationService.CurrentDairy.Model.Id, (ulong)NavigationService?.CurrentCow?.Cow.Id));
                NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
            }

            CowCardHeader.Refresh(cow, true);
            base.ViewAppearing();
            // Unsubscription is called before the handler is possibly attached again below.
            _scanner.Unsubscription();


            // Attaches the handler when the scanner status is not retained, or when coming from
            // events.
            if (!NavigationService.RetainScannerStatus || NavigationService.FromEvents)
                _scanner.Scanned += OnScanReceivedAsync;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Consumes the flag: events reload once, and the next appearance does not repeat it.
            if (NavigationService.AddedEventFlow)
            {
                ReloadEvents = true;
                NavigationService.AddedEventFlow = false;
            }

            // The notification is shown once. EditItemsSuccess chooses between the success and
            // error message.
            if (NavigationService.ShowEditItemNotification)
            {
                NavigationService.ShowEditItemNotification = false;
                if (NavigationService.EditItemsSuccess)
                    _notificationHelper.ShowSuccessMessageNofification(LocalizedResources.Show_Edit_Items_Succefully_Message);
                else
                    _notificationHelper.ShowErrorNotification(LocalizedResources.Show_Edit_Items_Error_Message);
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public int OpenTaskCount
        {
            get => _openTaskCount;
            // Only the OpenTasksChanged handler sets this.
            private set
            {
                _openTaskCount = value;
                RaisePropertyChanged(() => OpenTaskCount);
            }
        }

        public override void ViewDisappearing()
        {
            // && binds tighter than ||. Example: a modal is open, PreventCancel is true,
            // RetainScannerStatus is false and FromEvents is false; both sides are false, so the
            // scanner stays subscribed while the dialog covers the screen.
            if (!(_modalDisplayed && _scanner.PreventCancel) && !NavigationService.RetainScannerStatus ||
                (NavigationService.FromEvents && !_modalDisplayed))
                _scanner.Unsubscription();

            base.ViewDisappearing();
            // Lets the next ViewAppearing run its full reload and subscription again.
            _alreadyAppeared = false;
            NavigationService.BlockedScanning = false;
        }

        private async Task GoToCowItemEditorCommandExecuteAsync()
        {
            await NavigationService.Navigation.Navigate<CowItemEditorViewModel>();
        }

        /// <summary>
        /// Assigns CurrentCow to itself, so its setter runs again for the same cow. It also ends
        /// the modal state before the header is redrawn.
        /// </summary>
        private void RefreshCurrentCow()
        {
            _modalDisplayed = false;
            NavigationService.CurrentCow = NavigationService.CurrentCow;
            CowCardHeader.Refresh(NavigationService.CurrentCow.Cow, true);
        }

        /// <summary>
        /// Runs exactly the same steps as RefreshCurrentCow.
        /// </summary>
        private void RefreshOpenTaskCount()
        {
            _modalDisplayed = false;
            NavigationService.CurrentCow = NavigationService.CurrentCow;
            CowCardHeader.Refresh(NavigationService.CurrentCow.Cow, true);
        }

        private async Task OnScanReceivedAsync(object sender, string electronicId)
        {
            // Marks the current identification as coming from an RFID scan.
            NavigationService.IdentificationType = IdentificationType.RFID;
            // Characters matching TrimPattern are removed before lookup, and the cleaned id is
            // what the dialogs and the tag assignment use.
            var scannedEID = Regex.Replace(electronicId, TrimPattern, string.Empty);
            // The lookup is limited to the current dairy and its scannable id items. A result of 0
            // means no cow matched.
            var cowId = await _herdService.FetchCowIdByElectronicIdAsync(scannedEID, NavigationService.CurrentDairySummary.Id, NavigationService.DairyScannableIdsItems);

            if (cowId != 0)
            {
                // Scanning the cow already shown does nothing: there is no refetch and no refresh.
                if (cowId == NavigationService.CurrentCow.Cow.Id)
                {
                    return;
                }
                var cow = await _herdService.FetchCowAsync(NavigationService.CurrentDairy.Model.Id, cowId);
                NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
                CowCardHeader.Refresh(cow, true);
            }
            else
            {
                // Ignores scans while a dialog is open. This return also skips clearing
                // BlockedScanning at the end.
                if (_modalDisplayed) return;
                if (NavigationService.CurrentDairyWriteAccess && NavigationService.CurrentDairy.EnableEditItems)
                {
                    // A null list counts as empty, because null > 0 is false. In that case
                    // assignment is not offered.
                    var showAssingRFIDDialog = NavigationService.DairySelectableItemsToShow?.Count > 0;
                    _soundHelper.PlayNoMatchFoundForRFIDSound();
                    // When assignment is not offered, the primary text is empty and the secondary
                    // button becomes Ignore, so the preferred secondary action is always a visible
                    // choice.
                    var dialogParameters = new MorpheusDialogParameters
                    {
                        Title = string.Format(LocalizedResources.RfId_NoMatchFoundTitle, scannedEID),
                        Description = showAssingRFIDDialog
                            ? string.Format(LocalizedResources.RfId_NoMatchFoundMessage, scannedEID)
                            : LocalizedResources.RfId_NoAssignableItemsMessage,
                        PrimaryActionText = showAssingRFIDDialog ? LocalizedResources.Misc_Ignore.ToUpper() : string.Empty,
                        SecondaryActionText = showAssingRFIDDialog ? LocalizedResources.Misc_Assign.ToUpper() : LocalizedResources.Misc_Ignore.ToUpper(),
                        PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
                    };
                    // Set before awaiting the dialog. On the assign path it stays true while the
                    // search screen opens, which with PreventCancel keeps the scanner subscribed
                    // in ViewDisappearing.
                    _modalDisplayed = true;
                    var assignConfirmed = await NavigationService.Navigation
                                              .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters,
                                              MorpheusDialogViewModel.UserAction>(dialogParameters) ==
                                          MorpheusDialogViewModel.UserAction.SecondaryAction;

                    // Assignment needs both the user's confirmation and assignable items. The tag
                    // and the follow-up flow are stored on the navigation service before the
                    // search screen opens.
                    if (assignConfirmed && showAssingRFIDDialog)
                    {
                        NavigationService.RunFlowForAssignTag = true;
                        NavigationService.ElectronicId = scannedEID;
                        NavigationService.FlowToRunAfterTagAssignment = TagAssignationEvent.CowCardFlow;
                        await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
                    }
                    else
                    {
                        // Ignoring, or closing a dialog that had no assignable items, resets
                        // _modalDisplayed through RefreshCurrentCow.
                        RefreshCurrentCow();
                    }
                }
                else
                {
                    // Users without edit rights get a manual search option instead of assignment,
                    // and no no-match sound is played.
                    var dialogParameters = new MorpheusDialogParameters
                    {
                        Title = LocalizedResources.RfId_NoCowNumber,
                        Description = LocalizedResources.RfId_ScannedNoCowNumber,
                        PrimaryActionText = LocalizedResources.Misc_SearchManually.ToUpper(),
                        SecondaryActionText = LocalizedResources.Misc_Close.ToUpper()
                    };
                    _modalDisplayed = true;
                    var manualSearchConfirmed = await NavigationService.Navigation
                                                    .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters,
                                                    MorpheusDialogViewModel.UserAction>(dialogParameters) ==
                                                MorpheusDialogViewModel.UserAction.PrimaryAction;
                    // Unlike the assign branch, this one clears the modal flag as soon as the
                    // dialog returns.
                    _modalDisplayed = false;
                    if (manualSearchConfirmed)
                        await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
                    else
                        RefreshCurrentCow();
                }

                // Reached after either no-match dialog, whichever action was chosen.
                NavigationService.BlockedScanning = false;
            }
        }

        private async Task BackCommandExecuteAsync()
        {
            // Cleared before leaving, as in SearchCowCommandExecuteAsync.
            NavigationService.DisableCowNavigation = false;
            await NavigationService.Navigation.Close(this);
        }

        private async Task SearchCowCommandExecuteAsync()
        {
            NavigationService.DisableCowNavigation = false;
            await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Returns without opening anything when CheckConnection returns false.
            if (!_networkHelper.CheckConnection(true, false)) return;

            // The help address comes from the current configuration settings and is opened with
            // the Xamarin.Essentials Browser.
            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }
    }
}

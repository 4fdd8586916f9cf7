/*
 * Keeps the header state for connectivity and data freshness, and drains pending offline work when
 * the connection returns. The constructor reads the current connection state and subscribes to the
 * network, last-update and DC305 events from the helper and the navigation service. Each handler
 * updates a bound property that raises change notification. When the network status handler sees a
 * connection, it starts background tasks for the worklist, batch entry, pen correction and
 * protocol queues, then the two herd sends. The herd sends use static flags shared by every
 * instance, so each of those queues has only one send in progress.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using NodaTime;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class MorpheusHeaderViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// These flags are static, so the guard spans all header instances and not just this one;
        /// each flag is set before its send starts and cleared when it ends.
        /// </summary>
        private static bool                  _isSendingPendingDairyCowsCreated;
        private static bool                  _isSendingPendingItems;
        private        IHerdService          _herdService;
        private        IProtocolService      _protocolService;
        private        bool                  _upToDateDC305;
        private        IWorklistService      _worklistService;
        private IBatchEntryService _batchEntryService;
        private INetworkHelper                _networkHelper;
        private IMorpheusNavigationService    _morpheusNavigationService;
        private bool                          _isConnected;
        private string                        _subtitle;

        public MorpheusHeaderViewModel(IMorpheusNavigationService navigationService, INetworkHelper networkHelper, IHerdService herdService,
                                       IWorklistService worklistService,IBatchEntryService batchEntryService, IProtocolService protocolService)
        {
            _morpheusNavigationService = navigationService;
            _networkHelper             = networkHelper;
            _worklistService = worklistService;
            _batchEntryService = batchEntryService;
            _herdService       = herdService;
            _protocolService   = protocolService;
            networkHelper.NetworkStatusChanged   -= NetworkHelper_NetworkStatusChanged;
            networkHelper.NetworkStatusChanged   += NetworkHelper_NetworkStatusChanged;
            navigationService.LastUpdateChanged  -= NavigationServiceOnLastUpdateChanged;
            navigationService.LastUpdateChanged  += NavigationServiceOnLastUpdateChanged;
            navigationService.DairyNotUpToDateDC305  -= NavigationServiceDairyNotUpToDateDC305;
            navigationService.DairyNotUpToDateDC305  += NavigationServiceDairyNotUpToDateDC305;

            // Seeds the state from the helper; later changes arrive only through
            // NetworkStatusChanged.
            IsConnected = networkHelper.IsInternetConnectionAvailable;

            // When online or without a dairy, Subtitle stays unset until a LastUpdateChanged event
            // arrives.
            if (!IsConnected && navigationService.CurrentDairy != null)
            {
                Subtitle = GetTimestampText(navigationService.LastUpdateTimestamp, navigationService.CurrentDairy.TimeZone);
            }
        }

        public void ShowWarningDC305UpToDate()
        {
	        // The label is shown only when the connection check passes; otherwise the call does
	        // nothing.
	        if (_networkHelper.CheckConnection())
		        _morpheusNavigationService.ShowLabelDatNotIsUpTodate();
        }

        /// <summary>
        /// Read straight from the navigation service on each access, so it raises no change
        /// notification of its own, unlike ShowUpToDateDC305.
        /// </summary>
        public bool IsDC305UpToDate => _morpheusNavigationService.IsDairyNotUpToDateDC305;

        public string Subtitle
        {
            get => _subtitle;
            set
            {
                _subtitle = value;
                RaisePropertyChanged(nameof(Subtitle));
            }
        }

        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                _isConnected = value;
                RaisePropertyChanged(nameof(IsConnected));
            }
        }

        public bool ShowUpToDateDC305
        {
            get => _upToDateDC305;
            set
            {
                _upToDateDC305 = value;
                RaisePropertyChanged(nameof(ShowUpToDateDC305));
            }
        }

        private void NetworkHelper_NetworkStatusChanged(object sender, EventArgs e)
        {
            // Re-reads availability instead of relying on the event, and on a lost connection only
            // this property changes and no queue is touched.
            IsConnected = _networkHelper.IsInternetConnectionAvailable;

            if (IsConnected)
            {
                // The worklist change queue is skipped while the user is on the worklists page or
                // on a worklist's animals page.
                if (_morpheusNavigationService.CurrentPage != typeof(WorklistsViewModel) && _morpheusNavigationService.CurrentPage != typeof(Worklist.WorklistAnimalsViewModel))
                {
                    Task.Run(async () => await _morpheusNavigationService.CurrentDairy?.RunSafe(() => _worklistService.ProcessChangeQueue(_morpheusNavigationService.CurrentDairySummary.Id, _morpheusNavigationService.CurrentUser.User.Id, true)));
                }

                // It will run in the background
                Task.Run(async () => { await _batchEntryService.ProcessPenCorrectionQueueAsync(); });

                // Each Task.Run is started without being awaited, so these queues run alongside
                // each other and the herd sends below, and the handler returns at once.
                Task.Run(async () => await _morpheusNavigationService.CurrentDairy?.RunSafe(() => _batchEntryService.ProcessChangeQueue(_morpheusNavigationService.CurrentDairySummary.Id, _morpheusNavigationService.CurrentUser.User.Id)));

                Task.Run(async () => await _protocolService.ProcessPendingTasks(_morpheusNavigationService.CurrentDairySummary.Id));
                
                SendPendingCowItems();
                SendPendingDairyCowsCreated();
            }
        }

        private void SendPendingDairyCowsCreated()
        {
            // Guards against overlapping sends, so a second reconnect while the first upload runs
            // simply returns.
            if (_isSendingPendingDairyCowsCreated) return;

            try
            {
                _isSendingPendingDairyCowsCreated = true;

                if (_morpheusNavigationService.CurrentDairySummary != null)
                {
                    // The outer catch only covers starting the task. The task itself resets the
                    // flag once the send ends, even when the send fails.
                    Task.Run(async () =>
                    {
                        try
                        {
                            await _herdService.SendDairyCowsCreatedQueueAsync(_morpheusNavigationService.CurrentDairySummary.Id);
                        }
                        finally
                        {
                            _isSendingPendingDairyCowsCreated = false;
                        }
                    });
                }
                else
                {
                    _isSendingPendingDairyCowsCreated = false;
                }
            }
            catch
            {
                _isSendingPendingDairyCowsCreated = false;
            }
        }

        private void SendPendingCowItems()
        {
            if (_isSendingPendingItems) return;

            try
            {
                _isSendingPendingItems = true;

                // With no dairy summary the flag is reset at once, so later calls can still send.
                if (_morpheusNavigationService.CurrentDairySummary != null)
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                            // The new-item queue is sent before the edition queue; if the first
                            // send throws, the second does not run, but finally still clears the
                            // flag.
                            await _herdService.SendCowItemQueueAsync(_morpheusNavigationService.CurrentDairySummary.Id);
                            await _herdService.SendCowItemEditionQueueAsync(_morpheusNavigationService.CurrentDairySummary.Id);
                        }
                        finally
                        {
                            _isSendingPendingItems = false;
                        }
                    });
                }
                else
                {
                    _isSendingPendingItems = false;
                }
            }
            catch
            {
                _isSendingPendingItems = false;
            }
        }

        private void NavigationServiceDairyNotUpToDateDC305(object sender, bool e)
        {
            // The event argument is copied as is into ShowUpToDateDC305, which raises change
            // notification.
            ShowUpToDateDC305 = e;
        }

        private void NavigationServiceOnLastUpdateChanged(object sender, LastUpdateChangedEventArgs e)
        {
            // Uses the time zone carried by the event, not the current dairy's, to format the
            // timestamp.
            Subtitle = GetTimestampText(e.Timestamp, e.Timezone);
        }

        private string GetTimestampText(DateTimeOffset? lastUpdateTimestamp, DateTimeZone timeZone)
        {
            // True only when the timestamp is strictly later than five minutes before now. A
            // timestamp from 3 minutes ago gives the online text, one from exactly 5 or 10 minutes
            // ago gives the formatted timestamp, and a missing value always takes the timestamp
            // branch.
            var isLessThan5MinutesAgo = lastUpdateTimestamp.HasValue && lastUpdateTimestamp.GetValueOrDefault().CompareTo(DateTimeOffset.Now.AddMinutes(-5)) > 0;

            // With a null timestamp the format receives null, which string.Format renders as empty
            // text inside the timestamp message.
            return isLessThan5MinutesAgo
                ? LocalizedResources.Misc_Online_Data
                : string.Format(LocalizedResources.Misc_Dairy_Data_Timestamp, lastUpdateTimestamp?.ToString(timeZone));
        }
    }
}

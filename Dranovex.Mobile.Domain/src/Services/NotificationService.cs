/*
 * Polls the API on a repeating timer for a newer herd care package for the active dairy and raises
 * NotificationReceived when one appears. It also fetches system messages on request. Start stores
 * the dairy, arms the timer and runs a first check at once, while Stop disarms the timer and
 * clears the dairy. Each tick hands the check to the thread pool. The _needToCheckForNewPackages
 * flag suppresses further checks after the first new-package notification until Start is called
 * again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using MvvmCross;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Infrastructure.Network;
using Timer = System.Timers.Timer;

namespace Dranovex.Mobile.Domain.Services
{
    public class NotificationService : ServiceBase, INotificationService
    {
        /// <summary>
        /// Five minutes between package checks.
        /// </summary>
        private const int PackageCheckIntervalInMilliseconds = 300000;

        private readonly IMorpheusApiClient _apiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IReachabilityMonitor _reachabilityMonitor;
        private readonly ISystemService _systemService;
        private readonly Timer _timer;
        private bool _needToCheckForNewPackages;
        private DairySummary _dairy;

        public event EventHandler<PlatformNotification> NotificationReceived;
        public IList<SystemMessage> SystemMessages { get; private set; } = new List<SystemMessage>();

        public NotificationService(IMorpheusApiClient apiClient, ISessionManager sessionManager, IReachabilityMonitor reachabilityMonitor, ISystemService systemService, MorpheusAuthenticationHelper morpheusAuthenticationHelper, IRequestHandler requestHandler) : base(morpheusAuthenticationHelper, requestHandler)
        {
            _apiClient = apiClient;
            _sessionManager = sessionManager;
            _reachabilityMonitor = reachabilityMonitor;
            _systemService = systemService;
            // Created disabled with AutoReset on, so it fires repeatedly only once Start is
            // called.
            _timer = new Timer(PackageCheckIntervalInMilliseconds) { AutoReset = true, Enabled = false };
            _timer.Elapsed += TimerOnElapsed;
        }

        public void Start(DairySummary dairy)
        {
            _dairy = dairy;
            _needToCheckForNewPackages = true;
            _timer.Start();
            // Runs the first check immediately instead of waiting a full interval; the event args
            // are not read by the handler.
            TimerOnElapsed(_timer, null);
        }

        public void Stop()
        {
            _needToCheckForNewPackages = false;
            _timer.Stop();
            _dairy = null;
        }

        public async Task CheckForSystemMessagesAsync()
        {
            if (_reachabilityMonitor.ConnectionState == ConnectionState.Disconnected)
                return;

            // Replaces the whole list, so a reference taken earlier keeps the old messages.
            SystemMessages = await _systemService.GetSystemMessagesAsync();
            NotificationReceived?.Invoke(this, PlatformNotification.SystemMessage);
        }

        public void MarkMessagesAsRead()
        {
            SystemMessages.Clear();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // The returned task is not awaited, so the timer thread is never blocked by the
            // network call.
            Task.Run(CheckForNewPackagesAsync);
        }

        private async Task CheckForNewPackagesAsync()
        {
            try
            {
                if (!_needToCheckForNewPackages || _reachabilityMonitor.ConnectionState == ConnectionState.Disconnected)
                    return;

                RestResult<Api.Shared.Models.FileMetadataDto> packageMetadataResult = null;

                // If the session cannot be ensured, the result stays null and the check ends
                // below.
                if (await EnsureSessionClient())
                    packageMetadataResult = await _apiClient.CarePackages.GetHerdCarePackageMetadataAsync(_dairy.Id);

                if (packageMetadataResult == null || !packageMetadataResult.IsSuccessResult)
                    return;

                var metadata = Mapper.Mapper.ToFileMetadata(packageMetadataResult.SuccessValue);

                // Both conditions must hold: for example, a different ETag with an equal or older
                // LastModified raises nothing.
                if (metadata.ETag != _dairy.HerdPackageMetadata.ETag && metadata.LastModified > _dairy.HerdPackageMetadata.LastModified)
                {
                    NotificationReceived?.Invoke(this, PlatformNotification.NewPackageAvailable);
                    // Cleared so later ticks return early and the notification is raised only
                    // once.
                    _needToCheckForNewPackages = false;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Hosts the dairy list and dairy search as pages of one view and provides back, account settings
 * and help commands. Whenever the view appears, the current dairy and summary on the navigation
 * service are reset to null, and the newest system message is shown as an info toast. While this
 * object is subscribed, each incoming system-message notification shows that newest message again.
 * When the view has disappeared, messages are marked as read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Domain.Services;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairyTabsViewModel : MorpheusPageViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly INotificationService _notificationService;
        private readonly INotificationHelper _notificationHelper;
        private readonly INetworkHelper _networkHelper;

        public DairyTabsViewModel(IMorpheusNavigationService navigationService, INotificationService notificationService,
            INotificationHelper notificationHelper, INetworkHelper networkHelper)
        {
            _navigationService = navigationService;
            _notificationService = notificationService;
            _notificationHelper = notificationHelper;
            _networkHelper = networkHelper;

            // The page list holds the dairies list first and the search page second.
            PageTypes = new MvxObservableCollection<Type>(new List<Type>
            {
                typeof(DairiesViewModel),
                typeof(DairySearchViewModel)
            });
            BackCommand = new MvxAsyncCommand(async () =>
                await navigationService.Navigation.Close(this));
            GoToAccountSettingsCommand =
                new MvxAsyncCommand(GoToAccountSettingsCommandExecuteAsync);
            GoToHelpDocumentationCommand =
                new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
            // This subscription is made in the constructor, so the handler can fire while the view
            // is hidden.
            _notificationService.NotificationReceived += NotificationServiceOnNotificationReceived;
        }

        public System.Windows.Input.ICommand BackCommand { get; }

        public System.Windows.Input.ICommand GoToAccountSettingsCommand { get; }

        public System.Windows.Input.ICommand GoToHelpDocumentationCommand { get; }

        public override void ViewAppearing()
        {
            // Both are reset before the base call, which clears the summary that
            // DairyInfoViewModel stores before opening the account menu.
            _navigationService.CurrentDairy = null;
            _navigationService.CurrentDairySummary = null;
            base.ViewAppearing();
            ShowSystemMessages();
        }
        public override void ViewDisappeared()
        {
            // Messages are marked read only once the view is fully gone, after any toast could
            // have been seen.
            _notificationService.MarkMessagesAsRead();
            base.ViewDisappeared();
        }

        private async Task GoToAccountSettingsCommandExecuteAsync()
        {
            await _navigationService.Navigation
                .Navigate<MyAccountMenuViewModel>();
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            if (!_networkHelper.CheckConnection(true, false)) return;
            await Browser.OpenAsync(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation);
        }

        private void ShowSystemMessages()
        {
            // Only the last system message is considered. A missing message, or one that is empty
            // or whitespace only, shows nothing.
            var systemMessage = _notificationService.SystemMessages.LastOrDefault();

            if (systemMessage != null && !string.IsNullOrWhiteSpace(systemMessage.Message))
                _notificationHelper.ShowInfoNotification(systemMessage.Message);
        }

        private void NotificationServiceOnNotificationReceived(object sender, PlatformNotification notificationType)
        {
            // Any other notification type is ignored here.
            if (notificationType == PlatformNotification.SystemMessage)
                ShowSystemMessages();
        }
    }
}

/*
 * Shows and edits the signed-in user's PIN setting and automatic care package option, saving each
 * change through the user service. The constructor first reloads the user's stored settings into
 * the navigation service's current user. It then builds one selectable item per PinSettings value
 * and seeds the switch, so later reads see the stored values. Back closes the page, and help
 * documentation opens in the system browser only when the network check passes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class UserSettingsViewModel : MvxViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IUserService _userService;
        private readonly INetworkHelper _networkHelper;
        private bool _autoCarePkgSwitchChecked;

        public UserSettingsViewModel(IMorpheusNavigationService navigationService,
            IUserService userService,
            INetworkHelper networkHelper)
        {
            _navigationService = navigationService;
            _userService = userService;
            _networkHelper = networkHelper;
            // Must run before the item list and the switch are built, because both read these
            // settings.
            _navigationService.CurrentUser.User.Settings = _userService.GetUser(_navigationService.CurrentUser.User.Id).Settings;

            PinSettingItems = new ObservableCollection<PinSettingItemViewModel>();

            SelectPinSettingItemCommand = new MvxCommand<PinSettingItemViewModel>(SelectPinSettingCommandExecute);
            ToggleAutoCarePackageCommand = new MvxCommand(ToggleAutoCarePackageCommandExecute);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);

            // One item per enum member, in declaration order; only the one equal to the stored
            // setting starts selected, and all items share the same select command.
            Enum.GetValues(typeof(PinSettings)).OfType<PinSettings>()
                .ToList().ForEach(setting => PinSettingItems.Add(
                    new PinSettingItemViewModel(setting)
                    {
                        Selected = setting == SelectedPinSetting,
                        SelectPinSettingCommand = SelectPinSettingItemCommand
                    }));

            AutoCarePkgSwitchChecked = _navigationService.CurrentUser.User.Settings.IsCarePkgAutomatic;
        }

        /// <summary>
        /// Not cached: each get reads the current user's settings.
        /// </summary>
        public PinSettings SelectedPinSetting { get => _navigationService.CurrentUser.User.Settings.PinSetting; }
        public ObservableCollection<PinSettingItemViewModel> PinSettingItems { get; }

        public bool AutoCarePkgSwitchChecked
        {
            get => _autoCarePkgSwitchChecked;
            set
            {
                // Raises a notification on every set, even when the value is unchanged.
                _autoCarePkgSwitchChecked = value;
                RaisePropertyChanged(nameof(AutoCarePkgSwitchChecked));
            }
        }

        public IMvxCommand<PinSettingItemViewModel> SelectPinSettingItemCommand { get; }
        public IMvxCommand ToggleAutoCarePackageCommand { get; }
        public ICommand BackCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }

        /// <summary>
        /// Writes the chosen setting to the current user and saves the whole user right away.
        /// </summary>
        private void SelectPinSettingCommandExecute(PinSettingItemViewModel vm)
        {
            _navigationService.CurrentUser.User.Settings.PinSetting = vm.Setting;
            _userService.SaveUser(_navigationService.CurrentUser.User);
        }

        private async Task BackCommandExecuteAsync()
        {
            await _navigationService.Navigation.Close(this);
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Without a connection the command returns silently.
            if (!_networkHelper.CheckConnection()) return;

            await Browser.OpenAsync(new Uri
                (ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation),
                BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Copies the switch's current value rather than negating the stored flag, so the bound
        /// switch must have updated AutoCarePkgSwitchChecked before the command runs.
        /// </summary>
        private void ToggleAutoCarePackageCommandExecute()
        {
            _navigationService.CurrentUser.User.Settings.IsCarePkgAutomatic = AutoCarePkgSwitchChecked;
            _userService.SaveUser(_navigationService.CurrentUser.User);
        }
    }
}

/*
 * A bindable row of the more menu that pairs an option with an action. It wraps that action in
 * SelectOptionCommand once at construction and sets a localized title from the option. Enabled
 * state, notification count, switch state and subtitle raise change notification so the row can
 * update in place, while Title and ShowSwitch do not.
 */
using System;
using MvvmCross.ViewModels;
using MvvmCross.Commands;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class OptionsMenuItem : MvxNotifyPropertyChanged
    {
        private bool _isEnabled;
        private int _notificationCount;
        private bool _switchChecked;
        private string _subtitle;

        public OptionsMenuItem(MoreMenuOption option, Action action, bool isEnabled)
        {
            Option    = option;
            Action    = action;
            IsEnabled = isEnabled;
            SetTitle(option);
            // Built from Action after it is assigned, so the command keeps that delegate for the
            // item's lifetime.
            SelectOptionCommand = new MvxCommand(Action);
        }

        public Action Action { get; }
        public IMvxCommand SelectOptionCommand { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public int NotificationCount
        {
            get => _notificationCount;
            set
            {
                _notificationCount = value;
                RaisePropertyChanged(nameof(NotificationCount));
            }
        }

        /// <summary>
        /// Only the RFID option shows a switch; every other option hides it.
        /// </summary>
        public bool ShowSwitch => Option == MoreMenuOption.RFID;

        public bool SwitchChecked
        {
            get => _switchChecked;
            set
            {
                _switchChecked = value;
                RaisePropertyChanged(nameof(SwitchChecked));
            }
        }

        public MoreMenuOption Option { get; }

        /// <summary>
        /// The setter is public but raises no change notification, so a later assignment is not
        /// announced.
        /// </summary>
        public string Title { get; set; }

        public string Subtitle
        {
            get => _subtitle;
            set
            {
                _subtitle = value;
                RaisePropertyChanged(nameof(Subtitle));
            }
        }

        private void SetTitle(MoreMenuOption option)
        {
            // Each case maps one option to one localized string, and options not listed here leave
            // Title null.
            switch (option)
            {
                case MoreMenuOption.RefreshHerd:
                    Title = LocalizedResources.More_RefreshHerd;
                    break;
                case MoreMenuOption.UpdateChanges:
                    Title = LocalizedResources.More_UpdateChanges;
                    break;
                case MoreMenuOption.SwitchToAnotherHerd:
                    Title = LocalizedResources.More_SwitchDairy;
                    break;
                case MoreMenuOption.DeleteHerd:
                    Title = LocalizedResources.More_DeleteData;
                    break;
                case MoreMenuOption.RFID:
                    Title = LocalizedResources.More_Rfid;
                    break;
                case MoreMenuOption.RFIDConnections:
                    Title = LocalizedResources.More_Rfid_Connections;
                    break;
            }
        }
    }
}

/*
 * Connects or disconnects the Bluetooth RFID scanner for a worklist and plays a sound and shows a
 * notification matching the connection state. ToggleRfidStateChanged handles the user's switch
 * when ToggleEnabled is set. OnScannerStatusChanged re-applies the current state when it is not
 * set.
 */
using System;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Helpers.Tasks;
using Dranovex.Mobile.Application.Notifications;

namespace Dranovex.Mobile.Application.Helpers
{
    public class ScanWorklistHelper
	{
		private readonly IBluetoothHelper _bluetoothHelper;
		private readonly WorklistSoundHelper _worklistSoundHelper;
		private readonly INotificationHelper _notificationHelper;

		public ScanWorklistHelper(WorklistSoundHelper worklistSoundHelper, IBluetoothHelper bluetoothHelper, INotificationHelper notificationHelper)
		{
			_bluetoothHelper = bluetoothHelper;
			_worklistSoundHelper = worklistSoundHelper;
			_notificationHelper = notificationHelper;
		}

		/// <summary>
		/// Returns false only when a connect is needed but no earlier device is known, such as
		/// switch on, not connected and LastConnectedDevice empty. Every other path returns true,
		/// including when the state already matches the switch.
		/// </summary>
		public async Task<bool> ToggleRfidStateChanged(bool switchChecked)
		{
			if (!_bluetoothHelper.ToggleEnabled)
				return true;

			if (_bluetoothHelper.IsConnected == switchChecked)
				return true;

			if (_bluetoothHelper.IsConnected)
			{
				_bluetoothHelper.Cancel();
				OnScannerStatusChanged();
				PlayScannerSound();
				ShowScannerNotification();

				return true;
			}

			if (string.IsNullOrEmpty(_bluetoothHelper.LastConnectedDevice))
			{
				return false;
			}

			await _bluetoothHelper.Connect(_bluetoothHelper.LastConnectedDevice);
			OnScannerStatusChanged();
			PlayScannerSound();
			ShowScannerNotification();
			return true;
		}

		public void OnScannerStatusChanged()
		{
			if (_bluetoothHelper.ToggleEnabled)
				return;

			if (_bluetoothHelper.IsConnected)
				_bluetoothHelper.Connect(_bluetoothHelper.ConnectedDevice);
			else
				_bluetoothHelper.Cancel();

			ShowScannerNotification();
			PlayScannerSound();
		}

		/// <summary>
		/// Sound and notification follow IsConnected as read when they run, not the switch value.
		/// </summary>
		private void PlayScannerSound()
		{
			if (_bluetoothHelper.IsConnected)
				_worklistSoundHelper.PlayScannerOn();
			if (!_bluetoothHelper.IsConnected)
				_worklistSoundHelper.PlayScannerOff();
		}

		private void ShowScannerNotification()
		{
			if (_bluetoothHelper.IsConnected)
				_notificationHelper.ShowScannerOnNotification();
			if (!_bluetoothHelper.IsConnected)
				_notificationHelper.ShowScannerOffNotification();
		}
	}
}

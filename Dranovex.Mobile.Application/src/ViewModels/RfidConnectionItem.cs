/*
 * Wraps a Device for list binding. IsConnected reads and writes the wrapped device's flag, and
 * every set also refreshes StatusMsg with the connected or not-connected localized text. The
 * constructor goes through that setter, so StatusMsg is filled from the start. Name reads straight
 * from the device and raises no change notification of its own.
 */
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class RfidConnectionItem : MvxNotifyPropertyChanged
    {
        private string _statusMsg;
        private Device _bluetoothDevice;

        public RfidConnectionItem(Device device)
        {
            BluetoothDevice = device;
            IsConnected = device.IsConnected;
        }

        public Device BluetoothDevice
        {
            get => _bluetoothDevice;
            set
            {
                _bluetoothDevice = value;
                RaisePropertyChanged(nameof(BluetoothDevice));
            }
        }

        public string Name => BluetoothDevice.Name;

        public string StatusMsg
        {
            get => _statusMsg;
            set
            {
                _statusMsg = value;
                RaisePropertyChanged(nameof(StatusMsg));
            }
        }

        public bool IsConnected
        {
            get => BluetoothDevice.IsConnected;
            set
            {
                BluetoothDevice.IsConnected = value;
                RaisePropertyChanged(nameof(IsConnected));
                StatusMsg = BluetoothDevice.IsConnected ? LocalizedResources.Rfid_Connection_Status : LocalizedResources.More_Rfid_Not_Connected;
            }
        }
    }
}

// Stand-in for Android.Net and Android.Bluetooth (Mono.Android is not served here): connectivity follows a switch the host
// sets (ConnectivityManager.SetOnline, which broadcasts ConnectivityAction); the Bluetooth adapter knows the devices the
// host adds, and connected RFCOMM sockets read the tags the host feeds (BluetoothAdapter.FeedTag), one "tag\r\n" line each.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Content;

namespace Android.Net
{
    public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9 }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type) { Type = type; }
        public ConnectivityType Type { get; }
        public bool IsConnected => true;
        public bool IsConnectedOrConnecting => true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        private static ConnectivityType? _network = ConnectivityType.Wifi;

        public static bool IsOnline => _network != null;

        public static void SetOnline(bool online, ConnectivityType type = ConnectivityType.Wifi)
        {
            _network = online ? type : (ConnectivityType?)null;
            Android.App.Application.Context.SendBroadcast(new Intent(ConnectivityAction));
        }

        public NetworkInfo ActiveNetworkInfo => _network is ConnectivityType t ? new NetworkInfo(t) : null;
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        private readonly Guid _value;
        private UUID(Guid value) { _value = value; }
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => _value.ToString();
    }
}

namespace Android.Bluetooth
{
    public enum Bond { None = 10, Bonding = 11, Bonded = 12 }

    public class BluetoothDevice : Java.Lang.Object
    {
        public const string ActionBondStateChanged = "android.bluetooth.device.action.BOND_STATE_CHANGED";
        public const string ActionAclConnected = "android.bluetooth.device.action.ACL_CONNECTED";
        public const string ActionAclDisconnected = "android.bluetooth.device.action.ACL_DISCONNECTED";
        public const string ActionFound = "android.bluetooth.device.action.FOUND";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

        internal BluetoothDevice(string name, string address) { Name = name; Address = address; }
        public string Name { get; }
        public string Address { get; }
        public Bond BondState { get; internal set; } = Bond.None;

        public bool CreateBond()
        {
            BondState = Bond.Bonded;
            BluetoothAdapter.Broadcast(ActionBondStateChanged, this);
            return true;
        }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);
        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);
    }

    public class BluetoothSocket : Java.Lang.Object
    {
        private readonly TagStream _input = new TagStream();
        internal BluetoothSocket(BluetoothDevice device) { RemoteDevice = device; }
        public BluetoothDevice RemoteDevice { get; }
        public bool IsConnected { get; private set; }
        public Stream InputStream => _input;
        public Stream OutputStream { get; } = new MemoryStream();

        public void Connect()
        {
            var adapter = BluetoothAdapter.DefaultAdapter;
            if (!adapter.IsEnabled || !adapter.InRange.Contains(RemoteDevice))
                throw new IOException($"read failed, socket might closed or timeout: {RemoteDevice.Name}");
            IsConnected = true;
            lock (BluetoothAdapter.Sockets) BluetoothAdapter.Sockets.Add(this);
            BluetoothAdapter.Broadcast(BluetoothDevice.ActionAclConnected, RemoteDevice);
        }

        public Task ConnectAsync() => Task.Run(Connect);

        public void Close()
        {
            if (!IsConnected) return;
            IsConnected = false;
            lock (BluetoothAdapter.Sockets) BluetoothAdapter.Sockets.Remove(this);
            _input.Complete();
            BluetoothAdapter.Broadcast(BluetoothDevice.ActionAclDisconnected, RemoteDevice);
        }

        internal void Deliver(string line) => _input.Add(Encoding.ASCII.GetBytes(line));

        private sealed class TagStream : Stream
        {
            private readonly BlockingCollection<byte[]> _chunks = new BlockingCollection<byte[]>();
            private byte[] _current = Array.Empty<byte>();
            private int _offset;
            public void Add(byte[] chunk) { if (!_chunks.IsAddingCompleted) _chunks.Add(chunk); }
            public void Complete() => _chunks.CompleteAdding();
            public override int Read(byte[] buffer, int offset, int count)
            {
                if (_offset >= _current.Length)
                {
                    try { _current = _chunks.Take(); } catch (InvalidOperationException) { return 0; }
                    _offset = 0;
                }
                var n = Math.Min(count, _current.Length - _offset);
                Array.Copy(_current, _offset, buffer, offset, n);
                _offset += n;
                return n;
            }
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }
    }

    public class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionDiscoveryStarted = "android.bluetooth.adapter.action.DISCOVERY_STARTED";
        public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        internal static readonly List<BluetoothSocket> Sockets = new List<BluetoothSocket>();
        internal readonly List<BluetoothDevice> InRange = new List<BluetoothDevice>();

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();
        public bool IsEnabled { get; set; } = true;
        public bool IsDiscovering { get; private set; }
        public ICollection<BluetoothDevice> BondedDevices => InRange.Where(d => d.BondState == Bond.Bonded).ToList();

        public BluetoothDevice AddDevice(string name, string address, bool bonded)
        {
            var device = new BluetoothDevice(name, address) { BondState = bonded ? Bond.Bonded : Bond.None };
            InRange.Add(device);
            return device;
        }

        public int FeedTag(string tag)
        {
            List<BluetoothSocket> sockets;
            lock (Sockets) sockets = Sockets.ToList();
            foreach (var socket in sockets) socket.Deliver(tag + "\r\n");
            return sockets.Count;
        }

        // A new start of the app (the host's) closes the sockets the last start connected, as its process would have ended;
        // their readers no longer take the tags fed to the next start's reader.
        public static void ForgetSockets()
        {
            List<BluetoothSocket> sockets;
            lock (Sockets) sockets = Sockets.ToList();
            foreach (var socket in sockets) socket.Close();
        }

        public bool Enable() => IsEnabled = true;
        public BluetoothDevice GetRemoteDevice(string address) => InRange.FirstOrDefault(d => d.Address == address);

        public bool StartDiscovery()
        {
            if (!IsEnabled) return false;
            IsDiscovering = true;
            Broadcast(ActionDiscoveryStarted, null);
            foreach (var device in InRange.ToList()) Broadcast(BluetoothDevice.ActionFound, device);
            CancelDiscovery();
            return true;
        }

        public bool CancelDiscovery()
        {
            if (!IsDiscovering) return false;
            IsDiscovering = false;
            Broadcast(ActionDiscoveryFinished, null);
            return true;
        }

        internal static void Broadcast(string action, BluetoothDevice device)
        {
            var intent = new Intent(action);
            if (device != null) intent.PutExtra(BluetoothDevice.ExtraDevice, device);
            Android.App.Application.Context.SendBroadcast(intent);
        }
    }
}

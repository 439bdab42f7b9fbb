// Stand-in for the Android Bluetooth API that the head calls. The phone's paired devices are
// named in the device setting DEVICE_BLUETOOTH (names separated by commas). A paired printer
// writes every byte it receives to the file "<name>.txt" in the phone's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidDevice;

namespace Java.Util
{
    public sealed class UUID
    {
        private readonly Guid valor;
        private UUID(Guid valor) => this.valor = valor;
        public static UUID FromString(string uuid) => new UUID(Guid.Parse(uuid));
        public override string ToString() => valor.ToString();
    }
}

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : IDisposable
    {
        /// <summary>The serial-port profile, the only service a paired printer offers.</summary>
        internal const string SerialPort = "00001101-0000-1000-8000-00805f9b34fb";

        public static BluetoothAdapter DefaultAdapter => new BluetoothAdapter();

        public ICollection<BluetoothDevice> BondedDevices =>
            (Environment.GetEnvironmentVariable("DEVICE_BLUETOOTH") ?? AndroidPhone.PairedByDefault)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(nombre => new BluetoothDevice(nombre.Trim())).ToList();

        public void Dispose()
        {
        }
    }

    public sealed class BluetoothDevice
    {
        internal BluetoothDevice(string name) => Name = name;

        public string Name { get; }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid)
        {
            if (uuid.ToString() != BluetoothAdapter.SerialPort)
                throw new IOException("Service discovery failed");
            return new BluetoothSocket(this);
        }
    }

    public sealed class BluetoothSocket : IDisposable
    {
        private readonly BluetoothDevice device;

        internal BluetoothSocket(BluetoothDevice device) => this.device = device;

        public bool IsConnected { get; private set; }

        /// <summary>What is written reaches the printer, which adds it to its printout file.</summary>
        public Stream OutputStream =>
            IsConnected ? new FileStream(Path.Combine(AndroidPhone.Current.DataFolder, device.Name + ".txt"), FileMode.Append)
                : throw new IOException("socket not connected");

        public void Connect() => IsConnected = true;

        public void Close() => IsConnected = false;

        public void Dispose() => Close();
    }
}

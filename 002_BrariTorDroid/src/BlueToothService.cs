/*
 * Lists bonded Bluetooth devices by name and sends text to one of them over an RFCOMM socket, and
 * is registered with the Xamarin.Forms DependencyService. Print and PrintZebra both run Enviar on
 * a thread-pool task, and PrintZebra first prepends the line-mode command. Enviar finds the device
 * by name, connects, writes the UTF-8 bytes and closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Bluetooth;
using BrariTor.Droid;
using BrariTor.Interfaces;
using Java.Util;
using Xamarin.Forms;

[assembly: Dependency(typeof(BlueToothService))]

namespace BrariTor.Droid
{
    /// <summary>
    /// Impresión por Bluetooth en las impresoras vinculadas al teléfono, por el puerto serie.
    /// </summary>
    class BlueToothService : IBlueToothService
    {
        // Servicio de puerto serie (SPP) de las impresoras.
        private static readonly UUID PuertoSerie = UUID.FromString("00001101-0000-1000-8000-00805f9b34fb");

        // Las Zebra se pasan a modo de impresión de líneas antes del texto.
        private const string ModoLineasZebra = "! U1 setvar \"device.languages\" \"line_print\"\r\n";

        public IList<string> GetDeviceList()
        {
            using (BluetoothAdapter adaptador = BluetoothAdapter.DefaultAdapter)
            {
                // Without a Bluetooth adapter the result is an empty list, not null.
                return adaptador?.BondedDevices.Select(d => d.Name).ToList() ?? new List<string>();
            }
        }

        public Task Print(string deviceName, string text)
        {
            // Task.Run keeps the blocking connect and write off the caller's thread; exceptions
            // from Enviar surface when the task is awaited.
            return Task.Run(() => Enviar(deviceName, text));
        }

        public Task PrintZebra(string deviceName, string text)
        {
            return Task.Run(() => Enviar(deviceName, ModoLineasZebra + text));
        }

        private void Enviar(string deviceName, string text)
        {
            using (BluetoothAdapter adaptador = BluetoothAdapter.DefaultAdapter)
            {
                // Matches the exact name and takes the first hit, so two bonded devices with the
                // same name cannot be told apart.
                BluetoothDevice dispositivo = adaptador?.BondedDevices.FirstOrDefault(d => d.Name == deviceName);
                if (dispositivo == null)
                {
                    throw new System.Exception("La impresora " + deviceName + " no está vinculada");
                }
                using (BluetoothSocket socket = dispositivo.CreateRfcommSocketToServiceRecord(PuertoSerie))
                {
                    socket.Connect();
                    // Characters beyond ASCII, such as ñ, become two bytes each.
                    byte[] datos = Encoding.UTF8.GetBytes(text);
                    using (var salida = socket.OutputStream)
                    {
                        salida.Write(datos, 0, datos.Length);
                        salida.Flush();
                    }
                    socket.Close();
                }
            }
        }
    }
}

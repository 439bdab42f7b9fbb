/*
 * Lists Bluetooth device names and sends text to a chosen device, with a separate Zebra call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrariTor.Interfaces
{
	public interface IBlueToothService
	{
		IList<string> GetDeviceList();

		Task Print(string deviceName, string text);

		Task PrintZebra(string deviceName, string text);

	}
}

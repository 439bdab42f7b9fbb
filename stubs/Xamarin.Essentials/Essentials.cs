// Stand-in for the members of Xamarin.Essentials that the app calls, answered by the Android
// phone stand-in: its network state, the addresses it is asked to open and its location (the
// device setting DEVICE_LOCATION, "latitude,longitude"; unset means the phone has no position),
// what is shared, which the screen shows, and the files that the file picker and the camera
// return: the one the person names with `file PATH` (`file` alone cancels).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using AndroidDevice;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        /// <summary>
        /// Xamarin.Essentials can also report Unknown, Local or ConstrainedInternet, but this stub
        /// gives only Internet or None, from the phone's network switch.
        /// </summary>
        public static NetworkAccess NetworkAccess =>
            AndroidPhone.Current.NetworkOn ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class Launcher
    {
        /// <summary>
        /// The real call hands the address to the system to open; this stub only shows it as a
        /// notice.
        /// </summary>
        public static Task OpenAsync(string uri)
        {
            AndroidPhone.Current.Notice("Abre " + new Uri(uri));
            return Task.CompletedTask;
        }
    }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy) => DesiredAccuracy = accuracy;
        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// The request is ignored here, so the desired accuracy has no effect, unlike in
        /// Xamarin.Essentials.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            string[] posicion = (Environment.GetEnvironmentVariable("DEVICE_LOCATION") ?? "").Split(',');
            return Task.FromResult(posicion.Length == 2
                ? new Location(double.Parse(posicion[0], CultureInfo.InvariantCulture), double.Parse(posicion[1], CultureInfo.InvariantCulture))
                : null);
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath) => FullPath = fullPath;
        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            // Instead of opening the system share sheet as Xamarin.Essentials does, this stub only
            // shows a notice.
            AndroidPhone.Current.Notice("Comparte " + request.Title + ": " + request.File.FullPath);
            return Task.CompletedTask;
        }
    }

    public class DevicePlatform
    {
        private readonly string nombre;
        private DevicePlatform(string nombre) => this.nombre = nombre;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform UWP { get; } = new DevicePlatform("UWP");
        public static DevicePlatform Tizen { get; } = new DevicePlatform("Tizen");
        public static DevicePlatform macOS { get; } = new DevicePlatform("macOS");
        public override string ToString() => nombre;
    }

    public class FilePickerFileType
    {
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes) => Value = fileTypes[DevicePlatform.Android];
        public IEnumerable<string> Value { get; }
    }

    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
        public string PickerTitle { get; set; }
    }

    public class FileResult
    {
        public FileResult(string fullPath) => FullPath = fullPath;
        public string FullPath { get; }
        public string FileName => Path.GetFileName(FullPath);
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class FilePicker
    {
        public static async Task<FileResult> PickAsync(PickOptions options = null)
        {
            string tipos = options?.FileTypes == null ? "" : " (" + string.Join(", ", options.FileTypes.Value) + ")";
            string ruta = await AndroidPhone.Current.PickFile((options?.PickerTitle ?? "Elija un archivo") + tipos);
            return ruta == null ? null : new FileResult(ruta);
        }
    }

    public static class MediaPicker
    {
        public static async Task<FileResult> CapturePhotoAsync()
        {
            string ruta = await AndroidPhone.Current.PickFile("Cámara: tome la foto");
            return ruta == null ? null : new FileResult(ruta);
        }
    }
}

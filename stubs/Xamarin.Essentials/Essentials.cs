// Stand-in for the members of Xamarin.Essentials that the app calls, answered by the Android
// phone stand-in: its network state, the addresses it is asked to open and its location (the
// device setting DEVICE_LOCATION, "latitude,longitude"; unset means the phone has no position),
// and what is shared, which the screen shows.
using System;
using System.Globalization;
using System.Threading.Tasks;
using AndroidDevice;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            AndroidPhone.Current.NetworkOn ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class Launcher
    {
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
            AndroidPhone.Current.Notice("Comparte " + request.Title + ": " + request.File.FullPath);
            return Task.CompletedTask;
        }
    }
}

// Stand-in for the members of Xamarin.Essentials that the app calls, answered by the Android
// phone stand-in: its network state and the addresses it is asked to open.
using System;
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
}

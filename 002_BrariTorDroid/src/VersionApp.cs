/*
 * Reads the installed package's version name and version code from the package manager and exposes
 * them as strings through the DependencyService.
 */
using BrariTor.Droid;
using BrariTor.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(VersionApp))]

namespace BrariTor.Droid
{
    /// <summary>
    /// Versión y compilación que declara el manifiesto de la aplicación.
    /// </summary>
    class VersionApp : IVersionApp
    {
        public string GetVersionNumber()
        {
            var context = Android.App.Application.Context;
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        public string GetBuildNumber()
        {
            var context = Android.App.Application.Context;
            // VersionCode is an integer turned into text, so 12 comes back as "12".
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode.ToString();
        }
    }
}

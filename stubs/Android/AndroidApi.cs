// Stand-in for the Mono.Android members that the app's head calls: activities, the application
// context and the package manager, which reads the app's AndroidManifest.xml.
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public virtual string PackageName => Android.App.Application.Manifest.Package;
        public virtual PM.PackageManager PackageManager { get; } = new PM.PackageManager();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags { Activities = 1 }

    public class PackageInfo
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageManager
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var manifest = Android.App.Application.Manifest;
            // The flags are ignored, and a package other than the manifest's throws
            // InvalidOperationException, where Android throws
            // PackageManager.NameNotFoundException.
            if (manifest.Package != packageName)
                throw new InvalidOperationException("Package not installed: " + packageName);
            return new PackageInfo { PackageName = manifest.Package, VersionName = manifest.VersionName, VersionCode = manifest.VersionCode };
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// This does nothing here, while Android's default finishes the activity.
        /// </summary>
        public virtual void OnBackPressed()
        {
        }

        internal void Create(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }

    public static class Application
    {
        /// <summary>The installed app's context: the activity the device started.</summary>
        public static Android.Content.Context Context { get; internal set; }

        internal static AndroidManifest Manifest { get; set; }
    }

    /// <summary>The package name and version that the app's AndroidManifest.xml declares.</summary>
    internal class AndroidManifest
    {
        public string Package;
        public string VersionName;
        public int VersionCode;

        public static AndroidManifest Load(string folder)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var root = XDocument.Load(Path.Combine(folder, "AndroidManifest.xml")).Root;
            return new AndroidManifest
            {
                Package = (string)root.Attribute("package"),
                VersionName = (string)root.Attribute(android + "versionName"),
                VersionCode = (int?)root.Attribute(android + "versionCode") ?? 0,
            };
        }
    }
}

// Stand-in for the Xam.Plugins.Settings package (no registry here serves it): string settings
// kept in an XML file in the app's data folder, read and written on every call.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SettingsImplementation();
    }

    class SettingsImplementation : ISettings
    {
        private static readonly object gate = new object();

        /// <summary>
        /// The real package keeps values in Android SharedPreferences. Here fileName names an XML
        /// file under LocalApplicationData, and a null fileName gives "Settings".
        /// </summary>
        private static string FilePath(string fileName) => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            (fileName ?? "Settings") + ".xml");

        private static XDocument Load(string path) =>
            File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("settings"));

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            lock (gate)
            {
                var entry = Load(FilePath(fileName)).Root.Elements("setting")
                    .FirstOrDefault(e => (string)e.Attribute("key") == key);
                return entry == null ? defaultValue : entry.Value;
            }
        }

        public bool AddOrUpdateValue(string key, string value, string fileName = null)
        {
            lock (gate)
            {
                string path = FilePath(fileName);
                var doc = Load(path);
                var entry = doc.Root.Elements("setting").FirstOrDefault(e => (string)e.Attribute("key") == key);
                if (entry == null)
                    doc.Root.Add(entry = new XElement("setting", new XAttribute("key", key)));
                entry.Value = value ?? string.Empty;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                doc.Save(path);
                return true;
            }
        }
    }
}

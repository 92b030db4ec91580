// Stand-in for BepInEx, the loader that adds plugins to the game, which can't run here:
// the plugin's attribute and base class, its config file and its log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// The Version argument is ignored in this stub, while BepInEx parses it into the
        /// attribute's Version property.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
        }

        public string GUID { get; }

        public string Name { get; }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
            Logger = new ManualLogSource(info.Name);
        }

        public ConfigFile Config { get; }

        protected ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        internal ConfigEntry(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    // Keeps its entries in a file of "[section]" headers, "## description" lines and "key = value" lines.
    public class ConfigFile
    {
        private readonly List<(string section, string key, string description, string value)> entries = new List<(string section, string key, string description, string value)>();

        public ConfigFile(string configPath)
        {
            ConfigFilePath = Path.GetFullPath(configPath);
        }

        public string ConfigFilePath { get; }

        /// <summary>
        /// Each call rereads the file and rewrites it from the entries bound so far, with only
        /// description and key = value lines; BepInEx reads the file once when the ConfigFile is
        /// made and also writes each setting's type and default value.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string text = ReadValue(section, key) ?? Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
            entries.Add((section, key, description, text));
            Save();
            return new ConfigEntry<T>((T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture));
        }

        private string ReadValue(string section, string key)
        {
            string currentSection = null;
            foreach (string line in File.Exists(ConfigFilePath) ? File.ReadAllLines(ConfigFilePath) : new string[0])
            {
                string trimmed = line.Trim();
                int equals = trimmed.IndexOf('=');
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    currentSection = trimmed.Substring(1, trimmed.Length - 2);
                }
                else if (!trimmed.StartsWith("#") && equals > 0 && currentSection == section && trimmed.Substring(0, equals).Trim() == key)
                {
                    return trimmed.Substring(equals + 1).Trim();
                }
            }
            return null;
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            File.WriteAllLines(ConfigFilePath, entries.GroupBy(entry => entry.section).SelectMany(section =>
                new[] { $"[{section.Key}]", "" }.Concat(section.SelectMany(entry => new[] { $"## {entry.description}", $"{entry.key} = {entry.value}", "" }))));
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string sourceName;

        public ManualLogSource(string sourceName)
        {
            this.sourceName = sourceName;
        }

        public void LogWarning(object data)
        {
            Log("Warning", data);
        }

        public void LogError(object data)
        {
            Log("Error", data);
        }

        private void Log(string level, object data)
        {
            Console.WriteLine($"[{level}: {sourceName}] {data}");
        }
    }
}

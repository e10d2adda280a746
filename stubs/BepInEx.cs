// Stand-in for BepInEx 5: the plugin base class, its paths, its log source and a plain .cfg
// ConfigFile. The chainloader's part (making the plugin) is played by GameHost.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    /// <summary>
    /// Imitates BepInEx's plugin base, log source and config types; the config keeps its entries in
    /// memory and rewrites the whole file on each bind or value change.
    /// </summary>
    public static class Paths
    {
        public static string PluginPath { get; set; }
        public static string ConfigPath { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }

        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
            Version = version;
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, info.GUID + ".cfg"), true);
            Logger = new ManualLogSource(info.Name);
        }
    }
}

namespace BepInEx.Bootstrap
{
    /// <summary>
    /// Empty here; in BepInEx, Chainloader is what loads plugins and lists them in PluginInfos.
    /// </summary>
    public static class Chainloader
    {
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public void LogInfo(object data) => Log("Info", data);
        public void LogError(object data) => Log("Error", data);

        private void Log(string level, object data)
        {
            // Lines go only to the console here; BepInEx sends them to its log listeners, such as
            // its console and log file.
            Console.WriteLine($"[{level}: {SourceName}] {data}");
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDefinition : IEquatable<ConfigDefinition>
    {
        public string Section { get; }
        public string Key { get; }

        public ConfigDefinition(string section, string key)
        {
            Section = section;
            Key = key;
        }

        public bool Equals(ConfigDefinition other) => other != null && Section == other.Section && Key == other.Key;
        public override bool Equals(object obj) => Equals(obj as ConfigDefinition);
        public override int GetHashCode() => HashCode.Combine(Section, Key);
        public override string ToString() => $"{Section}.{Key}";
    }

    public abstract class AcceptableValueBase
    {
    }

    public class ConfigDescription
    {
        public string Description { get; }
        /// <summary>
        /// Stored but never applied here; BepInEx clamps entry values to the acceptable values.
        /// </summary>
        public AcceptableValueBase AcceptableValues { get; }

        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null)
        {
            Description = description;
            AcceptableValues = acceptableValues;
        }
    }

    public abstract class ConfigEntryBase
    {
        public ConfigFile ConfigFile { get; }
        public ConfigDefinition Definition { get; }
        public Type SettingType { get; }
        public abstract object BoxedValue { get; set; }

        protected ConfigEntryBase(ConfigFile configFile, ConfigDefinition definition, Type settingType)
        {
            ConfigFile = configFile;
            Definition = definition;
            SettingType = settingType;
        }

        public string GetSerializedValue()
        {
            return BoxedValue is bool value ? (value ? "true" : "false") : Convert.ToString(BoxedValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text that does not convert to the setting's type leaves the value as it was.
        /// </summary>
        public void SetSerializedValue(string value)
        {
            // A failed conversion is swallowed silently here, whereas BepInEx logs a warning.
            try
            {
                BoxedValue = TypeDescriptor.GetConverter(SettingType).ConvertFromInvariantString(value);
            }
            catch (Exception)
            {
            }
        }
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        private T _value;

        internal ConfigEntry(ConfigFile configFile, ConfigDefinition definition, T defaultValue) : base(configFile, definition, typeof(T))
        {
            _value = defaultValue;
        }

        public T Value
        {
            get => _value;
            set
            {
                // Every set saves here; BepInEx ignores an unchanged value and raises
                // SettingChanged when the value does change.
                _value = value;
                ConfigFile.Save();
            }
        }

        public override object BoxedValue
        {
            get => Value;
            set => Value = (T)value;
        }
    }

    public class ConfigFile
    {
        public string ConfigFilePath { get; }
        private Dictionary<ConfigDefinition, ConfigEntryBase> Entries { get; } = [];
        private Dictionary<ConfigDefinition, string> OrphanedEntries { get; } = [];

        public ConfigFile(string configPath, bool saveOnInit)
        {
            ConfigFilePath = configPath;
            if (File.Exists(configPath))
            {
                string section = "";
                foreach (var line in File.ReadAllLines(configPath).Select(x => x.Trim()))
                {
                    if (line.StartsWith('[') && line.EndsWith(']'))
                    {
                        section = line[1..^1];
                    }
                    else if (!line.StartsWith('#') && line.Split('=', 2) is [var key, var value])
                    {
                        OrphanedEntries[new ConfigDefinition(section, key.Trim())] = value.Trim();
                    }
                }
            }
            else if (saveOnInit)
            {
                Save();
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            return Bind(section, key, defaultValue, new ConfigDescription(description));
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            var definition = new ConfigDefinition(section, key);
            if (Entries.TryGetValue(definition, out var existing))
            {
                return (ConfigEntry<T>)existing;
            }

            var entry = new ConfigEntry<T>(this, definition, defaultValue);
            Entries[definition] = entry;
            if (OrphanedEntries.Remove(definition, out var value))
            {
                entry.SetSerializedValue(value);
            }

            Save();
            return entry;
        }

        /// <summary>
        /// Writes the bound entries, then the values of keys not bound yet, grouped by section.
        /// </summary>
        public void Save()
        {
            var values = Entries.Select(x => (x.Key, Value: x.Value.GetSerializedValue())).Concat(OrphanedEntries.Select(x => (x.Key, x.Value)));
            // Descriptions are not written here; BepInEx writes each entry's description as
            // comments above it.
            var lines = values.GroupBy(x => x.Key.Section).SelectMany(group => group.Select(x => $"{x.Key.Key} = {x.Value}").Prepend($"[{group.Key}]").Append(""));
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            File.WriteAllLines(ConfigFilePath, lines);
        }
    }
}

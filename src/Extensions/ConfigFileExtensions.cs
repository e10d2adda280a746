/*
 * Moves config values left under old section names to entries bound under new sections. Reflection
 * reads two non-public ConfigFile properties: Entries holds bound entries, and OrphanedEntries
 * holds string values that no bound entry claimed. MigrateConfigEntries matches each orphan's
 * section against a migration's old sections and looks up the bound entry with the same key in the
 * new section. MigrateConfigEntry then removes the orphan and sets that entry from the string.
 * Target entries must already be bound, or nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using com.github.valrovia.MonsterHotkeys.Objects;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    /// <summary>
    /// Describes one section rename: orphaned values in any of OldSections go to the key of the
    /// same name under NewSection.
    /// </summary>
    public readonly struct ConfigSectionMigration
    {
        public string[] OldSections { get; }
        public string NewSection { get; }

        public ConfigSectionMigration(string[] oldSections, string newSection)
        {
            OldSections = oldSections;
            NewSection = newSection;
        }

        /// <summary>
        /// Single-section shorthand that wraps the old section in a one-element array.
        /// </summary>
        public ConfigSectionMigration(string oldSection, string newSection) : this([oldSection], newSection)
        {
        }
    }

    internal static class ConfigFileExtensions
    {
        /// <summary>
        /// Looked up once; each is null if ConfigFile has no such property, which the getters below
        /// check before use.
        /// </summary>
        private static readonly PropertyInfo EntriesProperty = AccessTools.Property(typeof(ConfigFile), "Entries");
        private static readonly PropertyInfo OrphanedEntriesProperty = AccessTools.Property(typeof(ConfigFile), "OrphanedEntries");

        /// <summary>
        /// Attaches acceptableValues through a ConfigDescription only when one is given; with null
        /// it binds with the plain description string.
        /// </summary>
        public static ConfigEntry<T> Bind<T>(this ConfigFile configFile, string section, string key, T defaultValue, string description, AcceptableValueBase acceptableValues)
        {
            if (acceptableValues == null)
            {
                return configFile.Bind(section, key, defaultValue, description);
            }

            var details = new ConfigDescription(description, acceptableValues);
            return configFile.Bind(section, key, defaultValue, details);
        }

        /// <summary>
        /// Returns an empty dictionary when the file or the property is missing; otherwise it
        /// returns what Entries holds, cast to the expected dictionary type.
        /// </summary>
        public static Dictionary<ConfigDefinition, ConfigEntryBase> GetConfigEntries_Ext(this ConfigFile configFile)
        {
            if (configFile == null)
            {
                return [];
            }

            if (EntriesProperty == null)
            {
                Logger.LogError($"{nameof(ConfigFileExtensions)}: {nameof(GetConfigEntries_Ext)}(); EntriesProperty is null.");
                return [];
            }

            return EntriesProperty?.GetValue(configFile) as Dictionary<ConfigDefinition, ConfigEntryBase>;
        }

        public static Dictionary<ConfigDefinition, string> GetOrphanedConfigEntries(this ConfigFile configFile)
        {
            if (configFile == null)
            {
                return [];
            }

            if (OrphanedEntriesProperty == null)
            {
                Logger.LogError($"{nameof(ConfigFileExtensions)}: {nameof(GetOrphanedConfigEntries)}(); OrphanedEntriesProperty is null.");
                return [];
            }

            // A failed cast also falls back to an empty dictionary.
            return OrphanedEntriesProperty?.GetValue(configFile) as Dictionary<ConfigDefinition, string> ?? [];
        }

        public static bool RemoveOrphaned(this ConfigFile configFile, ConfigDefinition configDefinition)
        {
            if (configFile == null || configDefinition == null)
            {
                return false;
            }

            // Looks the property up again with explicit binding flags on each call; returns false
            // if the property, the dictionary or the key is absent.
            PropertyInfo property = typeof(ConfigFile).GetProperty("OrphanedEntries", BindingFlags.Instance | BindingFlags.NonPublic);
            var dictionary = property?.GetValue(configFile) as IDictionary<ConfigDefinition, string>;
            return dictionary != null && dictionary.Remove(configDefinition);
        }

        public static bool MigrateConfigEntry<T>(this ConfigFile configFile, ConfigDefinition oldConfigDefinition, string value, ConfigEntry<T> newConfigEntry)
        {
            if (configFile == null || oldConfigDefinition == null || newConfigEntry == null)
            {
                return false;
            }

            // The orphan is removed whether or not setting the value then succeeds.
            configFile.RemoveOrphaned(oldConfigDefinition);
            return newConfigEntry.SetValue(value);
        }

        public static bool MigrateConfigEntry<T>(this ConfigFile configFile, ConfigDefinition oldConfigDefinition, string value, SyncedConfigEntry<T> newConfigEntry)
        {
            if (configFile == null || oldConfigDefinition == null || newConfigEntry == null)
            {
                return false;
            }

            configFile.RemoveOrphaned(oldConfigDefinition);
            return newConfigEntry.SetValue(value);
        }

        /// <summary>
        /// Entry point for callers that only hold a ConfigEntryBase: it finds the value type at run
        /// time and calls the generic ConfigEntry&lt;T&gt; overload through reflection.
        /// </summary>
        public static bool MigrateConfigEntry(this ConfigFile configFile, ConfigDefinition oldConfigDefinition, string value, ConfigEntryBase configEntryBase)
        {
            if (configFile == null || oldConfigDefinition == null || configEntryBase == null)
            {
                return false;
            }

            Type configEntryType = configEntryBase.GetType();
            // Only exact ConfigEntry<T> instances are handled; any other entry type returns false
            // without touching the orphan.
            if (!configEntryType.IsGenericType || configEntryType.GetGenericTypeDefinition() != typeof(ConfigEntry<>))
            {
                return false;
            }

            Type valueType = configEntryType.GenericTypeArguments[0];

            // The overload is chosen by shape: public, static, generic, with four parameters, one
            // type argument and a ConfigEntry<T> as the last parameter.
            MethodInfo genericMethod = typeof(ConfigFileExtensions)
                .GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m =>
                    m.Name == nameof(MigrateConfigEntry) &&
                    m.IsGenericMethodDefinition &&
                    m.GetParameters().Length == 4 &&
                    m.GetGenericArguments().Length == 1 &&
                    m.GetParameters()[3].ParameterType.GetGenericTypeDefinition() == typeof(ConfigEntry<>)
                );

            if (genericMethod == null)
            {
                throw new InvalidOperationException("Cannot find MigrateConfigEntry<T> method.");
            }

            MethodInfo closedMethod = genericMethod.MakeGenericMethod(valueType);
            var result = closedMethod.Invoke(null, [configFile, oldConfigDefinition, value, configEntryBase]);
            // Invoke returns the generic overload's bool boxed; anything else counts as failure.
            return result is bool success && success;
        }

        public static void MigrateConfigEntries(this ConfigFile configFile, ConfigSectionMigration[] migrations)
        {
            Dictionary<ConfigDefinition, ConfigEntryBase> entries = configFile.GetConfigEntries_Ext();
            // Iteration runs over a copy, since each migration removes keys from the dictionary
            // that the OrphanedEntries property returns.
            Dictionary<ConfigDefinition, string> orphanedEntries = new(configFile.GetOrphanedConfigEntries());

            Logger.LogInfo($"{nameof(ConfigFileExtensions)}: {nameof(MigrateConfigEntries)}(); entries: {entries.Count}, orphanedEntries: {orphanedEntries.Count}", true);

            // Migrations run in array order against one entries lookup and one orphan snapshot,
            // read once rather than per migration.
            foreach (var migration in migrations)
            {
                configFile.MigrateConfigEntries(migration, entries, orphanedEntries);
            }
        }

        public static void MigrateConfigEntries(this ConfigFile configFile, ConfigSectionMigration migration, Dictionary<ConfigDefinition, ConfigEntryBase> entries = null, Dictionary<ConfigDefinition, string> orphanedEntries = null)
        {
            // When called on its own, the method fetches the dictionaries here, copying the orphan
            // one for the same reason as above.
            entries ??= configFile.GetConfigEntries_Ext();
            orphanedEntries ??= new(configFile.GetOrphanedConfigEntries());

            foreach (var pair in orphanedEntries)
            {
                ConfigDefinition orphanedDefinition = pair.Key;

                // Section names compare case-insensitively, so an orphan in "general" matches an
                // old section "General".
                bool sectionMatches = migration.OldSections.Any(oldSection =>
                    oldSection.Equals(orphanedDefinition.Section, StringComparison.OrdinalIgnoreCase)
                );

                if (sectionMatches)
                {
                    string value = pair.Value;
                    // Only the section changes and the key is kept: (Old, Volume) maps to
                    // (NewSection, Volume). If no entry is bound there, nothing happens.
                    ConfigDefinition newConfigDefinition = new(migration.NewSection, orphanedDefinition.Key);

                    if (entries.TryGetValue(newConfigDefinition, out ConfigEntryBase newConfigEntry))
                    {
                        // Failed conversions are logged inside SetValue; only successes are logged
                        // here.
                        if (configFile.MigrateConfigEntry(orphanedDefinition, value, newConfigEntry))
                        {
                            Logger.LogInfo($"Migrated orphaned config entry (section: \"{orphanedDefinition.Section}\", key: \"{orphanedDefinition.Key}\", value: \"{value}\") to (section: \"{newConfigDefinition.Section}\", key: \"{newConfigDefinition.Key}\")");
                        }
                    }
                }
            }
        }
    }
}

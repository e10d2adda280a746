/*
 * Filters every entry bound on the plugin's config file down to one section, and the key lookup
 * searches only within that filtered set.
 */
using System;
using System.Linq;
using BepInEx.Configuration;
using com.github.valrovia.MonsterHotkeys.Extensions;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    /// <summary>
    /// Looks up the plugin's bound config entries, section and key matched ignoring case.
    /// </summary>
    internal static class ConfigHelper
    {
        /// <summary>
        /// Returns null when no entry in the section has the key; if several keys match ignoring
        /// case, the first one found wins.
        /// </summary>
        public static ConfigEntryBase GetConfigBySectionAndKey(string section, string key)
        {
            return GetConfigsBySection(section).FirstOrDefault(x => x.Definition.Key.Equals(key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// An unknown section gives an empty array, never null.
        /// </summary>
        public static ConfigEntryBase[] GetConfigsBySection(string section)
        {
            return Plugin.Instance.Config.GetConfigEntries_Ext().Values
                .Where(x => x.Definition.Section.Equals(section, StringComparison.OrdinalIgnoreCase))
                .ToArray();
        }
    }
}

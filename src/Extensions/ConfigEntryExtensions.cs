/*
 * Sets a config entry, plain or synced, from a string by converting the string to the entry's
 * value type.
 */
using BepInEx.Configuration;
using com.github.valrovia.MonsterHotkeys.Objects;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class ConfigEntryExtensions
    {
        public static bool SetValue<T>(this ConfigEntry<T> configEntry, string value)
        {
            if (configEntry == null)
            {
                return false;
            }

            // Any exception from the conversion or the assignment is logged and turned into a
            // false result, so callers such as migrations only see success or failure.
            try
            {
                configEntry.Value = value.ConvertTo<T>();
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.LogError($"SetValue failed for key '{configEntry.Definition.Key}': {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Same steps as the ConfigEntry&lt;T&gt; overload, for the synced entry type.
        /// </summary>
        public static bool SetValue<T>(this SyncedConfigEntry<T> configEntry, string value)
        {
            if (configEntry == null)
            {
                return false;
            }

            try
            {
                configEntry.Value = value.ConvertTo<T>();
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.LogError($"SetValue failed for key '{configEntry.Definition}': {ex.Message}");
                return false;
            }
        }
    }
}

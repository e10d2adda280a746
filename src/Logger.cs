/*
 * Routes the plugin's log lines to the BepInEx log source handed to Initialize.
 */
using BepInEx.Logging;

namespace com.github.valrovia.MonsterHotkeys
{
    internal static class Logger
    {
        private static ManualLogSource _manualLogSource;

        public static void Initialize(ManualLogSource manualLogSource)
        {
            _manualLogSource = manualLogSource;
        }

        /// <summary>
        /// An extended line is written only while General / ExtendedLogging is on.
        /// </summary>
        public static void LogInfo(string data, bool extended = false)
        {
            // Before the config manager exists, the comparison is not true, so extended lines are
            // dropped.
            if (extended && Plugin.ConfigManager?.ExtendedLogging.Value != true)
            {
                return;
            }

            // Before Initialize has run, every call writes nothing.
            _manualLogSource?.LogInfo(data);
        }

        public static void LogError(string data)
        {
            _manualLogSource?.LogError(data);
        }
    }
}

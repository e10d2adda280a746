/*
 * Binds the plugin's single setting, General / ExtendedLogging, off by default, and exposes the
 * entry that the logger reads.
 */
using BepInEx.Configuration;

namespace com.github.valrovia.MonsterHotkeys
{
    internal class ConfigManager
    {
        public ConfigEntry<bool> ExtendedLogging { get; }

        public ConfigManager(ConfigFile configFile)
        {
            ExtendedLogging = configFile.Bind("General", "ExtendedLogging", false, "Enable extended logging.");
        }
    }
}

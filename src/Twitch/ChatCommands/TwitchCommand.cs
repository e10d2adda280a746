using BepInEx.Configuration;
using TwitchChatAPI.Objects;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands
{
    /// <summary>
    /// A chat command run by a message whose first word is "!" and its Name.
    /// </summary>
    internal abstract class TwitchCommand
    {
        public abstract string Name { get; }
        public abstract bool EnabledByDefault { get; }
        public abstract bool EnableConfigs { get; }

        private ConfigEntry<bool> _enabled;

        /// <summary>
        /// A command with EnableConfigs follows its "Name Enabled" entry; any other follows
        /// EnabledByDefault.
        /// </summary>
        public bool IsEnabled => _enabled?.Value ?? EnabledByDefault;

        public void BindConfigs(ConfigFile configFile)
        {
            if (EnableConfigs)
            {
                _enabled = configFile.Bind("Chat Commands", $"{Name} Enabled", EnabledByDefault, $"Enable the !{Name} command.");
            }
        }

        public abstract void Execute(TwitchMessage twitchMessage, string[] args);

        /// <summary>
        /// "@Name " gives "Name".
        /// </summary>
        protected static string ParseUsername(string username)
        {
            return username.Trim().TrimStart('@').Trim();
        }
    }
}

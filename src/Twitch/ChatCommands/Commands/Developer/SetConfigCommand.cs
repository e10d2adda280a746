/*
 * Developer-only chat command that sets one BepInEx config entry from chat, given as section, key
 * and value, then reports the change to the local client. A missing argument or an unknown entry
 * ends the command without a message.
 */
using BepInEx.Configuration;
using com.github.valrovia.MonsterHotkeys.Extensions;
using com.github.valrovia.MonsterHotkeys.Helpers;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;
using TwitchChatAPI.Objects;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands.Commands.Developer
{
    internal class SetConfigCommand : TwitchCommand
    {
        public override string Name => "setconfig";
        public override bool EnabledByDefault => true;
        public override bool EnableConfigs => false;

        public override void Execute(TwitchMessage twitchMessage, string[] args)
        {
            if (!twitchMessage.User.IsDeveloper())
            {
                return;
            }

            var parsedArgs = ParsedArgs.Parse(args);

            if (!parsedArgs.TryGetPositional(0, out string configSection))
            {
                return;
            }

            if (!parsedArgs.TryGetPositional(1, out string configKey))
            {
                return;
            }

            if (!parsedArgs.TryGetPositional(2, out string configValueToSet))
            {
                return;
            }

            if (ConfigHelper.GetConfigBySectionAndKey(configSection, configKey) is not ConfigEntryBase configEntry)
            {
                return;
            }

            // The value is read back after setting, so the report shows what the entry holds
            // afterwards. This can differ from the typed text once it is converted to the entry's
            // type.
            var oldValue = configEntry.GetSerializedValue();
            configEntry.SetSerializedValue(configValueToSet);
            var value = configEntry.GetSerializedValue();

            string representation;

            // String settings are quoted so empty or space-padded values stay visible, as in "" ->
            // "abc"; other types show bare, as in 5 -> 10.
            if (configEntry.SettingType == typeof(string))
            {
                representation = $"\"{oldValue}\" -> \"{value}\"";
            }
            else
            {
                representation = $"{oldValue} -> {value}";
            }

            MessageManger.Instance?.ShowMessage_LocalClient($"ConfigEntry<{configEntry.SettingType.Name}> [{configEntry.Definition.Section}] {configEntry.Definition.Key} set {representation}");
        }
    }
}

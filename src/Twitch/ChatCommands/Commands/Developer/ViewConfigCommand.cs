/*
 * Developer-only chat command that shows BepInEx config values on the local client. With a section
 * and key, it prints one entry on one line. With only a section, it builds a row of four cells per
 * entry, lets Utils.FormatAsGrid turn them into text rows, and shows each row as its own message.
 * The four helper methods give both paths the same header, section, key and value text.
 */
using System.Collections.Generic;
using BepInEx.Configuration;
using BepInEx.Bootstrap;
using com.github.valrovia.MonsterHotkeys.Extensions;
using com.github.valrovia.MonsterHotkeys.Helpers;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;
using Newtonsoft.Json;
using TwitchChatAPI.Objects;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands.Commands.Developer
{
    internal class ViewConfigCommand : TwitchCommand
    {
        public override string Name => "viewconfig";
        public override bool EnabledByDefault => true;
        public override bool EnableConfigs => false;

        public override void Execute(TwitchMessage twitchMessage, string[] args)
        {
            if (!twitchMessage.User.IsDeveloper())
            {
                return;
            }

            var parsedArgs = ParsedArgs.Parse(args);

            var configSection = parsedArgs.GetPositional(0, "");
            var configKey = parsedArgs.GetPositional(1, "");

            // A missing section ends the command silently; an unknown key or a section with no
            // entries does the same further down.
            if (string.IsNullOrEmpty(configSection))
            {
                return;
            }

            if (!string.IsNullOrEmpty(configKey)) // If getting a specific config
            {
                var configEntry = ConfigHelper.GetConfigBySectionAndKey(configSection, configKey);

                if (configEntry == null)
                {
                    return;
                }

                MessageManger.Instance?.ShowMessage_LocalClient($"{GetConfigHeader(configEntry)} {GetConfigSection(configEntry)} {GetConfigKey(configEntry)} = {GetConfigValue(configEntry)}");
                return;
            }

            var configEntries = ConfigHelper.GetConfigsBySection(configSection);

            if (configEntries.Length == 0)
            {
                return;
            }

            var gridCells = new List<List<string>>();

            foreach (var configEntry in configEntries)
            {
                var cells = new List<string>();

                cells.Add(GetConfigHeader(configEntry));
                cells.Add(GetConfigSection(configEntry));
                cells.Add(GetConfigKey(configEntry));
                // The value cell carries its own "= " prefix, so the equals sign is part of the
                // fourth column and matches the single-entry format.
                cells.Add($"= {GetConfigValue(configEntry)}");

                gridCells.Add(cells);
            }

            var formattedRows = Utils.FormatAsGrid(gridCells);

            foreach (var row in formattedRows)
            {
                MessageManger.Instance?.ShowMessage_LocalClient(row);
            }
        }

        public string GetConfigHeader(ConfigEntryBase configEntry)
        {
            // SettingType.Name is the short type name, so an int entry shows as
            // ConfigEntry<Int32>.
            return $"ConfigEntry<{configEntry.SettingType.Name}>";
        }

        public string GetConfigSection(ConfigEntryBase configEntry)
        {
            return $"[{configEntry.Definition.Section}]";
        }

        public string GetConfigKey(ConfigEntryBase configEntry)
        {
            return configEntry.Definition.Key;
        }

        private string GetConfigValue(ConfigEntryBase configEntry)
        {
            var value = configEntry.GetSerializedValue();

            // Only string settings are quoted, as in "abc", or "" for an empty value; numbers and
            // booleans come back as their serialized text.
            if (configEntry.SettingType == typeof(string))
            {
                return $"\"{value}\"";
            }

            return value;
        }
    }
}

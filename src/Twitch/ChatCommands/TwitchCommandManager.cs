/*
 * Builds one instance of every concrete TwitchCommand subclass at start-up and lets each bind its
 * settings, then subscribes to chat messages and dispatches each one on its first word.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TwitchChatAPI;
using TwitchChatAPI.Objects;
using com.github.valrovia.MonsterHotkeys.Extensions;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands
{
    /// <summary>
    /// Hands each chat message that starts with "!" to the enabled command of that name.
    /// </summary>
    internal static class TwitchCommandManager
    {
        private static readonly List<TwitchCommand> _commands = [];

        public static void Initialize()
        {
            var commandTypes = typeof(TwitchCommand).Assembly.GetLoadableTypes()
                .Where(type => type.IsSubclassOf(typeof(TwitchCommand)) && !type.IsAbstract);

            foreach (var commandType in commandTypes)
            {
                // Each command type needs a public parameterless constructor for
                // Activator.CreateInstance.
                var command = (TwitchCommand)Activator.CreateInstance(commandType);
                command.BindConfigs(Plugin.Instance.Config);
                _commands.Add(command);
            }

            // Subscribed only after the list is filled, so no message is matched against a partly
            // built list.
            API.OnMessage += HandleMessage;
        }

        private static void HandleMessage(TwitchMessage twitchMessage)
        {
            if (twitchMessage?.Message == null || !twitchMessage.Message.StartsWith('!'))
            {
                return;
            }

            // The '!' is dropped and the words are split on single spaces with empty entries
            // removed: "!Spawn  butler" gives ["Spawn", "butler"], while a lone "!" gives no words
            // and is ignored.
            var words = twitchMessage.Message[1..].Split(' ', StringSplitOptions.RemoveEmptyEntries);

            if (words.Length == 0)
            {
                return;
            }

            // Names are compared ignoring case, and the first registered match is taken.
            var command = _commands.FirstOrDefault(x => x.Name.Equals(words[0], StringComparison.OrdinalIgnoreCase));

            // A disabled command swallows the message without running.
            if (command == null || !command.IsEnabled)
            {
                return;
            }

            // The arguments passed on exclude the command name.
            command.Execute(twitchMessage, words[1..]);
        }
    }
}

/*
 * Developer-only chat command that takes no arguments: when a developer sends it,
 * TwitchEventQueue.PlayQueuedEvents plays whatever events are queued. Messages from any other user
 * are ignored without a reply.
 */
using com.github.valrovia.MonsterHotkeys.Extensions;
using com.github.valrovia.MonsterHotkeys.Twitch.Managers;
using TwitchChatAPI.Objects;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands.Commands.Developer
{
    internal class PlayQueueCommand : TwitchCommand
    {
        public override string Name => "playqueue";
        public override bool EnabledByDefault => true;
        public override bool EnableConfigs => false;

        public override void Execute(TwitchMessage twitchMessage, string[] args)
        {
            if (!twitchMessage.User.IsDeveloper())
            {
                return;
            }

            TwitchEventQueue.PlayQueuedEvents();
        }
    }
}

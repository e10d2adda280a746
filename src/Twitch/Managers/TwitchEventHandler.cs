using TwitchChatAPI.Enums;
using TwitchChatAPI.Objects;
using com.github.valrovia.MonsterHotkeys.Helpers;
using com.github.valrovia.MonsterHotkeys.Objects.Network;
using com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands.Commands.Developer;

namespace com.github.valrovia.MonsterHotkeys.Twitch.Managers
{
    internal static class TwitchEventHandler
    {
        /// <summary>
        /// Spawns enemies on the local player for the sub's viewer: GiftCount of them for a mass
        /// gift, one otherwise. While none can be spawned on that player, the sub is queued.
        /// </summary>
        public static void HandleSub(TwitchSubEvent subEvent)
        {
            if (!EnemyHelper.CanSpawnEnemiesOnPlayer(PlayerUtils.LocalPlayerScript))
            {
                TwitchEventQueue.Enqueue(subEvent);
                return;
            }

            var count = subEvent.Type == SubType.MassGift ? subEvent.GiftCount : 1;

            var reason = subEvent.Type switch
            {
                SubType.Resub => $"by resubscribing for {subEvent.CumulativeMonths} months",
                SubType.GiftSub => $"by gifting a sub to {subEvent.RecipientUser}",
                SubType.MassGift => $"by gifting {subEvent.GiftCount} subs",
                _ => $"by subscribing at tier {(int)subEvent.Tier}"
            };

            DevSpawnCommand.SpawnEnemy(new ViewerData(subEvent.User), count, reason);
        }
    }
}

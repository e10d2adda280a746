using System.Collections.Generic;
using TwitchChatAPI.Objects;

namespace com.github.valrovia.MonsterHotkeys.Twitch.Managers
{
    /// <summary>
    /// Holds, in order, the sub events that could not spawn enemies when they came.
    /// </summary>
    internal static class TwitchEventQueue
    {
        private static readonly Queue<TwitchSubEvent> _subEvents = new();

        public static void Enqueue(TwitchSubEvent subEvent)
        {
            _subEvents.Enqueue(subEvent);
            Logger.LogInfo($"Queued a {subEvent.Type} event from {subEvent.User.DisplayName}.");
        }

        /// <summary>
        /// Hands each queued event to the sub handler again; one that still cannot spawn goes
        /// back in.
        /// </summary>
        public static void PlayQueuedEvents()
        {
            var subEvents = _subEvents.ToArray();
            _subEvents.Clear();

            foreach (var subEvent in subEvents)
            {
                TwitchEventHandler.HandleSub(subEvent);
            }
        }
    }
}

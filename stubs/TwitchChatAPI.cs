// Stand-in for the TwitchChatAPI plugin: no connection to Twitch. The host hands in what the
// Twitch server would send through API.Receive, which raises the same events.
using System;
using System.Collections.Generic;
using TwitchChatAPI.Enums;
using TwitchChatAPI.Objects;

namespace TwitchChatAPI
{
    public static class API
    {
        private static readonly Dictionary<string, TwitchUser> _users = new(StringComparer.OrdinalIgnoreCase);

        public static event Action<TwitchMessage> OnMessage;
        public static event Action<TwitchSubEvent> OnSub;

        public static bool TryGetUserByUsername(string username, out TwitchUser twitchUser)
        {
            return _users.TryGetValue(username, out twitchUser);
        }

        /// <summary>
        /// A chat line from that user, as the Twitch server would send it.
        /// </summary>
        public static void Receive(string username, string message)
        {
            if (!TryGetUserByUsername(username, out var user))
            {
                user = new TwitchUser { UserId = username.ToLowerInvariant(), Username = username.ToLowerInvariant(), DisplayName = username, Color = "" };
                _users[username] = user;
            }

            OnMessage?.Invoke(new TwitchMessage { Channel = "channel", User = user, Message = message, Tags = [] });
        }

        public static void Receive(TwitchSubEvent subEvent)
        {
            _users[subEvent.User.Username] = subEvent.User;
            OnSub?.Invoke(subEvent);
        }
    }
}

namespace TwitchChatAPI.Enums
{
    public enum SubTier
    {
        Tier1 = 1,
        Tier2 = 2,
        Tier3 = 3
    }

    public enum SubType
    {
        Regular,
        Resub,
        GiftSub,
        MassGift
    }
}

namespace TwitchChatAPI.Objects
{
    public class TwitchUser
    {
        public string UserId { get; set; }
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public string Color { get; set; }
    }

    public class TwitchMessage
    {
        public string Channel { get; set; }
        public TwitchUser User { get; set; }
        public string Message { get; set; }
        public Dictionary<string, string> Tags { get; set; }
    }

    public class TwitchSubEvent
    {
        public string Channel { get; set; }
        public TwitchUser User { get; set; }
        public string Message { get; set; }
        public Dictionary<string, string> Tags { get; set; }
        public SubType Type { get; set; }
        public SubTier Tier { get; set; }
        public int CumulativeMonths { get; set; }
        public string RecipientUser { get; set; }
        public int GiftCount { get; set; }
    }
}

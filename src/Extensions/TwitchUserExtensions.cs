/*
 * Tells whether a chat user's username equals one fixed name, ignoring case; a null user or null
 * username gives false.
 */
using System;
using TwitchChatAPI.Objects;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class TwitchUserExtensions
    {
        public static bool IsDeveloper(this TwitchUser twitchUser)
        {
            return string.Equals(twitchUser?.Username, "valrovia", StringComparison.OrdinalIgnoreCase);
        }
    }
}

/*
 * Holds a chat viewer's identity and chat colour, taken from a Twitch user or passed in directly,
 * and renders the display name in that colour unless the colour would be hard to read.
 */
using System.Globalization;
using TwitchChatAPI.Objects;
using com.github.valrovia.MonsterHotkeys.Extensions;

namespace com.github.valrovia.MonsterHotkeys.Objects.Network
{
    public class ViewerData
    {
        public string UserId { get; }
        public string Username { get; }
        public string DisplayName { get; }
        public string Color { get; }

        public ViewerData(TwitchUser twitchUser) : this(twitchUser.UserId, twitchUser.Username, twitchUser.DisplayName, twitchUser.Color)
        {
        }

        public ViewerData(string userId, string username, string displayName, string color)
        {
            UserId = userId;
            Username = username;
            DisplayName = displayName;
            Color = color;
        }

        /// <summary>
        /// An empty colour, or one too dark to read on the dark HUD, shows as white.
        /// </summary>
        public string GetDisplayNameWithReadableColor()
        {
            // All leading '#' signs are stripped, and a null colour becomes empty.
            var hex = (Color ?? "").TrimStart('#');

            // Only exactly six hex digits are accepted, so a short form such as "#FFF" shows
            // white.
            if (hex.Length != 6 || !int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int rgb))
            {
                return DisplayName.RichColor("#FFFFFF");
            }

            // Perceived brightness from 0 to 255.
            var brightness = 0.299f * (rgb >> 16 & 0xFF) + 0.587f * (rgb >> 8 & 0xFF) + 0.114f * (rgb & 0xFF);
            // E.g. "#000080": 0.114 × 128 ≈ 14.6, below 64, so it shows white; "#1E90FF": 8.97 +
            // 84.53 + 29.07 ≈ 122.6, so the colour is kept.
            return DisplayName.RichColor(brightness < 64f ? "#FFFFFF" : $"#{hex}");
        }
    }
}

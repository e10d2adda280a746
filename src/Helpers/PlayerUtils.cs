/*
 * Looks up the round's player-controlled scripts by username, ignoring case, or by client id, and
 * reports success through a bool.
 */
using System;
using System.Linq;
using GameNetcodeStuff;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    internal static class PlayerUtils
    {
        public static PlayerControllerB LocalPlayerScript => StartOfRound.Instance?.localPlayerController;

        public static bool TryGetPlayerScriptByUsername(string username, out PlayerControllerB playerScript)
        {
            // If two usernames differ only in case, the first match wins.
            playerScript = ControlledPlayers().FirstOrDefault(x => string.Equals(x.playerUsername, username, StringComparison.OrdinalIgnoreCase));
            return playerScript != null;
        }

        public static bool TryGetPlayerScriptByClientId(ulong clientId, out PlayerControllerB playerScript)
        {
            playerScript = ControlledPlayers().FirstOrDefault(x => x.actualClientId == clientId);
            return playerScript != null;
        }

        private static PlayerControllerB[] ControlledPlayers()
        {
            // Without a StartOfRound instance this is empty, so both lookups return false and a
            // null player; scripts not under player control are never matched.
            return StartOfRound.Instance?.allPlayerScripts.Where(x => x.isPlayerControlled).ToArray() ?? [];
        }
    }
}

using GameNetcodeStuff;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    internal static class EnemyHelper
    {
        /// <summary>
        /// Only once the ship has landed, and only on a player who is controlled and alive.
        /// </summary>
        public static bool CanSpawnEnemiesOnPlayer(PlayerControllerB playerScript)
        {
            if (playerScript == null || StartOfRound.Instance == null || !StartOfRound.Instance.shipHasLanded)
            {
                return false;
            }

            return playerScript.isPlayerControlled && !playerScript.isPlayerDead;
        }
    }
}

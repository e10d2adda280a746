/*
 * Wraps a game enemy type with a display name and decides whether that type may be spawned on a
 * given player.
 */
using GameNetcodeStuff;
using com.github.valrovia.MonsterHotkeys.Enums;
using com.github.valrovia.MonsterHotkeys.Extensions;
using com.github.valrovia.MonsterHotkeys.Helpers;

namespace com.github.valrovia.MonsterHotkeys.Objects.Enemies
{
    public class EnemyData
    {
        public EnemyType EnemyType { get; }
        public string DisplayName { get; }

        public EnemyData(EnemyType enemyType)
        {
            EnemyType = enemyType;
            DisplayName = enemyType.enemyName.FormatCapitalization();
        }

        /// <summary>
        /// An outside enemy cannot spawn on a player who is inside the factory.
        /// </summary>
        public bool CanSpawnOnPlayer(PlayerControllerB playerScript, SpawnSource spawnSource)
        {
            // A player that the helper rules out refuses every enemy type.
            if (!EnemyHelper.CanSpawnEnemiesOnPlayer(playerScript))
            {
                return false;
            }

            // E.g. an outside type gives false when the player is inside the factory; inside types
            // pass wherever the player is.
            return !(EnemyType.isOutsideEnemy && playerScript.isInsideFactory);
        }
    }
}

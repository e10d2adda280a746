/*
 * Helpers on EnemyType that look up the plugin's per-enemy data in Assets.EnemyDatabase and use it
 * for display names and spawn checks. Lookups return null or false when the type, the database or
 * the entry is missing.
 */
using GameNetcodeStuff;
using com.github.valrovia.MonsterHotkeys.Enums;
using com.github.valrovia.MonsterHotkeys.Objects.Enemies;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class EnemyTypeExtensions
    {
        /// <summary>
        /// An enemy type counts as valid only if it has a non-blank enemyName and an enemyPrefab.
        /// </summary>
        public static bool IsValid(this EnemyType enemyType)
        {
            if (enemyType == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(enemyType.enemyName))
            {
                return false;
            }

            if (enemyType.enemyPrefab == null)
            {
                return false;
            }

            return true;
        }

        public static EnemyData GetData(this EnemyType enemyType)
        {
            if (enemyType == null)
            {
                return null;
            }

            // No data is returned until Assets.EnemyDatabase is set.
            if (Assets.EnemyDatabase == null)
            {
                return null;
            }

            return Assets.EnemyDatabase.GetData(enemyType);
        }

        public static bool TryGetData(this EnemyType enemyType, out EnemyData enemyData)
        {
            enemyData = enemyType.GetData();
            return enemyData != null;
        }

        public static string GetDisplayName(this EnemyType enemyType)
        {
            if (enemyType == null)
            {
                return "Unknown Enemy";
            }

            if (enemyType.TryGetData(out var enemyData))
            {
                return enemyData.DisplayName;
            }

            // Without data, the raw enemyName is formatted instead, so an unlisted enemy still
            // gets a readable name.
            return StringExtensions.FormatCapitalization(enemyType.enemyName);
        }

        public static bool CanSpawnOnPlayer(this EnemyType enemyType, PlayerControllerB playerScript, SpawnSource spawnSource)
        {
            // Enemies without data are never allowed to spawn on a player.
            if (!enemyType.TryGetData(out EnemyData enemyData))
            {
                return false;
            }

            return enemyData.CanSpawnOnPlayer(playerScript, spawnSource);
        }
    }
}

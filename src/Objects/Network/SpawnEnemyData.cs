/*
 * Carries one spawn request from its caller to the server handler; all values are fixed at
 * construction.
 */
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.Enums;

namespace com.github.valrovia.MonsterHotkeys.Objects.Network
{
    /// <summary>
    /// What a spawn request asks the server for. An empty enemy name asks for random enemies.
    /// </summary>
    public class SpawnEnemyData
    {
        public ViewerData Viewer { get; }
        public SpawnSource SpawnSource { get; }
        /// <summary>
        /// Zero or less spawns nothing.
        /// </summary>
        public int SpawnCount { get; }
        /// <summary>
        /// Appended as it is after the target's name in the spawn message.
        /// </summary>
        public string SpawnReason { get; }
        public string TargetEnemyName { get; }
        /// <summary>
        /// Null means the enemy spawns at the target player's position.
        /// </summary>
        public Vector3? TargetPosition { get; }
        public ulong? SpawnedFromClientId { get; }
        /// <summary>
        /// Must match a player-controlled client, or else the request is dropped.
        /// </summary>
        public ulong TargetClientId { get; }

        public SpawnEnemyData(ViewerData viewer, SpawnSource spawnSource, int spawnCount, string spawnReason, string targetEnemyName, Vector3? targetPosition, ulong? spawnedFromClientId, ulong targetClientId)
        {
            Viewer = viewer;
            SpawnSource = spawnSource;
            SpawnCount = spawnCount;
            SpawnReason = spawnReason;
            TargetEnemyName = targetEnemyName;
            TargetPosition = targetPosition;
            SpawnedFromClientId = spawnedFromClientId;
            TargetClientId = targetClientId;
        }
    }
}

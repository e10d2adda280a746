/*
 * Runs on the server. A client's spawn request is matched to its target player, then turned into
 * one or more enemies spawned by the round manager, each tagged with the requesting viewer's
 * nametag, and finally summed up in one message. Instance stays null until the handler has been
 * spawned on the network.
 */
using System.Collections.Generic;
using System.Linq;
using GameNetcodeStuff;
using Unity.Netcode;
using com.github.valrovia.MonsterHotkeys.Extensions;
using com.github.valrovia.MonsterHotkeys.Helpers;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;
using com.github.valrovia.MonsterHotkeys.Objects.Enemies;
using com.github.valrovia.MonsterHotkeys.Objects.Network;
using com.github.valrovia.MonsterHotkeys.Patches;

namespace com.github.valrovia.MonsterHotkeys.MonoBehaviours
{
    /// <summary>
    /// The plugin's network handler: spawns enemies on the server for spawn requests.
    /// </summary>
    public class SpawnEventHandler : NetworkBehaviour
    {
        public static SpawnEventHandler Instance { get; private set; }

        public override void OnNetworkSpawn()
        {
            Instance = this;
        }

        /// <summary>
        /// Any client may call this, not only the object's owner; the body runs on the server.
        /// </summary>
        [ServerRpc(RequireOwnership = false)]
        public void ExecuteSpawnEnemyData_ServerRpc(SpawnEnemyData spawnEnemyData)
        {
            // A target client id with no player-controlled script drops the request without a
            // message.
            if (!PlayerUtils.TryGetPlayerScriptByClientId(spawnEnemyData.TargetClientId, out var targetPlayer))
            {
                return;
            }

            EnemyData targetEnemyData = null;

            // A named enemy that is not in the database drops the whole request; a blank name
            // leaves targetEnemyData null, which asks for random picks.
            if (!string.IsNullOrWhiteSpace(spawnEnemyData.TargetEnemyName) && !Assets.EnemyDatabase.TryGetDataByName(spawnEnemyData.TargetEnemyName, out targetEnemyData))
            {
                return;
            }

            var spawnedNames = new List<string>();

            // A count of zero or less spawns nothing, and the empty list below then suppresses the
            // message.
            for (int i = 0; i < spawnEnemyData.SpawnCount; i++)
            {
                // A random pick is redrawn on each iteration, so a count of 3 can mix enemy types.
                var enemyData = targetEnemyData ?? GetRandomEnemyData(targetPlayer, spawnEnemyData);

                if (enemyData == null)
                {
                    // When no enemy may spawn on the player, the rest of the count is abandoned,
                    // and the enemies already spawned are still reported.
                    break;
                }

                SpawnEnemy(enemyData, targetPlayer, spawnEnemyData);
                spawnedNames.Add(enemyData.DisplayName);
            }

            if (spawnedNames.Count == 0)
            {
                return;
            }

            // Counts each distinct name, e.g. spawns Butler, Jester, Butler give "2 Butler" and "1
            // Jester", with the names coloured #FF0000.
            var enemies = spawnedNames.GroupBy(x => x).Select(x => $"{x.Count()} {x.Key.RichColor("#FF0000")}").CollectionToString();
            MessageManger.Instance?.ShowMessage_LocalClient($"{spawnEnemyData.Viewer.GetDisplayNameWithReadableColor()} spawned {enemies} on {targetPlayer.playerUsername} {spawnEnemyData.SpawnReason}");
        }

        private static EnemyData GetRandomEnemyData(PlayerControllerB targetPlayer, SpawnEnemyData spawnEnemyData)
        {
            var enemies = Assets.EnemyDatabase.Enemies.Where(x => x.CanSpawnOnPlayer(targetPlayer, spawnEnemyData.SpawnSource)).ToArray();
            // Uniform pick among the allowed enemies; Random.Range with ints excludes its upper
            // bound, so the index stays in range.
            return enemies.Length == 0 ? null : enemies[UnityEngine.Random.Range(0, enemies.Length)];
        }

        private static void SpawnEnemy(EnemyData enemyData, PlayerControllerB targetPlayer, SpawnEnemyData spawnEnemyData)
        {
            // The enemy is spawned on demand, so a type that needs a nest spawns without one.
            if (enemyData.EnemyType.requireNestObjectsToSpawn)
            {
                EnemyAI_Patches.SkipNextEnemyNestCheck();
            }

            // With no target position, the enemy appears at the player's current position.
            var position = spawnEnemyData.TargetPosition ?? targetPlayer.transform.position;
            var enemyReference = RoundManager.Instance.SpawnEnemyGameObject(position, 0f, -1, enemyData.EnemyType);

            if (enemyReference.TryGet(out NetworkObject networkObject) && networkObject.GetComponent<EnemyAI>() is EnemyAI enemyAI)
            {
                // Tagged only when a nametag manager exists and the spawned object has an EnemyAI;
                // the new tag replaces any earlier tag on that enemy.
                EnemyNametagManager.Instance?.SpawnNametag_LocalClient(enemyAI, spawnEnemyData.Viewer);
            }
        }
    }
}

/*
 * Spawns a butler's bees through the round manager and, when that butler carries a viewer's
 * nametag, gives the bees a nametag for the same viewer.
 */
using HarmonyLib;
using Unity.Netcode;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    internal static class ButlerHelper
    {
        /// <summary>
        /// Spawns the bees as the game would; the bees of a butler with a viewer's nametag carry
        /// the same viewer's nametag.
        /// </summary>
        public static NetworkObjectReference SpawnButlerBees(RoundManager roundManager, Vector3 spawnPosition, float yRot, int enemyNumber, EnemyType enemyType, object stateMachine)
        {
            var beesReference = roundManager.SpawnEnemyGameObject(spawnPosition, yRot, enemyNumber, enemyType);

            // The butler is read from the "<>4__this" field of the passed stateMachine object; if
            // none is found, it has no nametag, or no nametag manager exists, the bees come back
            // untagged.
            var butlerEnemyAI = Traverse.Create(stateMachine).Field("<>4__this").GetValue<ButlerEnemyAI>();

            if (EnemyNametagManager.Instance == null || butlerEnemyAI == null || !EnemyNametagManager.Instance.TryGetNametag(butlerEnemyAI, out var nametag))
            {
                return beesReference;
            }

            // The nametag is added only when the reference resolves to a spawned object that
            // carries an EnemyAI.
            if (beesReference.TryGet(out NetworkObject networkObject) && networkObject.GetComponent<EnemyAI>() is EnemyAI beesEnemyAI)
            {
                EnemyNametagManager.Instance.SpawnNametag_LocalClient(beesEnemyAI, nametag.Viewer);
            }

            return beesReference;
        }
    }
}

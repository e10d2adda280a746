/*
 * After the game's StartOfRound wakes, rebuilds the enemy database from every loaded enemy type
 * and, on the server only, creates the plugin's network handler and spawns it on the network.
 */
using HarmonyLib;
using Unity.Netcode;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.Objects.Enemies;

namespace com.github.valrovia.MonsterHotkeys.Patches
{
    [HarmonyPatch(typeof(StartOfRound))]
    internal static class StartOfRound_Patches
    {
        [HarmonyPatch(nameof(StartOfRound.Awake))]
        [HarmonyPostfix]
        private static void Awake_Patch()
        {
            // Rebuilt on every StartOfRound wake, replacing the previous database.
            Assets.EnemyDatabase = new EnemyDatabase(Resources.FindObjectsOfTypeAll<EnemyType>());

            SpawnNetworkHandler();
        }

        private static void SpawnNetworkHandler()
        {
            // Only the server spawns network objects; clients receive them.
            if (!NetworkManager.Singleton.IsServer)
            {
                return;
            }

            var networkHandler = Object.Instantiate(Assets.PluginNetworkHandlerPrefab);
            networkHandler.GetComponent<NetworkObject>().Spawn();
        }
    }
}

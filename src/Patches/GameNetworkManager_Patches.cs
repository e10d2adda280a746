/*
 * Registers the plugin's network handler prefab through NetworkUtils.AddNetworkPrefab each time
 * GameNetworkManager.Start finishes.
 */
using HarmonyLib;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.Helpers;

namespace com.github.valrovia.MonsterHotkeys.Patches
{
    [HarmonyPatch(typeof(GameNetworkManager))]
    internal static class GameNetworkManager_Patches
    {
        [HarmonyPatch(nameof(GameNetworkManager.Start))]
        [HarmonyPostfix]
        private static void Start_Patch()
        {
            AddNetworkPrefabs();
        }

        private static void AddNetworkPrefabs()
        {
            NetworkUtils.AddNetworkPrefab(Assets.PluginNetworkHandlerPrefab);
        }
    }
}

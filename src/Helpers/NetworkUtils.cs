/*
 * Registers a prefab with the Netcode network manager so it can be spawned over the network, and
 * logs the outcome.
 */
using Unity.Netcode;
using UnityEngine;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    internal static class NetworkUtils
    {
        public static void AddNetworkPrefab(GameObject prefab)
        {
            // A null prefab is reported as an error, and nothing is registered.
            if (prefab == null)
            {
                Logger.LogError("Failed to register network prefab. GameObject is null.");
                return;
            }

            NetworkManager.Singleton.AddNetworkPrefab(prefab);
            // This line is written only when extended logging is on.
            Logger.LogInfo($"Registered \"{prefab.name}\" network prefab.", true);
        }
    }
}

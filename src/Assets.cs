using Unity.Netcode;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours;
using com.github.valrovia.MonsterHotkeys.Objects.Enemies;

namespace com.github.valrovia.MonsterHotkeys
{
    internal static class Assets
    {
        public static EnemyDatabase EnemyDatabase { get; set; }
        public static GameObject PluginNetworkHandlerPrefab { get; private set; }

        /// <summary>
        /// There is no asset bundle, so the network handler prefab is made in code.
        /// </summary>
        public static void Load()
        {
            PluginNetworkHandlerPrefab = new GameObject("PluginNetworkHandler");
            PluginNetworkHandlerPrefab.AddComponent<NetworkObject>();
            PluginNetworkHandlerPrefab.AddComponent<SpawnEventHandler>();
        }
    }
}

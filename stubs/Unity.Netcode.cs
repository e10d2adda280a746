// Stand-in for Unity Netcode for GameObjects: one process is the host, so an RPC runs as a plain
// call and spawning a network object only tells its behaviours that they are spawned.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Netcode
{
    public class NetworkManager
    {
        public static NetworkManager Singleton { get; set; }

        public bool IsServer { get; set; }
        public List<GameObject> NetworkPrefabs { get; } = [];

        public void AddNetworkPrefab(GameObject prefab)
        {
            NetworkPrefabs.Add(prefab);
        }
    }

    public class NetworkObject : MonoBehaviour
    {
        public void Spawn()
        {
            foreach (var behaviour in gameObject.Components.ToArray())
            {
                (behaviour as NetworkBehaviour)?.OnNetworkSpawn();
            }
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public virtual void OnNetworkSpawn()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServerRpcAttribute : Attribute
    {
        public bool RequireOwnership { get; set; } = true;
    }

    public struct NetworkObjectReference
    {
        private readonly NetworkObject _networkObject;

        public NetworkObjectReference(NetworkObject networkObject)
        {
            _networkObject = networkObject;
        }

        public bool TryGet(out NetworkObject networkObject)
        {
            networkObject = _networkObject;
            return networkObject != null;
        }
    }
}

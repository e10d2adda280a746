/*
 * Holds this client's enemy nametags in a dictionary keyed by enemy, so other code can find which
 * viewer an enemy belongs to; Awake publishes the latest instance as Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.Objects.Network;

namespace com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI
{
    /// <summary>
    /// Keeps one nametag per enemy: an object named with the viewer's coloured display name, and
    /// that viewer.
    /// </summary>
    public class EnemyNametagManager : MonoBehaviour
    {
        public static EnemyNametagManager Instance { get; private set; }

        /// <summary>
        /// Each tag object is created at the origin with no parent; nothing here moves it or ties
        /// it to its enemy.
        /// </summary>
        private readonly Dictionary<EnemyAI, (GameObject Nametag, ViewerData Viewer)> _nametags = [];

        private void Awake()
        {
            Instance = this;
        }

        public void SpawnNametag_LocalClient(EnemyAI enemyAI, ViewerData viewer)
        {
            // Tagging an enemy that already has a tag destroys the old tag first, so one enemy
            // never holds two.
            DespawnNametag_LocalClient(enemyAI);
            _nametags[enemyAI] = (new GameObject(viewer.GetDisplayNameWithReadableColor()), viewer);
        }

        public bool TryGetNametag(EnemyAI enemyAI, out (GameObject Nametag, ViewerData Viewer) nametag)
        {
            return _nametags.TryGetValue(enemyAI, out nametag);
        }

        public void DisableNametag_LocalClient(EnemyAI enemyAI)
        {
            // Hiding keeps the entry, so TryGetNametag still reports the viewer afterwards.
            if (_nametags.TryGetValue(enemyAI, out var nametag))
            {
                nametag.Nametag.SetActive(false);
            }
        }

        public void DespawnNametag_LocalClient(EnemyAI enemyAI)
        {
            // Removal and destruction happen together; an enemy without a tag is ignored.
            if (_nametags.Remove(enemyAI, out var nametag))
            {
                Destroy(nametag.Nametag);
            }
        }
    }
}

// Stand-in for the game's own assembly: the types the plugin patches and reads, with just the
// behaviour that the patches rewrite. Fields keep the game's names, and are public, as in the
// publicized assembly the plugin is written against.
using System.Collections;
using System.Collections.Generic;
using GameNetcodeStuff;
using Unity.Netcode;
using UnityEngine;

/// <summary>
/// Imitates the game's enemy, round, HUD and player types with simplified bodies.
/// </summary>
public class EnemyType : ScriptableObject
{
    public string enemyName;
    public GameObject enemyPrefab;
    public bool canBeStunned = true;
    public bool canDie = true;
    public bool requireNestObjectsToSpawn;
    public bool isOutsideEnemy;
}

public class EnemyAI : NetworkBehaviour
{
    public EnemyType enemyType;
    public float stunNormalizedTimer;
    public PlayerControllerB stunnedByPlayer;
    public bool isEnemyDead;

    /// <summary>
    /// No nest object is ever free here, so an enemy whose type needs one removes itself.
    /// </summary>
    public virtual void Start()
    {
        if (enemyType.requireNestObjectsToSpawn)
        {
            Destroy(gameObject);
        }
    }

    public virtual void KillEnemy(bool destroy = false)
    {
        isEnemyDead = true;
        if (destroy)
        {
            Destroy(gameObject);
        }
    }

    public virtual void OnDestroy()
    {
    }
}

public class ButlerEnemyAI : EnemyAI
{
    public EnemyType butlerBeesEnemyType;

    public override void KillEnemy(bool destroy = false)
    {
        base.KillEnemy(destroy);
        StartCoroutine(ButlerBlowUpAndPop());
    }

    public IEnumerator ButlerBlowUpAndPop()
    {
        yield return null;
        RoundManager.Instance.SpawnEnemyGameObject(transform.position, 0f, -1, butlerBeesEnemyType);
    }
}

public class RoundManager : NetworkBehaviour
{
    public static RoundManager Instance { get; set; }

    public List<EnemyAI> SpawnedEnemies = [];

    /// <summary>
    /// Here yRot and enemyNumber are ignored; the game turns the new enemy by yRot.
    /// </summary>
    public NetworkObjectReference SpawnEnemyGameObject(Vector3 spawnPosition, float yRot, int enemyNumber, EnemyType enemyType)
    {
        var enemy = Instantiate(enemyType.enemyPrefab);
        enemy.transform.position = spawnPosition;
        var enemyAI = enemy.GetComponent<EnemyAI>();
        enemyAI.enemyType = enemyType;
        var networkObject = enemy.GetComponent<NetworkObject>();
        networkObject.Spawn();
        enemyAI.Start();
        SpawnedEnemies.Add(enemyAI);
        return new NetworkObjectReference(networkObject);
    }
}

public class Landmine : NetworkBehaviour
{
    public static void SpawnExplosion(Vector3 explosionPosition, float killRange, float damageRange, int nonLethalDamage)
    {
        foreach (var player in StartOfRound.Instance.allPlayerScripts)
        {
            float distance = Vector3.Distance(player.transform.position, explosionPosition);
            if (distance < killRange)
            {
                player.KillPlayer(Vector3.zero);
            }
            else if (distance < damageRange)
            {
                player.DamagePlayer(nonLethalDamage);
            }
        }
    }
}

public class HUDManager : NetworkBehaviour
{
    public static HUDManager Instance { get; set; }

    public void Start()
    {
        Instance = this;
    }
}

public class GameNetworkManager : MonoBehaviour
{
    public static GameNetworkManager Instance { get; set; }

    public void Start()
    {
        Instance = this;
    }
}

public class StartOfRound : NetworkBehaviour
{
    public static StartOfRound Instance { get; set; }

    public PlayerControllerB[] allPlayerScripts = [];
    public PlayerControllerB localPlayerController;
    public bool shipHasLanded;

    public void Awake()
    {
        Instance = this;
    }
}

namespace GameNetcodeStuff
{
    public class PlayerControllerB : NetworkBehaviour
    {
        public string playerUsername;
        public ulong actualClientId;
        public bool isPlayerControlled;
        public bool isPlayerDead;
        public bool isInsideFactory;
        public int health = 100;

        /// <summary>
        /// Damage, and likewise KillPlayer, applies to any player here; the game's methods return
        /// early unless the caller owns a living player.
        /// </summary>
        public void DamagePlayer(int damageNumber)
        {
            health -= damageNumber;
            if (health <= 0)
            {
                KillPlayer(Vector3.zero);
            }
        }

        public void KillPlayer(Vector3 bodyVelocity)
        {
            health = 0;
            isPlayerDead = true;
        }
    }
}

// Stand-in for the game starting with BepInEx: what the chainloader and the game's scenes do
// before a round, in the order they do it, so that the plugin loads and its patches run.
using System;
using System.IO;
using BepInEx;
using GameNetcodeStuff;
using Unity.Netcode;
using UnityEngine;

public static class GameHost
{
    public static void Start(Type pluginType, string gameDirectory)
    {
        Paths.PluginPath = Path.Combine(gameDirectory, "BepInEx", "plugins");
        Paths.ConfigPath = Path.Combine(gameDirectory, "BepInEx", "config");
        NetworkManager.Singleton = new NetworkManager { IsServer = true };

        new GameObject("BepInEx_Manager").AddComponent(pluginType);
        // Unity would call Start by itself before the next frame, but this stub never does, so
        // Start is sent here by hand after Awake has already run inside AddComponent.
        new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>().gameObject.SendMessage("Start");

        RoundManager.Instance = new GameObject("RoundManager").AddComponent<RoundManager>();
        var bees = MakeEnemyType<EnemyAI>("Butler Bees");
        MakeEnemyType<ButlerEnemyAI>("Butler").enemyPrefab.GetComponent<ButlerEnemyAI>().butlerBeesEnemyType = bees;
        var oldBird = MakeEnemyType<EnemyAI>("Old Bird");
        oldBird.requireNestObjectsToSpawn = true;
        oldBird.isOutsideEnemy = true;
        MakeEnemyType<EnemyAI>("Hoarding bug");

        var startOfRound = new GameObject("StartOfRound").AddComponent<StartOfRound>();
        startOfRound.allPlayerScripts = [MakePlayer("Host", 0), MakePlayer("Guest", 1)];
        startOfRound.localPlayerController = startOfRound.allPlayerScripts[0];
        startOfRound.shipHasLanded = true;

        new GameObject("HUDManager").AddComponent<HUDManager>().gameObject.SendMessage("Start");
    }

    private static EnemyType MakeEnemyType<T>(string enemyName) where T : EnemyAI
    {
        var prefab = new GameObject(enemyName);
        prefab.AddComponent<NetworkObject>();
        prefab.AddComponent<T>();
        return new EnemyType { name = enemyName, enemyName = enemyName, enemyPrefab = prefab };
    }

    private static PlayerControllerB MakePlayer(string username, ulong clientId)
    {
        var player = new GameObject(username).AddComponent<PlayerControllerB>();
        player.playerUsername = username;
        player.actualClientId = clientId;
        player.isPlayerControlled = true;
        return player;
    }
}

using System;
using System.IO;
using System.Linq;
using GameNetcodeStuff;
using TwitchChatAPI;
using UnityEngine;
using Xunit;
using com.github.valrovia.MonsterHotkeys;
using com.github.valrovia.MonsterHotkeys.Helpers;

// The plugin's Harmony patches and the game's singletons are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MonsterHotkeys.Tests
{
    /// <summary>
    /// Starts the stand-in game with the plugin once, with a fresh config folder, and sets the
    /// round back before each test: ship landed, both players alive and outside, no enemies.
    /// </summary>
    public abstract class GameTest
    {
        protected static readonly string GameDirectory = Directory.CreateTempSubdirectory("MonsterHotkeys").FullName;

        static GameTest()
        {
            GameHost.Start(typeof(Plugin), GameDirectory);
        }

        protected GameTest()
        {
            StartOfRound.Instance.shipHasLanded = true;
            foreach (var player in StartOfRound.Instance.allPlayerScripts)
            {
                player.isPlayerDead = false;
                player.isInsideFactory = false;
                player.health = 100;
                player.transform.position = Vector3.zero;
            }

            RoundManager.Instance.SpawnedEnemies.Clear();
            LandmineHelper.SpawnExplosionCaller = null;
        }

        protected static PlayerControllerB HostPlayer => StartOfRound.Instance.allPlayerScripts[0];
        protected static PlayerControllerB GuestPlayer => StartOfRound.Instance.allPlayerScripts[1];

        /// <summary>
        /// The enemies spawned in this test that still exist.
        /// </summary>
        protected static EnemyAI[] LiveEnemies => RoundManager.Instance.SpawnedEnemies.Intersect(Resources.FindObjectsOfTypeAll<EnemyAI>()).ToArray();

        /// <summary>
        /// Runs the action and returns what it wrote to the log, where the HUD's lines go.
        /// </summary>
        protected static string Capture(Action action)
        {
            var previous = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }

            return output.ToString();
        }

        protected static string Chat(string username, string message)
        {
            return Capture(() => API.Receive(username, message));
        }
    }
}

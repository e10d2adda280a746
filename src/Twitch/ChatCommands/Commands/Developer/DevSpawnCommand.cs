/*
 * Developer-only chat command that turns a Twitch message into an enemy spawn request. Execute
 * reads the enemy name, count and target player from positional or named arguments, picks who the
 * spawn is credited to, and hands everything to SpawnEnemy. SpawnEnemy is public, static and takes
 * its own cap. It checks the target player and enemy on this client, showing a local message on
 * most failures, then sends one SpawnEnemyData to the server through SpawnEventHandler.
 */
using System.Linq;
using GameNetcodeStuff;
using HarmonyLib;
using TwitchChatAPI;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;
using com.github.valrovia.MonsterHotkeys.Objects.Network;
using com.github.valrovia.MonsterHotkeys.Helpers;
using com.github.valrovia.MonsterHotkeys.Extensions;
using com.github.valrovia.MonsterHotkeys.Objects.Enemies;
using com.github.valrovia.MonsterHotkeys.Enums;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands.Commands.Developer
{
    internal class DevSpawnCommand : TwitchCommand
    {
        public override string Name => "devspawn";
        public override bool EnabledByDefault => true;
        public override bool EnableConfigs => false;

        public override void Execute(TwitchChatAPI.Objects.TwitchMessage twitchMessage, string[] args)
        {
            if (!twitchMessage.User.IsDeveloper())
            {
                return;
            }

            // Positions are enemy, count, target, and named values overwrite them. Because
            // "amount" is read after "count", "count=3 amount=5" asks for 5.
            var parsedArgs = ParsedArgs.Parse(args);

            var enemyName = parsedArgs.GetPositional(0, "");
            var spawnCount = parsedArgs.GetPositionalInt(1, 1);
            var targetPlayerUsername = parsedArgs.GetPositional(2, "");
            var spawnReason = "by being the mod developer";

            if (parsedArgs.TryGet("enemy", out var enemyNameOverride))  enemyName = enemyNameOverride;
            if (parsedArgs.TryGetInt("count", out var spawnCountOverride)) spawnCount = spawnCountOverride;
            if (parsedArgs.TryGetInt("amount", out var spawnCountOverride2)) spawnCount = spawnCountOverride2;
            if (parsedArgs.TryGet("target", out var targetPlayerUsernameOverride)) targetPlayerUsername = targetPlayerUsernameOverride;
            if (parsedArgs.TryGet("reason", out var spawnReasonOverride)) spawnReason = spawnReasonOverride;

            ViewerData viewer;
            // A named viewer is looked up on Twitch. If the lookup fails, a ViewerData is built
            // from the given name alone, used for all three name fields, with white as its color,
            // so the spawn is still credited to that name.
            if (parsedArgs.TryGet("viewer", out var viewerUsernameOverride))
            {
                viewerUsernameOverride = ParseUsername(viewerUsernameOverride);

                if (API.TryGetUserByUsername(viewerUsernameOverride, out var twitchUserOverride))
                {
                    viewer = new ViewerData(twitchUserOverride);
                }
                else
                {
                    viewer = new ViewerData(viewerUsernameOverride, viewerUsernameOverride, viewerUsernameOverride, "#FFFFFF");
                }
            }
            else
            {
                viewer = new ViewerData(twitchMessage.User);
            }

            SpawnEnemy(viewer, spawnCount, spawnReason, enemyName, targetPlayerUsername);
        }

        public static void SpawnEnemy(ViewerData viewer, int spawnCount, string spawnReason, string targetEnemyName = "", string targetPlayerUsername = "", ulong? spawnedFromClientId = null, int maxSpawnCount = 25)
        {
            // Zero or negative counts do nothing and show no message.
            if (spawnCount <= 0)
            {
                return;
            }

            var viewerDisplayName = viewer.GetDisplayNameWithReadableColor();

            PlayerControllerB targetPlayer;

            if (!string.IsNullOrWhiteSpace(targetPlayerUsername)) // Target a specific player
            {
                if (!PlayerUtils.TryGetPlayerScriptByUsername(targetPlayerUsername, out targetPlayer))
                {
                    MessageManger.Instance?.ShowMessage_LocalClient($"{viewerDisplayName} no player was found with the name \"{targetPlayerUsername}\"");
                    return;
                }
            }
            else
            {
                targetPlayer = PlayerUtils.LocalPlayerScript;
            }

            // A null target, such as a missing local player when no name was given, stops here
            // without a message.
            if (targetPlayer == null)
            {
                return;
            }

            if (!EnemyHelper.CanSpawnEnemiesOnPlayer(targetPlayer))
            {
                MessageManger.Instance?.ShowMessage_LocalClient($"{viewerDisplayName} enemies can not be spawned on {targetPlayer.playerUsername} right now");
                return;
            }

            // An empty or blank enemy name skips both enemy checks and is passed on unchanged in
            // SpawnEnemyData.
            if (!string.IsNullOrWhiteSpace(targetEnemyName)) // Target a specific enemy
            {
                if (!Assets.EnemyDatabase.TryGetDataByName(targetEnemyName, out var targetEnemyData))
                {
                    MessageManger.Instance?.ShowMessage_LocalClient($"{viewerDisplayName} no enemy was found with the name \"{targetEnemyName}\"");
                    return;
                }

                if (!targetEnemyData.CanSpawnOnPlayer(targetPlayer, SpawnSource.Twitch))
                {
                    MessageManger.Instance?.ShowMessage_LocalClient($"{viewerDisplayName} cannot spawn {targetEnemyData.DisplayName.RichColor("#FF0000")} on {targetPlayer.playerUsername} right now");
                    return;
                }
            }

            // The cap is applied only after every check passes: a request for 40 with the default
            // maxSpawnCount of 25 sends 25.
            spawnCount = Mathf.Min(spawnCount, maxSpawnCount);

            // No target position is given; the target is identified by the player's
            // actualClientId. spawnedFromClientId is passed through unchanged, and is null when
            // called from Execute.
            var spawnEnemyData = new SpawnEnemyData(viewer, SpawnSource.Twitch, spawnCount, spawnReason, targetEnemyName, targetPosition: null, spawnedFromClientId, targetPlayer.actualClientId);
            SpawnEventHandler.Instance?.ExecuteSpawnEnemyData_ServerRpc(spawnEnemyData);
        }
    }
}

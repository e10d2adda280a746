/*
 * Runs the game's damage or kill call first, then checks the player's dead flag, so a message
 * crediting the viewer appears only after a call that actually killed.
 */
using GameNetcodeStuff;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;
using com.github.valrovia.MonsterHotkeys.Objects.Network;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    /// <summary>
    /// The player's own damage and kill methods, naming the caller when the player dies of them.
    /// </summary>
    internal static class PlayerHelper
    {
        public static void DamagePlayerWithCaller(PlayerControllerB playerScript, int damageNumber, ViewerData caller)
        {
            playerScript.DamagePlayer(damageNumber);
            ShowKilledMessage(playerScript, caller);
        }

        public static void KillPlayerWithCaller(PlayerControllerB playerScript, Vector3 bodyVelocity, ViewerData caller)
        {
            playerScript.KillPlayer(bodyVelocity);
            ShowKilledMessage(playerScript, caller);
        }

        private static void ShowKilledMessage(PlayerControllerB playerScript, ViewerData caller)
        {
            // Shows nothing without a caller, or when the player survived, e.g. 30 damage to a
            // player at 100 health.
            if (caller == null || !playerScript.isPlayerDead)
            {
                return;
            }

            // Skipped when no message manager exists; the viewer's name is shown in a colour that
            // stays readable on the HUD.
            MessageManger.Instance?.ShowMessage_LocalClient($"{caller.GetDisplayNameWithReadableColor()} killed {playerScript.playerUsername}");
        }
    }
}

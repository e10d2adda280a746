/*
 * Harmony hooks on EnemyAI that let one upcoming spawn ignore its type's nest requirement and keep
 * enemy nametags in step with deaths and destruction. SkipNextEnemyNestCheck arms a one-shot flag.
 * The next EnemyAI.Start to run consumes it, with the prefix lifting requireNestObjectsToSpawn and
 * the postfix putting it back.
 */
using System.Reflection.Emit;
using HarmonyLib;
using com.github.valrovia.MonsterHotkeys.Helpers;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;
using com.github.valrovia.MonsterHotkeys.Objects.Enemies;
using UnityEngine;

namespace com.github.valrovia.MonsterHotkeys.Patches
{
    [HarmonyPatch(typeof(EnemyAI))]
    internal static class EnemyAI_Patches
    {
        /// <summary>
        /// Set only by SkipNextEnemyNestCheck and cleared by whichever Start hook finishes with it,
        /// so it applies to a single Start call.
        /// </summary>
        private static bool _skipNextEnemyNestCheck;

        [HarmonyPatch(nameof(EnemyAI.Start))]
        [HarmonyPrefix]
        private static void Start_Prefix_Patch(EnemyAI __instance)
        {
            if (!_skipNextEnemyNestCheck)
            {
                return;
            }

            // Types that never needed a nest are left alone and the flag is cleared here. This
            // makes the postfix return early instead of setting the requirement to true on them.
            if (!__instance.enemyType.requireNestObjectsToSpawn)
            {
                _skipNextEnemyNestCheck = false;
                return;
            }

            __instance.enemyType.requireNestObjectsToSpawn = false;
        }

        [HarmonyPatch(nameof(EnemyAI.Start))]
        [HarmonyPostfix]
        private static void Start_Postfix_Patch(EnemyAI __instance)
        {
            if (!_skipNextEnemyNestCheck)
            {
                return;
            }

            _skipNextEnemyNestCheck = false;
            __instance.enemyType.requireNestObjectsToSpawn = true;
        }

        public static void SkipNextEnemyNestCheck()
        {
            _skipNextEnemyNestCheck = true;
        }

        [HarmonyPatch(nameof(EnemyAI.KillEnemy))]
        [HarmonyPrefix]
        private static void KillEnemy_Prefix_Patch(EnemyAI __instance)
        {
            // Enemies whose type can't die keep their nametag when KillEnemy is called on them.
            if (!__instance.enemyType.canDie)
            {
                return;
            }

            EnemyNametagManager.Instance?.DisableNametag_LocalClient(__instance);
        }

        [HarmonyPatch(nameof(EnemyAI.OnDestroy))]
        [HarmonyPostfix]
        private static void OnDestroy_Patch(EnemyAI __instance)
        {
            EnemyNametagManager.Instance?.DespawnNametag_LocalClient(__instance);
        }
    }
}

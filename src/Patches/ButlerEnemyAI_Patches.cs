/*
 * Rewrites the butler's pop coroutine so that its enemy spawn goes through
 * ButlerHelper.SpawnButlerBees instead of RoundManager.SpawnEnemyGameObject. The transpiler walks
 * the enumerator's instructions once, copying each one and swapping every matching call, so the
 * rest of the coroutine runs unchanged.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using UnityEngine;
using com.github.valrovia.MonsterHotkeys.Helpers;
using System.Runtime.CompilerServices;

namespace com.github.valrovia.MonsterHotkeys.Patches
{
    [HarmonyPatch(typeof(ButlerEnemyAI))]
    internal static class ButlerEnemyAI_Patches
    {
        // Replace the Spawn Bees part of the ButlerBlowUpAndPop coroutine method
        [HarmonyPatch(nameof(ButlerEnemyAI.ButlerBlowUpAndPop), MethodType.Enumerator)]
        [HarmonyTranspiler]
        private static IEnumerable<CodeInstruction> ButlerBlowUpAndPop_Transpiler(IEnumerable<CodeInstruction> instructions)
        {
            MethodInfo methodToSearch = typeof(RoundManager).GetMethod(nameof(RoundManager.SpawnEnemyGameObject));
            MethodInfo methodToReplaceWith = typeof(ButlerHelper).GetMethod(nameof(ButlerHelper.SpawnButlerBees));

            // If either method can't be resolved, the original instructions are returned
            // untouched, so the coroutine keeps its normal spawn rather than being half-patched.
            if (methodToSearch == null || methodToReplaceWith == null)
            {
                Logger.LogError("[ButlerEnemyAIPatch] Failed to find required methods for transpiler.");
                return instructions;
            }

            List<CodeInstruction> codes = [];
            foreach (CodeInstruction code in instructions)
            {
                bool isCall = code.opcode == OpCodes.Call || code.opcode == OpCodes.Callvirt;

                if (isCall && code.operand is MethodInfo calledMethod && calledMethod == methodToSearch)
                {
                    // The RoundManager receiver and the original arguments stay on the stack, and
                    // pushing argument 0 (the enumerator object of the patched MoveNext) appends
                    // it. SpawnButlerBees must therefore take those values plus the enumerator,
                    // and leave the result the following instructions expect.
                    codes.Add(new CodeInstruction(OpCodes.Ldarg_0));
                    codes.Add(new CodeInstruction(OpCodes.Call, methodToReplaceWith));
                    Logger.LogInfo($"[ButlerEnemyAIPatch] Replaced {methodToSearch.Name} call with {methodToReplaceWith.Name}.", true);

                    continue;
                }

                codes.Add(code);
            }

            return codes;
        }
    }
}

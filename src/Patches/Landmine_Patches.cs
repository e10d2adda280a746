/*
 * Reroutes the player damage and kill calls inside Landmine.SpawnExplosion through PlayerHelper,
 * so each one carries a caller value read from LandmineHelper.SpawnExplosionCaller. The transpiler
 * copies the method's instructions one by one. At every call to PlayerControllerB.DamagePlayer or
 * KillPlayer, it emits a getter call followed by the matching helper call instead. Every other
 * instruction, including calls to other methods, passes through unchanged.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using GameNetcodeStuff;
using com.github.valrovia.MonsterHotkeys.Helpers;

namespace com.github.valrovia.MonsterHotkeys.Patches
{
    [HarmonyPatch(typeof(Landmine))]
    internal static class Landmine_Patches
    {
        [HarmonyPatch("SpawnExplosion")]
        [HarmonyTranspiler]
        private static IEnumerable<CodeInstruction> SpawnExplosion_Transpiler(IEnumerable<CodeInstruction> instructions)
        {
            var damagePlayerMethod = AccessTools.Method(typeof(PlayerControllerB), "DamagePlayer");
            var killPlayerMethod = AccessTools.Method(typeof(PlayerControllerB), "KillPlayer");
            var damagePlayerWithCallerMethod = AccessTools.Method(typeof(PlayerHelper), nameof(PlayerHelper.DamagePlayerWithCaller));
            var killPlayerWithCallerMethod = AccessTools.Method(typeof(PlayerHelper), nameof(PlayerHelper.KillPlayerWithCaller));
            var spawnExplosionCallerMethod = AccessTools.PropertyGetter(typeof(LandmineHelper), nameof(LandmineHelper.SpawnExplosionCaller));

            // All five lookups must succeed. If any fails, the explosion code is returned as is,
            // so damage is never rerouted for one call type but not the other.
            if (damagePlayerMethod == null || killPlayerMethod == null || damagePlayerWithCallerMethod == null || killPlayerWithCallerMethod == null || spawnExplosionCallerMethod == null)
            {
                Logger.LogError("[Landmine_Patches] Failed to find required methods for transpiler.");
                return instructions;
            }

            List<CodeInstruction> codes = [];
            foreach (CodeInstruction code in instructions)
            {
                bool isCall = code.opcode == OpCodes.Call || code.opcode == OpCodes.Callvirt;

                if (isCall)
                {
                    if (code.operand is MethodInfo calledMethod)
                    {
                        // The player receiver and DamagePlayer's arguments are already on the
                        // stack, so the getter's value is appended as the last argument.
                        // DamagePlayerWithCaller must therefore be static and take the player
                        // first, then DamagePlayer's parameters, then the caller.
                        if (calledMethod == damagePlayerMethod)
                        {
                            // Load LandmineHelper.SpawnExplosionCaller
                            codes.Add(new CodeInstruction(OpCodes.Call, spawnExplosionCallerMethod));
                            // Call Helper
                            codes.Add(new CodeInstruction(OpCodes.Call, damagePlayerWithCallerMethod));
                            Logger.LogInfo($"[Landmine_Patches] Replaced DamagePlayer call with {damagePlayerWithCallerMethod.Name}.", true);

                            continue;
                        }

                        // Same rewrite for KillPlayer: the caller lands after KillPlayer's
                        // arguments, and KillPlayerWithCaller must accept the player, those
                        // arguments and the caller in that order.
                        if (calledMethod == killPlayerMethod)
                        {
                            // Load LandmineHelper.SpawnExplosionCaller
                            codes.Add(new CodeInstruction(OpCodes.Call, spawnExplosionCallerMethod));
                            // Call Helper
                            codes.Add(new CodeInstruction(OpCodes.Call, killPlayerWithCallerMethod));
                            Logger.LogInfo($"[Landmine_Patches] Replaced KillPlayer call with {killPlayerWithCallerMethod.Name}.", true);

                            continue;
                        }
                    }
                }

                codes.Add(code);
            }

            return codes;
        }
    }
}

/*
 * Spawns the plugin's HUD through PluginHUD.Spawn each time HUDManager.Start has finished.
 */
using HarmonyLib;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;

namespace com.github.valrovia.MonsterHotkeys.Patches
{
    [HarmonyPatch(typeof(HUDManager))]
    internal static class HUDManager_Patches
    {
        [HarmonyPatch(nameof(HUDManager.Start))]
        [HarmonyPostfix]
        private static void Start_Patch()
        {
            PluginHUD.Spawn();
        }
    }
}

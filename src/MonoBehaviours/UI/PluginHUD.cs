using UnityEngine;

namespace com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI
{
    /// <summary>
    /// The plugin's HUD object, made once per game HUD, holding the message and nametag managers.
    /// </summary>
    public class PluginHUD : MonoBehaviour
    {
        public static PluginHUD Instance { get; private set; }

        public static void Spawn()
        {
            if (Instance != null)
            {
                return;
            }

            var hud = new GameObject("MonsterHotkeys HUD");
            Instance = hud.AddComponent<PluginHUD>();
            hud.AddComponent<MessageManger>();
            hud.AddComponent<EnemyNametagManager>();
        }
    }
}

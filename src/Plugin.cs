/*
 * BepInEx entry point. On Awake it sets up the logger, config, assets, Harmony patches, chat
 * commands and the sub handler, in that order.
 */
using BepInEx;
using HarmonyLib;
using TwitchChatAPI;
using com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands;
using com.github.valrovia.MonsterHotkeys.Twitch.Managers;

namespace com.github.valrovia.MonsterHotkeys
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "com.github.valrovia.MonsterHotkeys";
        public const string PluginName = "MonsterHotkeys";
        public const string PluginVersion = "1.0.0";

        public static Plugin Instance { get; private set; }
        internal static ConfigManager ConfigManager { get; private set; }

        private readonly Harmony _harmony = new(PluginGuid);

        private void Awake()
        {
            // Set first, because command setup and config lookups reach the config through
            // Instance.
            Instance = this;
            // Qualified because, inside this class, Logger means the inherited BepInEx log source.
            MonsterHotkeys.Logger.Initialize(Logger);

            ConfigManager = new ConfigManager(Config);
            Assets.Load();

            _harmony.PatchAll(typeof(Plugin).Assembly);

            // Commands bind their settings on Plugin.Instance.Config here, so this call must come
            // after Instance is set.
            TwitchCommandManager.Initialize();
            API.OnSub += TwitchEventHandler.HandleSub;

            MonsterHotkeys.Logger.LogInfo($"{PluginName} has awoken!");
        }
    }
}

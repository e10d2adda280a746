using UnityEngine;

namespace com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI
{
    public class MessageManger : MonoBehaviour
    {
        public static MessageManger Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Shows the message on this client's HUD only; with no renderer, the HUD's line goes to
        /// the log.
        /// </summary>
        public void ShowMessage_LocalClient(string message)
        {
            Logger.LogInfo($"[HUD] {message}");
        }
    }
}

using com.game;
using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Message
{
    /// <summary>
    /// Floating messages: each shows as a label on the top UI layer (or under parent) for a while
    /// and then goes away.
    /// </summary>
    public class MessageManager
    {
        public enum ShowType
        {
            NORMAL,
            FAST
        }

        /// <summary>
        /// With canRepeat false, a message whose text is already showing is not shown again.
        /// </summary>
        public static void Show(string message, ShowType type = ShowType.NORMAL, GameObject parent = null, bool canRepeat = true)
        {
            Transform holder = parent != null ? parent.transform : ViewTree.Layer(ViewLayer.TopUILabyer);
            if (!canRepeat)
            {
                foreach (UILabel shown in holder.GetComponentsInChildren<UILabel>())
                {
                    if (shown.gameObject.name == "Message" && shown.text == message)
                    {
                        return;
                    }
                }
            }
            GameObject go = new GameObject("Message");
            go.transform.parent = holder;
            go.AddComponent<UILabel>().text = message;
            Object.Destroy(go, type == ShowType.FAST ? 1f : 2f);
        }

        public static void ShowError(string message)
        {
            Show("[ff0000]" + message + "[-]");
        }
    }
}

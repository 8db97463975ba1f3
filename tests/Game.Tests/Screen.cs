using com.game;
using com.game.module.test;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Windows looked up by name under their layer without making placeholders of them.</summary>
    public static class Screen
    {
        /// <summary>The window named name under the layer once it has loaded (the frames run till then).</summary>
        public static Transform Opened(ViewLayer layer, string name)
        {
            Transform found = null;
            Client.Frames(() =>
            {
                foreach (Transform child in ViewTree.go.transform.Find(layer.ToString()))
                    if (child.name == name && child.gameObject.activeSelf) found = child;
                return found != null;
            });
            return found;
        }
    }
}

using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    public enum AtlasName
    {
        CommonIcon
    }

    /// <summary>
    /// The sprite atlases by name, each loaded once from UI/Atlas/NAME.assetbundle (at once, as callers use it
    /// straight away) and kept.
    /// </summary>
    public class AtlasManager : Singleton<AtlasManager>
    {
        private readonly Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

        public UIAtlas GetAtlas(AtlasName name)
        {
            return GetAtlas(name.ToString());
        }

        public UIAtlas GetAtlas(string name)
        {
            UIAtlas atlas;
            if (!atlases.TryGetValue(name, out atlas))
            {
                atlas = Resources.Load<UIAtlas>("UI/Atlas/" + name + ".assetbundle");
                atlases[name] = atlas;
            }
            return atlas;
        }
    }
}

 
/*
 * Effect settings for a goods display: color, position and effect id.
 */
using UnityEngine;

namespace Com.Game.Module.LuckDraw
{
    public struct GoodsEffectParam
    {
        public Color EffectColor;
        public Vector3 EffectPos;
        public string EffectId;
    }
}

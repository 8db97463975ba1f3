/*
 * Callback that receives the UIAtlas a load delivers.
 */
using UnityEngine;

namespace Com.Game.Module.Manager
{
    public delegate void LoadCallBack(UIAtlas atlas);
}

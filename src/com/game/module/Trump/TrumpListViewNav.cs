/*
 * List view tabs as bytes 0 to 2: pet, allpet, group.
 */
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 灵兽界面TAB切换
    /// </summary>
    public enum TrumpListViewNav:byte
    {
        pet=0,
        allpet=1,
        group=2
    }
}

/*
 * Display data for an NPC, holding an entry count and an entry limit that defaults to five.
 */
using com.u3d.bases.display.vo;

namespace com.game.vo
{
    /// <summary>
    /// 角色对象
    /// </summary>
    public class NpcVo : DisplayVo
    {
        public uint NpcId;

        public uint currEnterNum;

        public uint enterNumMax = 5; //传送门最多可进入次数
    }
}

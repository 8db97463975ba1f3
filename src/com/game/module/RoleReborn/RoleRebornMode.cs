/*
 * Holds the rebirth level arithmetic, where every 150 levels count as one rebirth. GetReborn and
 * GetLv split a total level into a rebirth count and a level within the cycle, and the
 * GetRebornAndLv overloads format those for display. RebornMax is taken from the rebirth table on
 * first use and then cached, and ShowTips raises the red dot when the player sits at the top of a
 * cycle.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using Proto;
using com.game.module.test;

namespace com.game.module.RoleReborn
{
    class RoleRebornMode : BaseMode<RoleRebornMode>
    {
        public const byte REBORN_LV = 150;
        public const byte UPDATE_REBORN = 1;
        /// <summary>
        /// Caches the maximum rebirth count, with -1 meaning not yet read.
        /// </summary>
        sbyte rebornMax = -1;
        /// <summary>
        /// 最大转生次数
        /// </summary>
        public byte RebornMax
        {
            get
            {
                if (rebornMax==-1)
                {
                    // The table row count minus one is the maximum, so a table with 4 rows gives
                    // 3.
                    rebornMax = (sbyte)(BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().Count-1);
                }
                return (byte)rebornMax;
            }
        }
        public byte GetReborn(int lv)
        {
            // Subtracting 1 keeps the top level of each cycle in that cycle: 150 gives 0, 151
            // gives 1, 300 gives 1 and 301 gives 2.
            return (byte)((lv-1) / REBORN_LV);
        }

        /// <summary>
        /// 前往游戏时用 (没转生的显示等级，转生的显示几转+等级)
        /// </summary>
        public string GetRebornAndLv(byte reborn, int lv)
        {
            // With rebirths, the output is the count, a localized word and the cycle level, so
            // level 160 becomes "1", the word and "10"; with no rebirths, it is just the level.
            return reborn > 0 ? reborn + LanguageManager.GetWord("RoleRebornMode_100") + lv : lv.ToString();
        }
        /// <summary>
        /// 玩家自己的等级
        /// </summary>
        public string GetRebornAndLv()
        {
            return GetRebornAndLv(MeVo.instance.Level);
        }
        /// <summary>
        /// 计算某个等级
        /// </summary>
        public string GetRebornAndLv(int lv)
        {
            byte reborn = GetReborn(lv);//几转
            return GetRebornAndLv(reborn, GetLv(lv));
        }
        public string GetRebornAndLv(uint lv)
        {
            return GetRebornAndLv((int)lv);
        }
        /// <summary>
        /// 计算y转后的等级
        /// </summary>
        public int GetLv(int lv)
        {
            byte reborn = GetReborn(lv);//几转
            // Level 151 gives 1 and level 300 gives 150, so the result always falls within 1 to
            // 150 for positive levels.
            return lv - REBORN_LV * reborn;
        }
        /// <summary>
        /// 是否转生板后
        /// </summary>
        public bool IsReborn(int lv)
        {
            // Strictly above 150, so level 150 still counts as not reborn.
            return lv > REBORN_LV;
        }
        /// <summary>
        /// 是否显示红点
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                // True at levels 150, 300, 450 and so on, the last level of each cycle.
                return GetLv(MeVo.instance.Level) == 150; 
            }
        }
    }
}

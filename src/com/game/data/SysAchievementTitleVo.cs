/*
 * Plain data row for one achievement title level, with public fields only and no logic; att is a
 * jagged array of attribute rows.
 */
using UnityEngine;

namespace com.game.data
{
    public class SysAchievementTitleVo
    {
        public uint unikey;
        /** 等级**/
        public uint lvl;
        /** 成就值**/
        public uint achievement;
        /** 名称**/
        public string title_name;
        /** 颜色**/
        public int color;
        /** 称号资源**/
        public uint res_id;
        /** 属性奖励（绿属性）**/
        public uint[][] att;
    }
}

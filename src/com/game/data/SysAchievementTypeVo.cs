/*
 * Data row for one achievement category: its type key, display name and icon number.
 */
using UnityEngine;

namespace com.game.data
{
    /**
     * 成就分类 表
     * */
    public class SysAchievementTypeVo
    {
        public uint unikey;
        /** 分类ID **/
        public int type;
        /** 分类名称（客户端吧） **/
        public string name;
        /** 图标（客户端吧） **/
        public uint icon;
    }
}

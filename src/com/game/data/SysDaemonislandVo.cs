/*
 * Serializable data row for one island level; parentId names the previous level's id, so rows can
 * be walked back level by level, while the dungeon list, icons and three awards stay raw strings.
 */
using UnityEngine;

namespace com.game.data
{
    [System.Serializable]
    public class SysDaemonislandVo  
    {
        public uint unikey;
        /** 编号**/
        public int id;
        /** 类型（1诡扰岛，2鬼画室）**/
        public int type;
        /** 上一层（上一层的编号）**/
        public int parentId;
        /** 副本（副本的编号 id）**/
        public string list;
        /** 名称**/
        public string name;
        /** 奖励图标**/
        public string icon;
        /** 怪物头像**/
        public string monster_icon;
        /** BOSS头像**/
        public string boss_icon;
        /** 奖励1**/
        public string award1;
        /** 奖励2**/
        public string award2;
        /** 奖励3**/
        public string award3;
        /** 备注**/
        public string remark;
       
    }
}

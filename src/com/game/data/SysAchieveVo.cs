/*
 * Serializable data row for one achievement, with its condition and reward kept as text.
 */
using UnityEngine;

namespace com.game.data
{
    [System.Serializable]
    public class SysAchieveVo
    {
        public uint unikey;
        //成就id
        public int id;
        public int type;
        //成就描述
        public string describe;

        public string condition;
        public string reward;
    }

}

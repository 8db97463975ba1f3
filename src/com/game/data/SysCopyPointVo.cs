/*
 * Serializable row keeping boss type and position lists as unparsed strings.
 */
using UnityEngine;

namespace com.game.data
{
    [System.Serializable]
    public class SysCopyPointVo  
    {
        public uint unikey;

        /** 副本团队战一场战斗里boss出现位置811,812,814**/
        public string typeList;
        public string posList;
 
       
    }
}

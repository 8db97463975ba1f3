/*
 * Serializable name/value config row; num starts at zero unless assigned.
 */
using UnityEngine;

namespace com.game.data
{
    [System.Serializable]
	public class SysConfigVo  
	{
        public uint unikey;

        public int num = 0;
		
		public string name;
		public string value;
    }
}

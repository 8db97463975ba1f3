using UnityEngine;

namespace com.game.data
{
    /// <summary>
    /// dailybuff表
    /// </summary>
    [System.Serializable]
    public class SysDailyBuffVo  
	{
        public uint unikey;
        /// <summary>
        /// 编号id/1
        /// </summary>
        public int id;
		
		/// <summary>
		/// 类型type
		/// </summary>
		public int type;
		
		/// <summary>
		/// Buff名字name
		/// </summary>
		public string name;
		
		/// <summary>
		/// Buff描述desc
		/// </summary>
		public string desc;
		

    }
}

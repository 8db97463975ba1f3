namespace com.game.data
{
   
    public class SysDailyActivityVo
    {
        /// <summary>
        /// Several fields apply only to certain activity types, as their comments say. The others
        /// keep their defaults.
        /// </summary>
        public uint unikey;
        /// <summary>
        /// 活动id
        /// </summary>
        public int id;
        /// <summary>
        /// 排序id
        /// </summary>
        public int order;

        /// <summary>
        /// 活动名字
        /// </summary>
        public string name;

        /// <summary>
        /// 活动类型
        /// </summary>
        public int type;

		/// <summary>
		/// 时间戳
		/// </summary>
		public string times;

  		/// <summary>
  		/// 类型为副本时有效
  		/// 时间1结束时刻戳集合
        ///  越界客户端判断
		/// </summary>
        public int limit;

        /// <summary>
        /// 类型为常态时有效
        /// 一次活动持续时间 时间秒
        /// </summary>
        public int each;

        /// <summary>
        /// 类型为常态时有效
        /// 每天能玩的最大次数
        /// </summary>
        public int max;

        /// <summary>
        /// 类型为常态时有效
        /// 可获得的道具{道具id,次数}
        /// </summary>
        public string rewards;
        /// <summary>
        /// 活动内容
        /// </summary>
        public string info;

        /// <summary>
        /// 模式
        /// </summary>
        public string mode;
        /// <summary>
        /// 活动描述
        /// </summary>
        public string des;
    }
}

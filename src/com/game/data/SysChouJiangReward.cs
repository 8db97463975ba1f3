namespace com.game.data
{
       /**
        * 类描述： 抽奖表
        */ 

    public class SysChouJiangReward
    {
        public uint unikey;

        /// <summary>
        /// type=1 普通 2=高级 type=3 限时
        /// </summary>
        public int type;

        public int lvl;

        public int item;
        /// <summary>
        /// 1_1,2_2,3_3
        /// </summary>
        public string special;
    }
}

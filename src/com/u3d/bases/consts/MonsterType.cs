namespace com.u3d.bases.consts
{
    /// <summary>
    /// Integer codes for simple-AI monster kinds. TRANSPARENT_MONSTER and TRANSPARENT_MONSTER_ATT
    /// share a note but are distinct values.
    /// </summary>
    public class MonsterType
    {
        public const int CHAT = 1;                  //a model shown in a view, no AI (RedTowerView)
        ///////////////////简单AI///////////////////////
        public const int NOAI_MONSTER = 2;           //不攻击怪物
        public const int TRANSPARENT_MONSTER = 3;    //不攻击带AI怪物
        public const int TRANSPARENT_MONSTER_ATT = 4;    //不攻击带AI怪物
        public const int RUN_MONSTER = 5;        //跑动怪物
        public const int RUN_TO_POINT_MONSTER = 6;     //往某个方向开始跑动返回固定点
        public const int RUN_SUPER_MONSTER = 7;     //水平追踪怪物
		public const int COLLECTION_MONSTER = 8;	//采集物
        public const int CIRCLE_SHOOTER = 9;
        public const int eMonsterExp = 10;          //经验怪, fades out when killed
        ////////////////////////////////////////////////
    }
}

namespace com.game.data
{
		/**
		 * 类描述 ：卡牌表_部分属性加成，颜色合成，星级，等级
		 */
	public class SysCardPartVo 
    {
	    	/// <summary>
	    	/// These fields keep a deeper indent than the rest of the files; the compiler ignores
	    	/// indentation.
	    	/// </summary>
	    	public uint unikey;
	    	/**编号*/
	    	public uint id;
	    	/** 卡牌名称**/
	    	public string name;
	    	/** 椭球属性[卡牌类型][0=生命值，1=攻击，2=防御]**/
	    	public uint[] part;
	    	/** 属性加成[卡牌ID][星级][0=阵亡回蓝值，1=怒气恢复上限，2=第2个替补出手 1-n个替补出手 一个或多个替补出手,3=暴击回蓝，4=阵亡复活][类型1=气血属性 2=魔法属性 3=物理攻击属性 4=魔法攻击属性 5=物理防御属性 6=魔法防御属性 7=命中率 8=闪躲率 9=暴击率 10=反击率 11=生命偷取 12=怒气值]**/
	    	public uint[][][] attr;
	    	/** 属性加成【 over 】[卡牌ID][星级][0=阵亡回蓝值，1=怒气恢复上限，2=第2个替补出手 1-n个替补出手 一个或多个替补出手,3=暴击回蓝，4=阵亡复活][类型1=气血属性 2=魔法属性 3=物理攻击属性 4=魔法攻击属性 5=物理防御属性 6=魔法防御属性 7=命中率 8=闪躲率 9=暴击率 10=反击率 11=生命偷取 12=怒气值]**/
	    	public uint[][][] attr_use;
	    
	    }

}

/*
 * Card decomposition reward row: an id with jagged reward rows.
 */
namespace com.game.data
{

		/**
		 * 类描述 ： 分解奖励表
		 */
    public class SysCardSmeltVo 
	    {
		    	public uint unikey;
		    	public uint id;
		    	
		    	/** 分解奖励，卡牌分解为（种族灵魂）和（战魂）**/
		    	public uint[][] reward;
		    	
		    
		    }

}

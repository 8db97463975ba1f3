/*
 * Data row for one treasure stage: type and level, attribute and goods arrays, plus number,
 * diamond and VIP level values.
 */
namespace com.game.data
{
    public class SysContractVo
    {
        public uint unikey;
        /** 宝物类型0装备1灵兽2时装3合约**/
        public uint type;
	    /** 宝物阶数**/
	    public uint lvl;
	    /** 增加属性种类+增加属性数值 ( 气血属性1或两者 2 )**/
	    public uint[] att;
	    /** 已拥有宝物ID+宝物数量**/
	    public uint[] goods;
	    /** 宝物数量*/
	    public uint number;
	    /** 钻石数量**/
	    public uint diam;
	    /** VIP等级**/
	    public uint vip_lvl;

       
    }
}

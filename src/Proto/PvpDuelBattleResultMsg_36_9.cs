/*
 * Decodes a duel result as seven fixed fields of mixed byte, ushort and uint widths, followed by a
 * PKeyValue list in itemReward.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：武斗赛战斗结果
 
public class PvpDuelBattleResultMsg_36_9
{
	public byte result;
	public ushort times;
	public byte winningStreak;
	public uint winningStreakScore;
	public uint dragonCard;
	public byte scoreOperate;
	public uint score;
	public List<PKeyValue> itemReward = new List<PKeyValue>();
	public PvpDuelBattleResultMsg_36_9 ()
	{
	}
	public static int getCode()
	{
		return 9225;
	}	
	public void read(MemoryStream msdata)
	{
	  this.result = proto_util.readUByte(msdata);
	  // times is a ushort between two byte fields, so every width must match the sender or the
	  // later fields shift.
	  this.times = proto_util.readUShort(msdata);
	  this.winningStreak = proto_util.readUByte(msdata);
	  this.winningStreakScore = proto_util.readUInt(msdata);
	  this.dragonCard = proto_util.readUInt(msdata);
	  this.scoreOperate = proto_util.readUByte(msdata);
	  this.score = proto_util.readUInt(msdata);
	  PKeyValue.readLoop(msdata, itemReward); 
	}	
}
}

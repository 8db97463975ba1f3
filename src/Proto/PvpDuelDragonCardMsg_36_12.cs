/*
 * Carries one uint, dragonCard, the only value read from the stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：战龙点数信息
 
public class PvpDuelDragonCardMsg_36_12
{
	public uint dragonCard;
	public PvpDuelDragonCardMsg_36_12 ()
	{
	}
	public static int getCode()
	{
		return 9228;
	}	
	public void read(MemoryStream msdata)
	{
	  this.dragonCard = proto_util.readUInt(msdata);
	}	
}
}

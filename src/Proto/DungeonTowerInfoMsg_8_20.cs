/*
 * Decodes nine scalar fields in declaration order, mixing uint, ushort, byte and ulong reads, with
 * no lists.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonTowerInfoMsg_8_20
	{
		public uint mapid;
		public ushort floor;
		public uint maxid;
		public uint spiritPoint;
		public uint spiritSoul;
		public byte resetTime;
		public ushort price;
		public ulong hp;
		public byte isBoxOpen;
	
	
		
		public DungeonTowerInfoMsg_8_20()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2068;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			mapid = proto_util.readUInt(msdata);
			
			floor = proto_util.readUShort(msdata);
			
			maxid = proto_util.readUInt(msdata);
			
			spiritPoint = proto_util.readUInt(msdata);
			
			spiritSoul = proto_util.readUInt(msdata);
			
			resetTime = proto_util.readUByte(msdata);
			
			price = proto_util.readUShort(msdata);
			
			// hp is the only ulong here and is read through readULong; it sits between price and
			// isBoxOpen, so isBoxOpen is read last and depends on every earlier read lining up.
			hp = proto_util.readULong(msdata);
			
			isBoxOpen = proto_util.readUByte(msdata);
		}

	}
}

/*
 * Decodes three uints in order: time, exp and spirit. Unlike MeditationGetRewardMsg_83_4, it has
 * no leading ushort code.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class MeditationInfoMsg_83_1
	{
		public uint time;
		public uint exp;
		public uint spirit;
	
	
		
		public MeditationInfoMsg_83_1()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21249;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			time = proto_util.readUInt(msdata);
			
			exp = proto_util.readUInt(msdata);
			
			spirit = proto_util.readUInt(msdata);
		}

	}
}

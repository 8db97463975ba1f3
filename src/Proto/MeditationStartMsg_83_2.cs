/*
 * Decodes a single ushort, code, from the stream; getCode returns 21250 as a static value.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class MeditationStartMsg_83_2
	{
		public ushort code;
	
	
		
		public MeditationStartMsg_83_2()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21250;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}

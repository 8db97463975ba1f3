/*
 * Decodes two ushorts, wave and then waveSum, in that order; both are read with readUShort.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonWaveMsg_8_36
	{
		public ushort wave;
		public ushort waveSum;
	
	
		
		public DungeonWaveMsg_8_36()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2084;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			wave = proto_util.readUShort(msdata);
			
			waveSum = proto_util.readUShort(msdata);
		}

	}
}

/*
 * Decodes queue progress, the number of people ahead and then a wait time; getCode returns 276,
 * which is 1 * 256 + 20.
 */
namespace Proto
{
	using System.IO;
	
	public class LoginQueueLenMsg_1_20
	{
		public ushort    n;   //前面的人数
		public ushort    time;   //等待时间

		public LoginQueueLenMsg_1_20()
		{
		}

		public static int getCode()
		{
			return 276;
		}

		public void read(MemoryStream msdata)
		{
			n = proto_util.readUShort(msdata);   //前面的人数
			time = proto_util.readUShort(msdata);   //等待时间
		}
	}
}

/*
 * Decodes a heartbeat carrying the server time as a uint; getCode returns 256, which is 1 * 256 +
 * 0.
 */
namespace Proto
{
	using System.IO;
	
	public class LoginHeartMsg_1_0
	{
		public uint    serverTime;   //服务器时间

		public LoginHeartMsg_1_0()
		{
		}

		public static int getCode()
		{
			return 256;
		}

		public void read(MemoryStream msdata)
		{
			serverTime = proto_util.readUInt(msdata);   //服务器时间
		}
	}
}

/*
 * Decodes a single flag telling the client whether it must queue; getCode returns 265, which is 1
 * * 256 + 9.
 */
namespace Proto
{
	using System.IO;
	
	public class LoginKeyIndexMsg_1_9
	{
		public bool    needQueue;   //true：需要排队，false：不需要排队

		public LoginKeyIndexMsg_1_9()
		{
		}

		public static int getCode()
		{
			return 265;
		}

		public void read(MemoryStream msdata)
		{
			needQueue = proto_util.readBool(msdata);   //true：需要排队，false：不需要排队
		}
	}
}

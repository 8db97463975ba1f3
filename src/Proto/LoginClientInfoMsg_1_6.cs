/*
 * Decodes a message carrying one code value; getCode returns 262, which is 1 * 256 + 6.
 */
namespace Proto
{
	using System.IO;
	
	public class LoginClientInfoMsg_1_6
	{
		public ushort    code;   //code值

		public LoginClientInfoMsg_1_6()
		{
		}

		public static int getCode()
		{
			return 262;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);   //code值
		}
	}
}

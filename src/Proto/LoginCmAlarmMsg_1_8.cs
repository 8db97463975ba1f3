/*
 * Decodes a single alarm reason, kept as a byte; getCode returns 264, which is 1 * 256 + 8.
 */
namespace Proto
{
	using System.IO;
	
	public class LoginCmAlarmMsg_1_8
	{
		public byte    code;   //0, 2：服务器已满，1：IP不在白名单内，3：当前在线人数超过系统工作人员设定在线人数值，4：（渠道）该服务器已超过最大人数，无法再次登陆

		public LoginCmAlarmMsg_1_8()
		{
		}

		public static int getCode()
		{
			return 264;
		}

		/// <summary>
		/// A value outside 0-4 is stored exactly as read; nothing here rejects it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUByte(msdata);   //0, 2：服务器已满，1：IP不在白名单内，3：当前在线人数超过系统工作人员设定在线人数值，4：（渠道）该服务器已超过最大人数，无法再次登陆
		}
	}
}

/*
 * Decodes the login reply: a result code, three flags, a server id, the account name, a list of
 * channel strings, a zone id and a list of login info entries. getCode returns 257, which is 1 *
 * 256 + 1. The wire order is fixed by the statements in read, not by the order of the field
 * declarations.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	
	public class LoginLoginMsg_1_1
	{
		public ushort    code;   //code:0成功，1失败，2失效，3过期（finish）
		public bool    needRegCode;   //true：需要实名注册，false：不需要实名注册
		public bool    paymentOpened;   //支付系统是否开放
		public string    accname = string.Empty;   //账号name
		/// <summary>
		/// This field has no comment of its own; read takes it as the third flag, right after
		/// paymentOpened.
		/// </summary>
		public bool    heartCheck;
		public uint    serverId;   //需要同步的serverID数据
		public List<string>    channelInfo = new List<string>();   //渠道信息
		public uint    qqZoneid;   //qq空间推送顺便传回来
		public List<PCustomDataType.PLoginInfo>    loginInfo = new List<PCustomDataType.PLoginInfo>();   //code==1，用户信息

		public LoginLoginMsg_1_1()
		{
		}

		public static int getCode()
		{
			return 257;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);   //code:0成功，1失败，2失效，3过期（finish）
			needRegCode = proto_util.readBool(msdata);   //true：需要实名注册，false：不需要实名注册
			paymentOpened = proto_util.readBool(msdata);   //支付系统是否开放
			// heartCheck and serverId are read before accname even though accname is declared
			// earlier; the statement order here is what must match the stream.
			heartCheck = proto_util.readBool(msdata);
			serverId = proto_util.readUInt(msdata);   //需要同步的serverID数据
			accname = proto_util.readString(msdata);   //账号name
			proto_util.readLoopString(msdata, channelInfo);   //渠道信息
			qqZoneid = proto_util.readUInt(msdata);   //qq空间推送顺便传回来
			PCustomDataType.PLoginInfo.readLoop(msdata, loginInfo);   //code==1，用户信息
		}
	}
}

/*
 * Decodes the reply to role creation, a result code followed by a role id; getCode returns 259,
 * which is 1 * 256 + 3.
 */
namespace Proto
{
	using System.IO;
	
	public class LoginCreateRoleMsg_1_3
	{
		public ushort    code;   //code
		public ulong    id;   //如果创建成功返回给客户端角色Id

		public LoginCreateRoleMsg_1_3()
		{
		}

		public static int getCode()
		{
			return 259;
		}

		public void read(MemoryStream msdata)
		{
			// code is read before id; swapping the two statements would misread both fields.
			code = proto_util.readUShort(msdata);   //code
			id = proto_util.readULong(msdata);   //如果创建成功返回给客户端角色Id
		}
	}
}

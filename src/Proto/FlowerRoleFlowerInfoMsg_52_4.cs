using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// A role's flower info. The code is 52*256+4 = 13316.
	/// </summary>
	public class FlowerRoleFlowerInfoMsg_52_4
	{
		/// <summary>
		/// 错误码
		/// </summary>
		public ushort code;
		/// <summary>
		/// 角色Id
		/// </summary>
		public ulong roleId;
		/// <summary>
		/// 职业
		/// </summary>
		public byte job;
		/// <summary>
		/// 性别
		/// </summary>
		public byte sex;
		/// <summary>
		/// 角色等级
		/// </summary>
		public ushort lvl;
		/// <summary>
		/// 收到的鲜花总数
		/// </summary>
		public uint flower;
		/// <summary>
		/// 角色名
		/// </summary>
		public string name=string.Empty;
	
		public FlowerRoleFlowerInfoMsg_52_4(){
		}
		
		public static int getCode() {
			return 13316;
		}
		
		/// <summary>
		/// On the wire the name string comes before the flower count, although the fields are
		/// declared the other way round. Keep this read order.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			name = proto_util.readString(msdata);
			flower = proto_util.readUInt(msdata);
		}
	}
}

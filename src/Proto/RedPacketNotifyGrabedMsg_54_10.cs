/*
 * Decodes a notice that a role grabbed diamonds from a packet, carrying the role id, job, name and
 * diamond amount.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class RedPacketNotifyGrabedMsg_54_10
	{
		/// <summary>
		/// 角色Id
		/// </summary>
		public ulong roleId;
		/// <summary>
		/// 职业
		/// </summary>
		public byte job;
		/// <summary>
		/// 获得的钻石数
		/// </summary>
		public uint diam;
		/// <summary>
		/// 角色名
		/// </summary>
		public string name=string.Empty;
	
		public RedPacketNotifyGrabedMsg_54_10(){
		}
		
		public static int getCode() {
			return 13834;
		}
		
		public void read(MemoryStream msdata){
			roleId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			// The name is read before diam on the wire, unlike the field order, so keep these two
			// reads in this order.
			name = proto_util.readString(msdata);
			diam = proto_util.readUInt(msdata);
		}
	}
}

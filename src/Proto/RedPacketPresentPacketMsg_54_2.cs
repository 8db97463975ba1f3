using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to sending a red packet. The code is 54*256+2 = 13826.
	/// </summary>
	public class RedPacketPresentPacketMsg_54_2
	{
		/// <summary>
		/// 错误码
		/// <para> 1.钻石不足 </para>
		/// <para> 2.红包空位不足 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 红包Id
		/// </summary>
		public uint packetId;
	
		public RedPacketPresentPacketMsg_54_2(){
		}
		
		public static int getCode() {
			return 13826;
		}
		
		/// <summary>
		/// The code is read, then the packet id.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
		}
	}
}

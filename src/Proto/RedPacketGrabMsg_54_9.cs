using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to grabbing a red packet. The code is 54*256+9 = 13833.
	/// </summary>
	public class RedPacketGrabMsg_54_9
	{
		/// <summary>
		/// 错误码
		/// <para> 1.红包已领完 </para>
		/// <para> 2.已领取过 </para>
		/// <para> 3.红包已失效 </para>
		/// <para> 4.红包背包空间不足 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 红包Id
		/// </summary>
		public uint packetId;
		/// <summary>
		/// 领取到的钻石
		/// </summary>
		public uint receiveDiam;
	
		public RedPacketGrabMsg_54_9(){
		}
		
		public static int getCode() {
			return 13833;
		}
		
		/// <summary>
		/// Wire order is code, packetId, receiveDiam, which is 2+4+4 bytes.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
			receiveDiam = proto_util.readUInt(msdata);
		}
	}
}

using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Claimants of a packet and the luckiest one. The code is 54*256+6 = 13830.
	/// </summary>
	public class RedPacketShowRoleLuckMsg_54_6
	{
		/// <summary>
		/// 第几页
		/// </summary>
		public byte page;
		/// <summary>
		/// 总页数
		/// </summary>
		public byte totalPage;
		/// <summary>
		/// 红包Id
		/// </summary>
		public uint packetId;
		/// <summary>
		/// 手气最佳玩家角色Id
		/// </summary>
		public ulong bestId;
		/// <summary>
		/// 已领取的红包数
		/// </summary>
		public byte recvNum;
		/// <summary>
		/// 红包总数
		/// </summary>
		public byte totalNum;
		/// <summary>
		/// 领取人列表
		/// </summary>
		public List<PCustomDataType.PRecvPacketRole> list=new List<PCustomDataType.PRecvPacketRole>();
	
		public RedPacketShowRoleLuckMsg_54_6(){
		}
		
		public static int getCode() {
			return 13830;
		}
		
		/// <summary>
		/// The fixed part is 1+1+4+8+1+1 = 16 bytes before the claimant list. recvNum and totalNum
		/// are bytes, so each is at most 255.
		/// </summary>
		public void read(MemoryStream msdata){
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			packetId = proto_util.readUInt(msdata);
			bestId = proto_util.readULong(msdata);
			recvNum = proto_util.readUByte(msdata);
			totalNum = proto_util.readUByte(msdata);
			PCustomDataType.PRecvPacketRole.readLoop(msdata,list);
		}
	}
}

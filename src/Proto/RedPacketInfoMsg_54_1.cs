/*
 * Decodes a player's red-packet totals: diamonds sent, packets sent, diamonds received and packets
 * received as four unsigned 32-bit values, then the best-luck count as an unsigned 16-bit value.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class RedPacketInfoMsg_54_1
	{
		/// <summary>
		/// 累计发出的钻石数
		/// </summary>
		public uint sendMoney;
		/// <summary>
		/// 发出的红包数
		/// </summary>
		public uint sendPacket;
		/// <summary>
		/// 领取到的钻石数
		/// </summary>
		public uint receiveDiam;
		/// <summary>
		/// 领取到的红包数
		/// </summary>
		public uint receivePacket;
		/// <summary>
		/// 手气最佳次数
		/// </summary>
		public ushort bestLuck;
	
		public RedPacketInfoMsg_54_1(){
		}
		
		public static int getCode() {
			return 13825;
		}
		
		public void read(MemoryStream msdata){
			sendMoney = proto_util.readUInt(msdata);
			sendPacket = proto_util.readUInt(msdata);
			receiveDiam = proto_util.readUInt(msdata);
			receivePacket = proto_util.readUInt(msdata);
			// bestLuck is narrower than the four totals, which caps it at 65535.
			bestLuck = proto_util.readUShort(msdata);
		}
	}
}

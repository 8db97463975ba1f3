/*
 * Decodes the game-wide total of diamonds sent in red packets as one unsigned 32-bit value.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class RedPacketMoneyMsg_54_0
	{
		/// <summary>
		/// 游戏中累计发出的钻石数
		/// </summary>
		public uint packetMoney;
	
		public RedPacketMoneyMsg_54_0(){
		}
		
		public static int getCode() {
			return 13824;
		}
		
		public void read(MemoryStream msdata){
			packetMoney = proto_util.readUInt(msdata);
		}
	}
}

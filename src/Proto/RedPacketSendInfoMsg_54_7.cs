/*
 * Decodes one page of sent packets with the same layout as RedPacketRecvInfoMsg_54_8, except that
 * the list holds PSendRedPacket records.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class RedPacketSendInfoMsg_54_7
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
		/// 发出的红包信息列表
		/// </summary>
		public List<PCustomDataType.PSendRedPacket> list=new List<PCustomDataType.PSendRedPacket>();
	
		public RedPacketSendInfoMsg_54_7(){
		}
		
		public static int getCode() {
			return 13831;
		}
		
		public void read(MemoryStream msdata){
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			// The list is read last, after the two page bytes, through PSendRedPacket.readLoop.
			PCustomDataType.PSendRedPacket.readLoop(msdata,list);
		}
	}
}

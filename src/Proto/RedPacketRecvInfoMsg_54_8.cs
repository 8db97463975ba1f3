/*
 * Decodes one page of received packets: the page number and the page total as single bytes, then
 * the PRecvRedPacket list for that page.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class RedPacketRecvInfoMsg_54_8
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
		/// 收到的红包信息列表
		/// </summary>
		public List<PCustomDataType.PRecvRedPacket> list=new List<PCustomDataType.PRecvRedPacket>();
	
		public RedPacketRecvInfoMsg_54_8(){
		}
		
		public static int getCode() {
			return 13832;
		}
		
		public void read(MemoryStream msdata){
			// Both page fields are single bytes, so page numbers above 255 cannot be represented.
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			PCustomDataType.PRecvRedPacket.readLoop(msdata,list);
		}
	}
}

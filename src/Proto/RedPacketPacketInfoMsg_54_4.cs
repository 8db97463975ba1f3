/*
 * Decodes one packet's details: an error code, a nested PRecvRedPacket record, then the blessing
 * text.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class RedPacketPacketInfoMsg_54_4
	{
		/// <summary>
		/// 错误码
		/// <para> 1.红包不存在 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 红包信息
		/// </summary>
		public PCustomDataType.PRecvRedPacket packet=new PCustomDataType.PRecvRedPacket();
		/// <summary>
		/// 红包祝福文字
		/// </summary>
		public string blessWords=string.Empty;
	
		public RedPacketPacketInfoMsg_54_4(){
		}
		
		public static int getCode() {
			return 13828;
		}
		
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			// packet exists from construction and reads its own fields. The blessing string is
			// read from wherever packet.read stops, so that read must consume exactly its own
			// bytes.
			packet.read(msdata);
			blessWords = proto_util.readString(msdata);
		}
	}
}

using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Red packet blessing text. The code is 54*256+5 = 13829.
	/// </summary>
	public class RedPacketBlessWordsMsg_54_5
	{
		/// <summary>
		/// 错误码
		/// <para> 1.不存在的红包祝福 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 红包唯一Id
		/// </summary>
		public uint packetId;
		/// <summary>
		/// 红包祝福文字
		/// </summary>
		public string blessWords=string.Empty;
	
		public RedPacketBlessWordsMsg_54_5(){
		}
		
		public static int getCode() {
			return 13829;
		}
		
		/// <summary>
		/// The string is read last, after 6 fixed bytes.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
			blessWords = proto_util.readString(msdata);
		}
	}
}

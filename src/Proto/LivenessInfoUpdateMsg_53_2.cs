/*
 * Decodes an activity increment: the added value as an unsigned 16-bit integer, then one PLiveness
 * record.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class LivenessInfoUpdateMsg_53_2
	{
		/// <summary>
		/// 增加的活跃度
		/// </summary>
		public ushort value;
		/// <summary>
		/// 活跃度事件信息
		/// </summary>
		public PCustomDataType.PLiveness info=new PCustomDataType.PLiveness();
	
		public LivenessInfoUpdateMsg_53_2(){
		}
		
		public static int getCode() {
			return 13570;
		}
		
		public void read(MemoryStream msdata){
			value = proto_util.readUShort(msdata);
			// info is allocated when the message is built, so read can pass the stream into it
			// directly.
			info.read(msdata);
		}
	}
}

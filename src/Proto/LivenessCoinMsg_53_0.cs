/*
 * Decodes an activity-point item value as one unsigned 32-bit integer read from the stream.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class LivenessCoinMsg_53_0
	{
		/// <summary>
		/// 活跃度道具value
		/// </summary>
		public uint value;
	
		public LivenessCoinMsg_53_0(){
		}
		
		public static int getCode() {
			return 13568;
		}
		
		public void read(MemoryStream msdata){
			value = proto_util.readUInt(msdata);
		}
	}
}

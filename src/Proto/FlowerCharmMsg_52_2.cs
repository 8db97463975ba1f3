/*
 * Decodes a charm-value message: read takes a single unsigned 64-bit value from the stream into
 * charm.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class FlowerCharmMsg_52_2
	{
		/// <summary>
		/// 魅力值
		/// </summary>
		public ulong charm;
	
		public FlowerCharmMsg_52_2(){
		}
		
		public static int getCode() {
			return 13314;
		}
		
		public void read(MemoryStream msdata){
			charm = proto_util.readULong(msdata);
		}
	}
}

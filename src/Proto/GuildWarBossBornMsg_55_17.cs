/*
 * Describes a notice with no body, since read consumes no bytes from the stream.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GuildWarBossBornMsg_55_17
	{
	
		public GuildWarBossBornMsg_55_17(){
		}
		
		public static int getCode() {
			return 14097;
		}
		
		public void read(MemoryStream msdata){
		}
	}
}

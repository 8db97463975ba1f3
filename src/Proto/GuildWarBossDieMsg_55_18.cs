/*
 * Decodes the winning guild name and its guild score.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GuildWarBossDieMsg_55_18
	{
		/// <summary>
		/// 公会积分
		/// </summary>
		public ushort score;
		/// <summary>
		/// 胜利的公会名
		/// </summary>
		public string guildName=string.Empty;
	
		public GuildWarBossDieMsg_55_18(){
		}
		
		public static int getCode() {
			return 14098;
		}
		
		/// <summary>
		/// The name comes before the score on the wire, the reverse of the field order, so keep
		/// this read order.
		/// </summary>
		public void read(MemoryStream msdata){
			guildName = proto_util.readString(msdata);
			score = proto_util.readUShort(msdata);
		}
	}
}

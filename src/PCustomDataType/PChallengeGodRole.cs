/*
 * Pairs a server id with a PRobot and serialises them back to back: the uint first, then whatever
 * PRobot's own read and write handle. Lists of these use a short count prefix, and DeepCopy
 * round-trips through a MemoryStream.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PChallengeGodRole
	{
		public uint serverId;		///<服务器Id
		/// <summary>
		/// Created here so that read can call robot.read directly; the existing instance is filled
		/// in place rather than replaced.
		/// </summary>
		public PRobot robot = new PRobot();		///<模拟角色数据
		
		public PChallengeGodRole()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.serverId = Proto.proto_util.readUInt( msdata );
			this.robot.read( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt( msdata, this.serverId );
			this.robot.write( msdata );
		}
		
		public static void readLoop( MemoryStream msdata, List<PChallengeGodRole> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PChallengeGodRole tmp = new PChallengeGodRole();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChallengeGodRole> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PChallengeGodRole ShallowCopy()
		{
			// The copy refers to the same PRobot object as the original.
			return (PChallengeGodRole)MemberwiseClone();
		}
		
		public PChallengeGodRole DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PChallengeGodRole copy = new PChallengeGodRole();
			copy.read( stream );
			return copy;
		}
		
	}
}

/*
 * Decodes team dungeon invite 12552, which carries the map, the team and the inviting leader's
 * details; read takes each field from the stream in declaration order.
 */
namespace Proto{
	
	public class TeamDungeonInviteMsg_49_8{//副本组队邀请
		public byte channel ;//渠道ID1:好友2:宣布世界3:实力题中5:靠近副本组队
		public uint mapId ;//邀请进入的副本地图ID
		public uint teamId ;//系统分配的队伍ID（根据这个ID判断队伍是否已经解散，如果则弹出已解散则不弹出活动信息）
		public ulong leaderId ;//队长ID
		/// <summary>
		/// Starts out empty, so the name is not null before read runs.
		/// </summary>
		public string leaderName = string.Empty;//队长名称
		public ulong myFight ;//队长战力
		public byte sex ;//性别 1男 2女
		public byte job ;//职业
		public ushort lvl ;//玩家等级
		public byte vip ;//VIP等级
		
		public static int getCode(){
			return 12552;
		}
		
		public void read(System.IO.MemoryStream msdata){
				channel = proto_util.readUByte(msdata) ;
				mapId = proto_util.readUInt(msdata) ;
				teamId = proto_util.readUInt(msdata) ;
				leaderId = proto_util.readULong(msdata) ;
				// The name is the only variable-length field, so every field read after it relies
				// on readString consuming exactly the name's bytes.
				leaderName = proto_util.readString(msdata) ;
				myFight = proto_util.readULong(msdata) ;
				sex = proto_util.readUByte(msdata) ;
				job = proto_util.readUByte(msdata) ;
				lvl = proto_util.readUShort(msdata) ;
				vip = proto_util.readUByte(msdata) ;
		}
		
	}
}

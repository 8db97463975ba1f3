/*
 * Decodes nine fields in order: byte chatType, ulong roleId, string name, ulong fightPoint, bytes
 * sex and job, ushort lvl, byte vip and uint roomId.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkInviteMsg_82_20
	{
		public byte chatType;
		public ulong roleId;
		/// <summary>
		/// Starts as string.Empty, so it is non-null before read runs; read replaces it with
		/// whatever readString returns.
		/// </summary>
		public string name = string.Empty;
		public ulong fightPoint;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public uint roomId;
	
	
		
		public PvpPkInviteMsg_82_20()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21012;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			chatType = proto_util.readUByte(msdata);
			
			roleId = proto_util.readULong(msdata);
			
			name = proto_util.readString(msdata);
			
			fightPoint = proto_util.readULong(msdata);
			
			sex = proto_util.readUByte(msdata);
			
			job = proto_util.readUByte(msdata);
			
			lvl = proto_util.readUShort(msdata);
			
			vip = proto_util.readUByte(msdata);
			
			roomId = proto_util.readUInt(msdata);
		}

	}
}

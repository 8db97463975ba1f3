/*
 * Holds a snapshot of one role: a ulong id, name, job, level and guild name, then two
 * count-prefixed lists. The first list holds PTrumpSetSnapshot entries and the second PKeyValue
 * rewards. read and write follow declaration order, and the nested lists delegate to their own
 * types' loop helpers. PZifuLog embeds one instance of this type inline.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PZifuAttack
	{
		//protocol define variable
		public ulong roleId;	//角色ID
		public string name = string.Empty;	//角色名
		public byte	job;	//职业
		public ushort lvl;	//等级
		public string guildName = string.Empty;	//帮会名
		public List<PTrumpSetSnapshot> trumpList = new List<PTrumpSetSnapshot>();	//法宝快照
		public List<PKeyValue> reward = new List<PKeyValue>();	//奖励

		public PZifuAttack()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			// The id is the only ulong here and comes first, so a change to its width shifts every
			// field after it.
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			guildName = proto_util.readString(msdata);
			// trumpList is consumed fully, including its own count, before reward's count is read.
			PTrumpSetSnapshot.readLoop(msdata, trumpList);
			PKeyValue.readLoop(msdata, reward);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeString(msdata, guildName);
			PTrumpSetSnapshot.writeLoop(msdata, trumpList);
			PKeyValue.writeLoop(msdata, reward);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PZifuAttack> p)
		{
			// A zero or negative count reads no entries, and decoded entries are appended after
			// existing ones.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PZifuAttack v = new PZifuAttack();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PZifuAttack> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZifuAttack v in p)
				v.write(msdata);
		}

		/// <summary>
		/// The copy shares trumpList and reward with the original.
		/// </summary>
		public PZifuAttack ShallowCopy()
        {
            return (PZifuAttack)MemberwiseClone();
        }

		public PZifuAttack DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;

			PZifuAttack tt = new PZifuAttack();
			tt.read(stream);
			return tt;
		}
	}
}

/*
 * Holds an fsId, a talent skill and a list of skill ids. The encoded order differs from
 * declaration order: talentSkill is written and read before the skills list. read must mirror
 * write exactly, because nothing in the stream marks field boundaries beyond this order. The loop
 * helpers add a short count, and DeepCopy round-trips through the codec.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PWorkFightSpirit
	{
		//protocol define variable
		public uint	fsId;	//法宝ID
		/// <summary>
		/// Encoded after talentSkill, as the last item of the record.
		/// </summary>
		public List<uint> skills = new List<uint>();	//被替换的技能
		public uint	talentSkill;	//天赋技能

		public PWorkFightSpirit()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			fsId = proto_util.readUInt(msdata);
			talentSkill = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, skills);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, fsId);
			proto_util.writeUInt(msdata, talentSkill);
			proto_util.writeLoopUInt(msdata, skills);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWorkFightSpirit> p)
		{
			// A zero or negative count reads nothing; decoded records are appended to p.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWorkFightSpirit v = new PWorkFightSpirit();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWorkFightSpirit> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWorkFightSpirit v in p)
				v.write(msdata);
		}

		/// <summary>
		/// The copy shares the skills list with the original, so edits to it affect both.
		/// </summary>
		public PWorkFightSpirit ShallowCopy()
        {
            return (PWorkFightSpirit)MemberwiseClone();
        }

		public PWorkFightSpirit DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;

			PWorkFightSpirit tt = new PWorkFightSpirit();
			tt.read(stream);
			return tt;
		}

	}

}

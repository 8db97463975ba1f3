/*
 * Pairs a seed id with a seed count, both serialized as uints through proto_util. Lists of seeds
 * are written with a short count before the elements.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PSeed
	{
		public uint id;	//种子Id
		public uint num;	//种子数量

		public PSeed()
		{
		}


		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,num);
		}


		public static void readLoop(MemoryStream msdata, List<PSeed> p)
		{
			// The short count drives the loop. A value of zero or less leaves p unchanged, and
			// otherwise the new seeds are appended.
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PSeed v = new PSeed();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PSeed> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PSeed ShallowCopy()
		{
			// Both fields are value types, so this clone shares nothing with the original.
			return (PSeed)this.MemberwiseClone();
		}
	}
}

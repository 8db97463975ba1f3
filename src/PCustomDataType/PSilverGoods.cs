/*
 * Pairs an id with a sum and serializes both as uints through proto_util. It only offers the read,
 * write and count-prefixed list helpers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	public class PSilverGoods
	{
		public uint id;
		public uint sum;

		public PSilverGoods()
		{
		}


		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,sum);
		}


		public static void readLoop(MemoryStream msdata, List<PSilverGoods> p)
		{
			// The short count controls how many entries are appended to p. Zero or a negative
			// count adds none.
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PSilverGoods v = new PSilverGoods();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PSilverGoods> p)
		{
			// p.Count must fit in a signed short, or readLoop will not get back the same number of
			// entries.
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
	}
}

/*
 * Wraps a list of PString rumor messages and serializes it entirely through PString's list
 * helpers, so a PRumor is written as one count-prefixed PString list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PRumor
	{
		public List<PString> element = new List<PString>();	//传闻消息

		public PRumor()
		{
		}


		public void read(MemoryStream msdata)
		{
			// Appends to element, so reading into an instance that already holds messages keeps
			// the old ones in front.
			PString.readLoop(msdata,element);
		}


		public void write(MemoryStream msdata)
		{
			PString.writeLoop(msdata,element);
		}


		public static void readLoop(MemoryStream msdata, List<PRumor> p)
		{
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PRumor v = new PRumor();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PRumor> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PRumor ShallowCopy()
		{
			// The clone shares the same element list, so changes to one object's list show in the
			// other. DeepCopy gives the copy a list of its own.
			return (PRumor)this.MemberwiseClone();
		}

		public PRumor DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);			stream.Position = 0;
			PRumor dst = new PRumor();
			dst.read(stream);
			return dst;
		}

	}
}

/*
 * Carries a close type and a list of uint values, serialized as the type byte followed by the list
 * through proto_util's loop helpers. readLoop and writeLoop group entries behind a short count,
 * and DeepCopy gives a copy with its own list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDisplayClose
	{
		// 关闭类型
		public byte type;
		// 数值集合( type=1时表示物品集合,不为空时只显示这些物品 )
		public List<UInt32> list = new List<UInt32>();

		public PDisplayClose()
		{
		}

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			// The list follows the type byte on the wire, matching write; per the field note, for
			// type 1 it holds item ids.
			proto_util.readLoopUInt(msdata, list);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeLoopUInt(msdata, list);
		}

		public static void readLoop(MemoryStream msdata, List<PDisplayClose> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDisplayClose data = new PDisplayClose();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDisplayClose> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDisplayClose v in p)
			{
				v.write(msdata);
			}
		}

		public PDisplayClose ShallowCopy()
		{
			// MemberwiseClone copies the list reference, so the copy and the original share one
			// list.
			return (PDisplayClose)base.MemberwiseClone();
		}

		public PDisplayClose DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds after write so read decodes from the start of the temporary stream.
			tmp.Position = 0;

			PDisplayClose ret = new PDisplayClose();
			ret.read(tmp);
			return ret;
		}
	}
}

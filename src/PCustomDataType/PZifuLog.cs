/*
 * Holds a log entry made of a time, a type byte, a PKeyValue list, then one embedded PZifuAttack.
 * The attack is encoded inline, with no count, directly after the list. Its read and write run as
 * steps of this record's own read and write. DeepCopy therefore produces a separate attackInfo
 * along with separate lists.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PZifuLog
	{
		//protocol define variable
		public uint	time;	//日志时间
		public byte	type;	//日志类型
		public List<PKeyValue> robbedReward = new List<PKeyValue>();	//被劫夺资源
		/// <summary>
		/// Created by the initializer so read can fill it in place; read does not replace it, so
		/// its lists grow if the same instance is read twice.
		/// </summary>
		public PZifuAttack attackInfo = new PZifuAttack();	//攻击信息

		public PZifuLog()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			time = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			PKeyValue.readLoop(msdata, robbedReward);
			// The embedded attack is read straight from the current position with no count prefix,
			// so it must stay last to mirror write.
			attackInfo.read(msdata);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, time);
			proto_util.writeUByte(msdata, type);
			PKeyValue.writeLoop(msdata, robbedReward);
			attackInfo.write(msdata);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PZifuLog> p)
		{
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PZifuLog v = new PZifuLog();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PZifuLog> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZifuLog v in p)
				v.write(msdata);
		}

		/// <summary>
		/// The copy shares both the robbedReward list and the attackInfo object with the original.
		/// </summary>
		public PZifuLog ShallowCopy()
        {
            return (PZifuLog)MemberwiseClone();
        }

		public PZifuLog DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;

			PZifuLog tt = new PZifuLog();
			tt.read(stream);
			return tt;
		}

	}

}

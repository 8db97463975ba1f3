// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// read consumes the stream strictly front to back, so every field after activeAdventures is
	/// found only by how far that list's readLoop advanced.
	/// </summary>
	public class AdventureInfoMsg_40_1
	{
		public ushort code;
		public uint adventureTime;
		/// <summary>
		/// restTimes and adventureState are bytes, so each stays within 0 to 255.
		/// </summary>
		public byte restTimes;
		public byte adventureState;
		public List<PCustomDataType.PAdventureInfo> activeAdventures = new List<PCustomDataType.PAdventureInfo>();
		public ushort price;
		public ushort level;
		public uint canMopUp;
		public uint hpRate;
		/// <summary>
		/// 10241 = 40 * 256 + 1.
		/// </summary>
		public static int getCode() { return 10241; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			adventureTime = proto_util.readUInt(msdata);
			restTimes = proto_util.readUByte(msdata);
			adventureState = proto_util.readUByte(msdata);
			// Must sit between adventureState and price; moving this call shifts price, level,
			// canMopUp and hpRate onto the wrong bytes.
			PCustomDataType.PAdventureInfo.readLoop(msdata, activeAdventures);
			price = proto_util.readUShort(msdata);
			level = proto_util.readUShort(msdata);
			canMopUp = proto_util.readUInt(msdata);
			hpRate = proto_util.readUInt(msdata);
		}
	}

	public class AdventureDoMsg_40_2
	{
		public ushort code;
		/// <summary>
		/// vsInfo is allocated with the message so read can fill the existing object right after
		/// code.
		/// </summary>
		public PCustomDataType.PRobot vsInfo = new PCustomDataType.PRobot();
		public static int getCode() { return 10242; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			vsInfo.read(msdata);
		}
	}

	public class AdventureResultMsg_40_3
	{
		public ushort code;
		public byte result;
		/// <summary>
		/// Uses the same element reader as activeAdventures in AdventureInfoMsg_40_1, so both lists
		/// take PAdventureInfo records in one layout.
		/// </summary>
		public List<PCustomDataType.PAdventureInfo> updateAdventures = new List<PCustomDataType.PAdventureInfo>();
		public static int getCode() { return 10243; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			result = proto_util.readUByte(msdata);
			PCustomDataType.PAdventureInfo.readLoop(msdata, updateAdventures);
		}
	}

	public class AdventureResetMsg_40_4
	{
		public ushort code;
		public ushort price;
		public static int getCode() { return 10244; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			price = proto_util.readUShort(msdata);
		}
	}

	public class AdventureGetRewardMsg_40_5
	{
		public ushort code;
		public uint adventureId;
		public uint goldReward;
		public uint expeditionReward;
		public List<PCustomDataType.PAdventureReward> betReward = new List<PCustomDataType.PAdventureReward>();
		public static int getCode() { return 10245; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			adventureId = proto_util.readUInt(msdata);
			goldReward = proto_util.readUInt(msdata);
			expeditionReward = proto_util.readUInt(msdata);
			// betReward is read last, so its length affects no other field of this message.
			PCustomDataType.PAdventureReward.readLoop(msdata, betReward);
		}
	}

	public class AdventureMopUpMsg_40_6
	{
		public ushort code;
		public static int getCode() { return 10246; }

		public void read(MemoryStream msdata)
		{
			// Only the leading ushort is read; any bytes after it in the stream are left
			// unconsumed.
			code = proto_util.readUShort(msdata);
		}
	}
}

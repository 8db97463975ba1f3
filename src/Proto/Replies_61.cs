// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// MarryProposeMsg_61_1, MarryDivorceMsg_61_2 and MarryAnwserRequestMsg_61_3 each read one
	/// ushort code and nothing else, so only their getCode values, 15617 to 15619, set them apart.
	/// </summary>
	public class MarryProposeMsg_61_1
	{
		public ushort code;
		public static int getCode() { return 15617; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryDivorceMsg_61_2
	{
		public ushort code;
		public static int getCode() { return 15618; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryAnwserRequestMsg_61_3
	{
		public ushort code;
		public static int getCode() { return 15619; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryPushRequestMsg_61_4
	{
		public byte type;
		public string name = string.Empty;
		/// <summary>
		/// roleId is read last, after the variable-length name, so its position depends on how many
		/// bytes readString took.
		/// </summary>
		public ulong roleId;
		public static int getCode() { return 15620; }

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}

	public class MarryPushAnwserMsg_61_5
	{
		public byte type;
		/// <summary>
		/// role is a PMapRole filled in place between type and the two bools, so isAgree and
		/// isActor sit wherever role's read left the stream.
		/// </summary>
		public PCustomDataType.PMapRole role = new PCustomDataType.PMapRole();
		public bool isAgree;
		public bool isActor;
		public static int getCode() { return 15621; }

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			role.read(msdata);
			isAgree = proto_util.readBool(msdata);
			isActor = proto_util.readBool(msdata);
		}
	}

	public class MarryRoomInfoMsg_61_6
	{
		/// <summary>
		/// list is read with PMarryRoom.readLoop; the message has no other fields.
		/// </summary>
		public List<PCustomDataType.PMarryRoom> list = new List<PCustomDataType.PMarryRoom>();
		public static int getCode() { return 15622; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMarryRoom.readLoop(msdata, list);
		}
	}

	public class MarryOrderRoomMsg_61_7
	{
		/// <summary>
		/// Like MarryInvitePlayerMsg_61_15 and MarryCancelOrderMsg_61_16, this reply is a bare
		/// ushort code.
		/// </summary>
		public ushort code;
		public static int getCode() { return 15623; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryMyBookRoomMsg_61_8
	{
		/// <summary>
		/// roomId is a ushort and countdown a uint; isOrder is a byte, not a bool, so it can carry
		/// values other than 0 and 1.
		/// </summary>
		public ushort roomId;
		public uint countdown;
		public byte isOrder;
		public static int getCode() { return 15624; }

		public void read(MemoryStream msdata)
		{
			roomId = proto_util.readUShort(msdata);
			countdown = proto_util.readUInt(msdata);
			isOrder = proto_util.readUByte(msdata);
		}
	}

	public class MarryPrayInfoMsg_61_9
	{
		public bool isPray;
		/// <summary>
		/// PMarryPray lists are also read by MarryApplyListMsg_61_18 and MarryNewApplyMsg_61_19, so
		/// all three share one element layout.
		/// </summary>
		public List<PCustomDataType.PMarryPray> list = new List<PCustomDataType.PMarryPray>();
		public static int getCode() { return 15625; }

		public void read(MemoryStream msdata)
		{
			isPray = proto_util.readBool(msdata);
			PCustomDataType.PMarryPray.readLoop(msdata, list);
		}
	}

	public class MarryPrayMsg_61_10
	{
		public ushort code;
		/// <summary>
		/// list follows code and holds PKeyValue pairs, using the same element reader as
		/// GuildWarResultMsg_55_19.reward.
		/// </summary>
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 15626; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	}

	public class MarryShowLogAndCurrentWeddingsMsg_61_11
	{
		/// <summary>
		/// Two different element lists are read back to back, so currentList starts where logList's
		/// loop stopped.
		/// </summary>
		public List<PCustomDataType.PMarryLog> logList = new List<PCustomDataType.PMarryLog>();
		public List<PCustomDataType.PCurrentWedding> currentList = new List<PCustomDataType.PCurrentWedding>();
		public static int getCode() { return 15627; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMarryLog.readLoop(msdata, logList);
			PCustomDataType.PCurrentWedding.readLoop(msdata, currentList);
		}
	}

	public class MarryUpdateLoveInfoMsg_61_12
	{
		/// <summary>
		/// roleId is a ulong, while loveId and the ids in MarryWeddingStateMsg_61_29 are uint.
		/// </summary>
		public ulong roleId;
		public byte loveState;
		public uint loveId;
		/// <summary>
		/// loveName is read last, so the string's length does not affect any other field in this
		/// reply.
		/// </summary>
		public string loveName = string.Empty;
		public static int getCode() { return 15628; }

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			loveState = proto_util.readUByte(msdata);
			loveId = proto_util.readUInt(msdata);
			loveName = proto_util.readString(msdata);
		}
	}

	public class MarryInviteLimitInfoMsg_61_13
	{
		/// <summary>
		/// Both counts are bytes, so inviteNum and inviteLimit range from 0 to 255.
		/// </summary>
		public byte inviteNum;
		public byte inviteLimit;
		public static int getCode() { return 15629; }

		public void read(MemoryStream msdata)
		{
			inviteNum = proto_util.readUByte(msdata);
			inviteLimit = proto_util.readUByte(msdata);
		}
	}

	public class MarryIncInviteLimitMsg_61_14
	{
		public ushort code;
		/// <summary>
		/// inviteLimit has the same byte width as in MarryInviteLimitInfoMsg_61_13, so a caller can
		/// copy it across without loss.
		/// </summary>
		public byte inviteLimit;
		public static int getCode() { return 15630; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			inviteLimit = proto_util.readUByte(msdata);
		}
	}

	public class MarryInvitePlayerMsg_61_15
	{
		public ushort code;
		public static int getCode() { return 15631; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryCancelOrderMsg_61_16
	{
		public ushort code;
		public static int getCode() { return 15632; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryGuestListMsg_61_17
	{
		/// <summary>
		/// The guest list leads and four byte counters follow; MarryUpdateGuestMsg_61_20 has the
		/// identical layout, and the two stay byte-compatible only while their read bodies match.
		/// </summary>
		public List<PCustomDataType.PMarryGuest> list = new List<PCustomDataType.PMarryGuest>();
		public byte inviteNum;
		public byte enterNum;
		public byte loveInviteNum;
		public byte loveEnterNum;
		public static int getCode() { return 15633; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMarryGuest.readLoop(msdata, list);
			inviteNum = proto_util.readUByte(msdata);
			enterNum = proto_util.readUByte(msdata);
			loveInviteNum = proto_util.readUByte(msdata);
			loveEnterNum = proto_util.readUByte(msdata);
		}
	}

	public class MarryApplyListMsg_61_18
	{
		public List<PCustomDataType.PMarryPray> list = new List<PCustomDataType.PMarryPray>();
		public static int getCode() { return 15634; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMarryPray.readLoop(msdata, list);
		}
	}

	public class MarryNewApplyMsg_61_19
	{
		/// <summary>
		/// newList takes the same PMarryPray entries as MarryApplyListMsg_61_18.list, under its own
		/// field name.
		/// </summary>
		public List<PCustomDataType.PMarryPray> newList = new List<PCustomDataType.PMarryPray>();
		public static int getCode() { return 15635; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMarryPray.readLoop(msdata, newList);
		}
	}

	public class MarryUpdateGuestMsg_61_20
	{
		public List<PCustomDataType.PMarryGuest> updateList = new List<PCustomDataType.PMarryGuest>();
		public byte inviteNum;
		public byte enterNum;
		public byte loveInviteNum;
		public byte loveEnterNum;
		public static int getCode() { return 15636; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMarryGuest.readLoop(msdata, updateList);
			inviteNum = proto_util.readUByte(msdata);
			enterNum = proto_util.readUByte(msdata);
			loveInviteNum = proto_util.readUByte(msdata);
			loveEnterNum = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// Same loveState, loveId and loveName run as MarryUpdateLoveInfoMsg_61_12, but without roleId
	/// in front and with a status byte after the string.
	/// </summary>
	public class MarryOnlineStatusMsg_61_21
	{
		public byte loveState;
		public uint loveId;
		public string loveName = string.Empty;
		/// <summary>
		/// status is read after loveName, so its position depends on the string's length.
		/// </summary>
		public byte status;
		public static int getCode() { return 15637; }

		public void read(MemoryStream msdata)
		{
			loveState = proto_util.readUByte(msdata);
			loveId = proto_util.readUInt(msdata);
			loveName = proto_util.readString(msdata);
			status = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// Ten fields with two strings in the middle; haveInvited, aJob, bJob and marrySeq are found
	/// only after both readString calls.
	/// </summary>
	public class MarryWeddingStateMsg_61_29
	{
		public byte state;
		public uint countdown;
		public uint aId;
		public uint bId;
		public string bName = string.Empty;
		public string aName = string.Empty;
		public bool haveInvited;
		public byte aJob;
		public byte bJob;
		public uint marrySeq;
		/// <summary>
		/// 15645 = 61 * 256 + 29.
		/// </summary>
		public static int getCode() { return 15645; }

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			countdown = proto_util.readUInt(msdata);
			aId = proto_util.readUInt(msdata);
			bId = proto_util.readUInt(msdata);
			// bName is read before aName, reversing the a/b order used for the ids; swapping these
			// two lines would swap the names.
			bName = proto_util.readString(msdata);
			aName = proto_util.readString(msdata);
			haveInvited = proto_util.readBool(msdata);
			aJob = proto_util.readUByte(msdata);
			bJob = proto_util.readUByte(msdata);
			marrySeq = proto_util.readUInt(msdata);
		}
	}

	/// <summary>
	/// read consumes nothing, so the arrival of 15646 is the whole message, as with
	/// MarryFireworksEffectMsg_61_33 and MarryWeddingStartNotifyMsg_61_34.
	/// </summary>
	public class MarryPushRitualReadyMsg_61_30
	{
		public static int getCode() { return 15646; }

		public void read(MemoryStream msdata)
		{
		}
	}

	/// <summary>
	/// MarryStartWeddingRitualMsg_61_31, MarryUseFireworksMsg_61_32 and MarrySprinkleCandyMsg_61_36
	/// read only a ushort code.
	/// </summary>
	public class MarryStartWeddingRitualMsg_61_31
	{
		public ushort code;
		public static int getCode() { return 15647; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryUseFireworksMsg_61_32
	{
		public ushort code;
		public static int getCode() { return 15648; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryFireworksEffectMsg_61_33
	{
		public static int getCode() { return 15649; }

		public void read(MemoryStream msdata)
		{
		}
	}

	public class MarryWeddingStartNotifyMsg_61_34
	{
		public static int getCode() { return 15650; }

		public void read(MemoryStream msdata)
		{
		}
	}

	public class MarryCandyPriceInfoMsg_61_35
	{
		/// <summary>
		/// totalTimes and useTimes are bytes, so both stay within 0 to 255.
		/// </summary>
		public byte totalTimes;
		public byte useTimes;
		public uint price;
		public static int getCode() { return 15651; }

		public void read(MemoryStream msdata)
		{
			totalTimes = proto_util.readUByte(msdata);
			useTimes = proto_util.readUByte(msdata);
			price = proto_util.readUInt(msdata);
		}
	}

	public class MarrySprinkleCandyMsg_61_36
	{
		public ushort code;
		public static int getCode() { return 15652; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class MarryFireworksInfoMsg_61_37
	{
		/// <summary>
		/// Same two leading bytes as MarryCandyPriceInfoMsg_61_35, but with no price after them.
		/// </summary>
		public byte totalTimes;
		public byte useTimes;
		public static int getCode() { return 15653; }

		public void read(MemoryStream msdata)
		{
			totalTimes = proto_util.readUByte(msdata);
			useTimes = proto_util.readUByte(msdata);
		}
	}

	public class MarryInviteTipsMsg_61_38
	{
		/// <summary>
		/// aName precedes bName here, the opposite of their order in MarryWeddingStateMsg_61_29.
		/// </summary>
		public string aName = string.Empty;
		public string bName = string.Empty;
		public static int getCode() { return 15654; }

		public void read(MemoryStream msdata)
		{
			aName = proto_util.readString(msdata);
			bName = proto_util.readString(msdata);
		}
	}

	public class MarryAddGoldMsg_61_39
	{
		public uint gold;
		public static int getCode() { return 15655; }

		public void read(MemoryStream msdata)
		{
			// gold is a uint, so it holds 0 to 4294967295.
			gold = proto_util.readUInt(msdata);
		}
	}
}

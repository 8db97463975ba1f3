// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftLoginGiftStatusMsg_29_0
	{
		public byte day;
		public List<byte> status = new List<byte>();
		/// <summary>
		/// 7424 is 29 × 256 with sub-id 0. Every getCode in this file adds its sub-id to 7424, so
		/// 29_61 at the end gives 7424 + 61 = 7485.
		/// </summary>
		public static int getCode() { return 7424; }

		/// <summary>
		/// There is no leading code. The day byte comes first, then the byte list, which
		/// readLoopUByte fills into status.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			day = proto_util.readUByte(msdata);
			proto_util.readLoopUByte(msdata, status);
		}
	}

	public class GiftGetLoginGiftMsg_29_1
	{
		public ushort code;
		public byte day;
		public static int getCode() { return 7425; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			day = proto_util.readUByte(msdata);
		}
	}

	/// <summary>An activation code used (29.2): the goods it gave (LoginAwardMode.MediaGiftGoodsList).</summary>
	public class GiftActivationCodeMsg_29_2
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 7426; }

		/// <summary>
		/// code is read before the goods list but is not checked, so the list is consumed whatever
		/// code holds.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	}

	public class GiftOnlineGiftMsg_29_5
	{
		public byte remainTime;
		public List<byte> list = new List<byte>();
		public byte type;
		public static int getCode() { return 7429; }

		/// <summary>
		/// type sits after a variable-length list, so it is read only once the list's count and
		/// items are consumed. The three reads must keep this order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			remainTime = proto_util.readUByte(msdata);
			proto_util.readLoopUByte(msdata, list);
			type = proto_util.readUByte(msdata);
		}
	}

	public class GiftGetOnlineGiftMsg_29_6
	{
		public ushort code;
		public byte type;
		public static int getCode() { return 7430; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	public class GiftLevelGiftMsg_29_7
	{
		public List<byte> typeList = new List<byte>();
		public static int getCode() { return 7431; }

		/// <summary>
		/// The body is only a byte list, with nothing before it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUByte(msdata, typeList);
		}
	}

	public class GiftGetLevelGiftMsg_29_8
	{
		public ushort code;
		public byte type;
		public static int getCode() { return 7432; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// The whole body is the result code.
	/// </summary>
	public class GiftGetVipPayRewardMsg_29_10
	{
		public ushort code;
		public static int getCode() { return 7434; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class GiftInvestmentPlanInfoMsg_29_11
	{
		public bool isUpdate;
		public List<PCustomDataType.PInvestment> info = new List<PCustomDataType.PInvestment>();
		public static int getCode() { return 7435; }

		/// <summary>
		/// isUpdate is read first, then the PInvestment list. Both arrive in the same message, with
		/// no code in front.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			isUpdate = proto_util.readBool(msdata);
			PCustomDataType.PInvestment.readLoop(msdata, info);
		}
	}

	public class GiftBuyInvestmentPlanMsg_29_12
	{
		public ushort code;
		public static int getCode() { return 7436; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class GiftGetInvestmentPlanRewardMsg_29_13
	{
		public ushort code;
		public ushort id;
		public static int getCode() { return 7437; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
		}
	}

	public class GiftPayActivityInfoMsg_29_14
	{
		public List<PCustomDataType.PPayActivityInfo> info = new List<PCustomDataType.PPayActivityInfo>();
		public static int getCode() { return 7438; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PPayActivityInfo.readLoop(msdata, info);
		}
	}

	/// <summary>
	/// This layout is code, id, index. GiftGetSuperGiftRewardMsg_29_32 below repeats it exactly
	/// under its own code.
	/// </summary>
	public class GiftGetPayActivityRewardMsg_29_16
	{
		public ushort code;
		public uint id;
		public byte index;
		public static int getCode() { return 7440; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			index = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// A single bool, with no code before it.
	/// </summary>
	public class GiftIsTestModeMsg_29_20
	{
		public bool status;
		public static int getCode() { return 7444; }

		public void read(MemoryStream msdata)
		{
			status = proto_util.readBool(msdata);
		}
	}

	public class GiftGetSuperGiftRewardMsg_29_32
	{
		public ushort code;
		public uint id;
		public byte index;
		public static int getCode() { return 7456; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			index = proto_util.readUByte(msdata);
		}
	}

	public class GiftLuckyRouletteInfoMsg_29_34
	{
		public List<PCustomDataType.PLuckyRoulette> info = new List<PCustomDataType.PLuckyRoulette>();
		public static int getCode() { return 7458; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PLuckyRoulette.readLoop(msdata, info);
		}
	}

	public class GiftLuckyRouletteUpdateMsg_29_35
	{
		public List<PCustomDataType.PLuckyRouletteUpdate> info = new List<PCustomDataType.PLuckyRouletteUpdate>();
		public static int getCode() { return 7459; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PLuckyRouletteUpdate.readLoop(msdata, info);
		}
	}

	public class GiftLuckyRouletteOpenMsg_29_36
	{
		public ushort code;
		public uint id;
		public uint goodsid;
		public uint num;
		public uint showid;
		public uint shownum;
		public static int getCode() { return 7460; }

		/// <summary>
		/// Six fields in fixed order: code and then five uints. goodsid and num come before showid
		/// and shownum, and all four are plain uints, so a reordering on either side would not fail
		/// but would silently swap the values.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			goodsid = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
			showid = proto_util.readUInt(msdata);
			shownum = proto_util.readUInt(msdata);
		}
	}

	public class GiftFbShareMsg_29_37
	{
		public ushort code;
		public static int getCode() { return 7461; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class GiftLuckyRouletteOpenTenMsg_29_38
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> goodsList = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 7462; }

		/// <summary>
		/// code is followed by the goods list, which is the whole remainder of the body.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, goodsList);
		}
	}

	public class GiftActivityNoticeMsg_29_40
	{
		public List<PCustomDataType.PActivityNotice> info = new List<PCustomDataType.PActivityNotice>();
		public byte type;
		public static int getCode() { return 7464; }

		/// <summary>
		/// The PActivityNotice list is read first and type after it. type is the trailing byte, as
		/// in GiftOnlineGiftMsg_29_5.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PActivityNotice.readLoop(msdata, info);
			type = proto_util.readUByte(msdata);
		}
	}

	public class GiftFightpointGiftMsg_29_41
	{
		public List<uint> list = new List<uint>();
		public static int getCode() { return 7465; }

		/// <summary>
		/// The body is one uint list.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, list);
		}
	}

	public class GiftGetFightpointGiftMsg_29_42
	{
		public ushort code;
		public byte type;
		public static int getCode() { return 7466; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	public class GiftLoginActivityMsg_29_43
	{
		public List<PCustomDataType.PLoginActivity> info = new List<PCustomDataType.PLoginActivity>();
		public static int getCode() { return 7467; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PLoginActivity.readLoop(msdata, info);
		}
	}

	/// <summary>
	/// Four fields: code, id, day, restTime. day is a single byte between two uints, so reading it
	/// with a wider reader would misalign restTime.
	/// </summary>
	public class GiftGetLoginActivityMsg_29_44
	{
		public ushort code;
		public uint id;
		public byte day;
		public uint restTime;
		public static int getCode() { return 7468; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			day = proto_util.readUByte(msdata);
			restTime = proto_util.readUInt(msdata);
		}
	}

	public class GiftLuckyRouletteLogMsg_29_45
	{
		public uint id;
		public List<PCustomDataType.PLuckyRouletteLog> log = new List<PCustomDataType.PLuckyRouletteLog>();
		public static int getCode() { return 7469; }

		/// <summary>
		/// id precedes the log list, and there is no code.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			PCustomDataType.PLuckyRouletteLog.readLoop(msdata, log);
		}
	}

	public class GiftFbInviteFriendMsg_29_48
	{
		public ushort code;
		public List<string> fbUidList = new List<string>();
		public static int getCode() { return 7472; }

		/// <summary>
		/// fbUidList is a list of strings, filled by readLoopString after code.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			proto_util.readLoopString(msdata, fbUidList);
		}
	}

	public class GiftFbInviteGoodsInfoMsg_29_49
	{
		public ushort hasInviteCount;
		public List<PCustomDataType.PFbInviteGoods> inviteGoodsList = new List<PCustomDataType.PFbInviteGoods>();
		public static int getCode() { return 7473; }

		/// <summary>
		/// hasInviteCount leads the body and there is no code. The goods list follows it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			hasInviteCount = proto_util.readUShort(msdata);
			PCustomDataType.PFbInviteGoods.readLoop(msdata, inviteGoodsList);
		}
	}

	public class GiftGetFbInviteRewardMsg_29_50
	{
		public ushort code;
		public ushort id;
		public static int getCode() { return 7474; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
		}
	}

	public class GiftPayRankInfoMsg_29_51
	{
		public List<PCustomDataType.PPayRankActivity> list = new List<PCustomDataType.PPayRankActivity>();
		public static int getCode() { return 7475; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PPayRankActivity.readLoop(msdata, list);
		}
	}

	public class GiftFiveStarInfoMsg_29_52
	{
		public byte state;
		public string url = string.Empty;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 7476; }

		/// <summary>
		/// Three fields of mixed kinds: a byte, a string, then a PKeyValue list. url starts as an
		/// empty string, so it is non-null before read runs.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			url = proto_util.readString(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}
	}

	public class GiftFiveStarClickMsg_29_53
	{
		public byte state;
		public static int getCode() { return 7477; }

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// sum and lastRewardId. GiftGetSumDaysRewardMsg_29_55 carries lastRewardId again, after its
	/// code.
	/// </summary>
	public class GiftLoginSumDaysInfoMsg_29_54
	{
		public byte sum;
		public uint lastRewardId;
		public static int getCode() { return 7478; }

		public void read(MemoryStream msdata)
		{
			sum = proto_util.readUByte(msdata);
			lastRewardId = proto_util.readUInt(msdata);
		}
	}

	public class GiftGetSumDaysRewardMsg_29_55
	{
		public ushort code;
		public uint lastRewardId;
		public static int getCode() { return 7479; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			lastRewardId = proto_util.readUInt(msdata);
		}
	}

	public class GiftCostReturnGiftMsg_29_56
	{
		public List<PCustomDataType.PCostReturnGift> list = new List<PCustomDataType.PCostReturnGift>();
		public static int getCode() { return 7480; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PCostReturnGift.readLoop(msdata, list);
		}
	}

	public class GiftGetCostReturnGiftMsg_29_57
	{
		public ushort code;
		public static int getCode() { return 7481; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// This list holds PCostReturnUpdate entries, a type distinct from the PCostReturnGift list in
	/// GiftCostReturnGiftMsg_29_56, so the two bodies are decoded differently despite the similar
	/// names.
	/// </summary>
	public class GiftCostReturnGiftUpdateMsg_29_58
	{
		public List<PCustomDataType.PCostReturnUpdate> list = new List<PCustomDataType.PCostReturnUpdate>();
		public static int getCode() { return 7482; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PCostReturnUpdate.readLoop(msdata, list);
		}
	}

	public class GiftReturnLandingActivityMsg_29_59
	{
		public List<PCustomDataType.PReturnLandingActivity> list = new List<PCustomDataType.PReturnLandingActivity>();
		public static int getCode() { return 7483; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PReturnLandingActivity.readLoop(msdata, list);
		}
	}

	public class GiftGetReturnLandingActivityRewardMsg_29_60
	{
		public ushort code;
		public byte day;
		public byte type;
		public static int getCode() { return 7484; }

		/// <summary>
		/// code, then two bytes, day before type.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			day = proto_util.readUByte(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// Holds PReturnLandingActivityUpdate entries, a separate type from the PReturnLandingActivity
	/// list in GiftReturnLandingActivityMsg_29_59.
	/// </summary>
	public class GiftReturnLandingActivityUpdateMsg_29_61
	{
		public List<PCustomDataType.PReturnLandingActivityUpdate> list = new List<PCustomDataType.PReturnLandingActivityUpdate>();
		public static int getCode() { return 7485; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PReturnLandingActivityUpdate.readLoop(msdata, list);
		}
	}
}

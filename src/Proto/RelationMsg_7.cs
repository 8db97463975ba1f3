/*
 * Decodes relation messages with ids starting at 7*256 = 1792, so RelationInfoMsg_7_1 returns
 * 1793. Several pushes carry just a ulong roleId, followed by an online byte or an intimate uint.
 * Others hold whole records, calling PRelationInfo.read or PRelationApply.read on a field created
 * with the object. List replies fill PRelationInfo, PManageInfo or PRelationNear lists through
 * readLoop.
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>

	///所有的好友信息
	public class RelationInfoMsg_7_1
	{
				///分成两队是为了减少客户端代码量，加一个参数让客户端判断类型。太丑了。。
		public System.Collections.Generic.List<PCustomDataType.PRelationInfo> friends = new System.Collections.Generic.List<PCustomDataType.PRelationInfo>();		public System.Collections.Generic.List<PCustomDataType.PRelationInfo> blacks = new System.Collections.Generic.List<PCustomDataType.PRelationInfo>();
		public RelationInfoMsg_7_1()
		{
		}
		public static int getCode()
		{
			return 1793;
		}
		public void read(MemoryStream msdata)
		{
			// friends must be read before blacks; both lists hold PRelationInfo records, so stream
			// order alone decides which list a record lands in.
			PCustomDataType.PRelationInfo.readLoop(msdata, friends);
			PCustomDataType.PRelationInfo.readLoop(msdata, blacks);
		}
	}

	///查询好友是不是好友或陌生人已满
	public class RelationIsFriendsMaxMsg_7_13
	{
		/// <summary>
		/// code comes before roleId here and in RelationMoveMsg_7_7, which has the same layout
		/// under id 1799.
		/// </summary>
		public ushort code;		public ulong roleId;
		public RelationIsFriendsMaxMsg_7_13()
		{
		}
		public static int getCode()
		{
			return 1805;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			roleId = proto_util.readULong(msdata);
		}
	}

	///社交管理
	public class RelationManageInfoMsg_7_15
	{
		public System.Collections.Generic.List<PCustomDataType.PManageInfo> manage = new System.Collections.Generic.List<PCustomDataType.PManageInfo>();
		public RelationManageInfoMsg_7_15()
		{
		}
		public static int getCode()
		{
			return 1807;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PManageInfo.readLoop(msdata, manage);
		}
	}

	///移动好友至黑名单或移动黑名单至好友
	public class RelationMoveMsg_7_7
	{
		public ushort code;		public ulong roleId;
		public RelationMoveMsg_7_7()
		{
		}
		public static int getCode()
		{
			return 1799;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			roleId = proto_util.readULong(msdata);
		}
	}

	///附近的人
	public class RelationNearMsg_7_18
	{
		public System.Collections.Generic.List<PCustomDataType.PRelationNear> near = new System.Collections.Generic.List<PCustomDataType.PRelationNear>();
		public RelationNearMsg_7_18()
		{
		}
		public static int getCode()
		{
			return 1810;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRelationNear.readLoop(msdata, near);
		}
	}

	///申请添加好友
	public class RelationPushAcceptMsg_7_3
	{
		/// <summary>
		/// Created together with the message, so read can call applyInfo.read without allocating
		/// one first.
		/// </summary>
		public PCustomDataType.PRelationApply applyInfo = new PCustomDataType.PRelationApply();
		public RelationPushAcceptMsg_7_3()
		{
		}
		public static int getCode()
		{
			return 1795;
		}
		public void read(MemoryStream msdata)
		{
			applyInfo.read(msdata);
		}
	}

	///好友回复被申请人回复
	public class RelationPushAnswerMsg_7_5
	{
		public byte answer;		public PCustomDataType.PRelationInfo role = new PCustomDataType.PRelationInfo();
		public RelationPushAnswerMsg_7_5()
		{
		}
		public static int getCode()
		{
			return 1797;
		}
		public void read(MemoryStream msdata)
		{
			// answer is read first, then role reads its own fields from the bytes that follow.
			answer = proto_util.readUByte(msdata);			role.read(msdata);
		}
	}

	///移除好友
	public class RelationPushDelMsg_7_8
	{
		public ulong roleId;
		public RelationPushDelMsg_7_8()
		{
		}
		public static int getCode()
		{
			return 1800;
		}
		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
		}
	}

	///上下线推送
	public class RelationPushOnlineMsg_7_9
	{
		/// <summary>
		/// isOnline is a raw byte read after the ulong roleId.
		/// </summary>
		public ulong roleId;		public byte isOnline;
		public RelationPushOnlineMsg_7_9()
		{
		}
		public static int getCode()
		{
			return 1801;
		}
		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);			isOnline = proto_util.readUByte(msdata);
		}
	}

	///寻朋好友
	public class RelationSearchFriendMsg_7_19
	{
		public ushort code;		public System.Collections.Generic.List<PCustomDataType.PRelationNear> list = new System.Collections.Generic.List<PCustomDataType.PRelationNear>();
		public RelationSearchFriendMsg_7_19()
		{
		}
		public static int getCode()
		{
			return 1811;
		}
		public void read(MemoryStream msdata)
		{
			// code comes before the PRelationNear list, the same record type RelationNearMsg_7_18
			// uses.
			code = proto_util.readUShort(msdata);			PCustomDataType.PRelationNear.readLoop(msdata, list);
		}
	}

	///更新好友信息
	public class RelationUpdateFriendMsg_7_21
	{
		public PCustomDataType.PRelationInfo friend = new PCustomDataType.PRelationInfo();
		public RelationUpdateFriendMsg_7_21()
		{
		}
		public static int getCode()
		{
			return 1813;
		}
		public void read(MemoryStream msdata)
		{
			// The body is one PRelationInfo record, read into the existing friend instance.
			friend.read(msdata);
		}
	}

	///更新亲密度
	public class RelationUpdateIntimateMsg_7_14
	{
		public ulong roleId;		public uint intimate;
		public RelationUpdateIntimateMsg_7_14()
		{
		}
		public static int getCode()
		{
			return 1806;
		}
		public void read(MemoryStream msdata)
		{
			// intimate is a uint read after roleId.
			roleId = proto_util.readULong(msdata);			intimate = proto_util.readUInt(msdata);
		}
	}

}

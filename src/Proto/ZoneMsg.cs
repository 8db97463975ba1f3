using System;
using System.Collections.Generic;
using System.IO;
using Proto;	
namespace Proto
{
		/// <summary>
		/// 个人空间信息
		/// </summary>
		public class ZoneInfoMsg_76_1
		{
			/// <summary>
			///  玩家ID
			/// </summary>
			public UInt64 roleId = 0;//[LENGTH  8]玩家ID
			/// <summary>
			///  名称
			/// </summary>
			public string name = "";//[LENGTH  [短长度确认字段]]名称
			/// <summary>
			/// 玩家拥有的所有名字
			/// </summary>
			public List<string> usedName = new List<string>();  //[LOOP  0  | [LENGTH  [短长度确认字段]STRING ]]
			/// <summary>
			/// VIP 亦或生命神殿等级
			/// </summary>
			public byte vip = 0;//[LENGTH  1] vip
			/// <summary>
			///  玩家等级
			/// </summary>
			public UInt16 lvl = 0;//[LENGTH  2]    玩家等级
			/// <summary>
			///  玩家职业
			/// </summary>
			public byte job = 0;//[LENGTH  1]	玩家职业   1-以战为攻	2- 以剑为守
			/// <summary>
			///  玩家性别
			/// </summary>
			public byte sex = 0;//[LENGTH  1]	玩家性别
			/// <summary>
			///  玩家的战斗力
			/// </summary>
			public UInt64 fightPoint = 0;//[LENGTH  8]	玩家的战斗力
			/// <summary>
			///  公会名称
			/// </summary>
			public string guildName = "";//[LENGTH  [短长度确认字段]]公会名称
			/// <summary>
			///  当前场景类型
			/// </summary>
			public byte state = 0;//[LENGTH  1]	当前场景类型
			/// <summary>
			///  武器id
			/// </summary>
			public uint weapon = 0;//[LENGTH  4]	武器id
			/// <summary>
			///  时装id
			/// </summary>
			public uint fashion = 0;//[LENGTH  4]	时装id
			/// <summary>
			///  翅膀id
			/// </summary>
			public uint wing = 0;//[LENGTH  4]	翅膀id
			/// <summary>
			///  人气
			/// </summary>
			public uint hot = 0;//[LENGTH  4]	人气
			/// <summary>
			///  被赠送的玫瑰花数量
			/// </summary>
			public uint flower = 0;//[LENGTH  4]	被赠送的玫瑰花数量
			/// <summary>
			///  签名
			/// </summary>
			public string note = "";//[LENGTH  [短长度确认字段]]签名
			/// <summary>
			///  被赠送的礼品数量
			/// </summary>
			public uint giftNum = 0;//[LENGTH  4]	被赠送的礼品数量
			/// <summary>
			///  情侣角色ID
			/// </summary>
			public UInt64 loveId = 0;//[LENGTH  8]	情侣角色ID
			/// <summary>
			///  情侣角色名称
			/// </summary>
			public string loveName = "";//[LENGTH  [短长度确认字段]]情侣角色名称
			/// <summary>
			///  消息设置
			/// </summary>
			public byte messageSetting = 0;//[LENGTH  1]	消息设置
			/// <summary>
			///  自定义头像
			/// </summary>
			public string customIcon = "";//[LENGTH  [短长度确认字段]]自定义头像
			/// <summary>
			///  所在城市
			/// </summary>
			public string city = "";//[LENGTH  [短长度确认字段]]所在城市
			/// <summary>
			///  点赞数
			/// </summary>
			public uint like = 0;//[LENGTH  4]点赞数
				
			/// <summary>
			/// Every getCode in this file is the module number times 256 plus the sub-number in the
			/// class name. For _76_1 that is 76*256 + 1 = 19456 + 1 = 19457. The value must match
			/// the code the server sends, or the reply is routed to a different decoder.
			/// </summary>
			public static int getCode()
			{
				return 19457;
			}

			public void read(MemoryStream msdata)
			{
				// Fields are read one after another from the current stream position, with no tags
				// or offsets. The order and widths here must match the server's byte layout
				// exactly. Swapping two reads, or changing a read width, shifts every later field.
				roleId = proto_util.readULong(msdata);
				name = proto_util.readString(msdata);
				// The list of used names sits between name and vip. It is a counted loop of
				// strings, so its length varies, and vip and everything after it only line up if
				// this loop is read in full.
				proto_util.readLoopString(msdata, usedName);
				vip = proto_util.readUByte(msdata);
				lvl = proto_util.readUShort(msdata);
				job = proto_util.readUByte(msdata);
				sex = proto_util.readUByte(msdata);
				// fightPoint is 8 bytes, unlike the 2-byte lvl read just before it.
				fightPoint = proto_util.readULong(msdata);
				guildName = proto_util.readString(msdata);
				state = proto_util.readUByte(msdata);
				weapon = proto_util.readUInt(msdata);
				fashion = proto_util.readUInt(msdata);
				wing = proto_util.readUInt(msdata);
				hot = proto_util.readUInt(msdata);
				flower = proto_util.readUInt(msdata);
				// Strings are read with their own length prefix, so note, loveName, customIcon and
				// city each take a variable number of bytes.
				note = proto_util.readString(msdata);
				giftNum = proto_util.readUInt(msdata);
				loveId = proto_util.readULong(msdata);
				loveName = proto_util.readString(msdata);
				messageSetting = proto_util.readUByte(msdata);
				customIcon = proto_util.readString(msdata);
				city = proto_util.readString(msdata);
				// like is the last field. A reply that ends early fails here, or earlier,
				// depending on what proto_util does at end of stream.
				like = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		/// 查看留言板
		/// </summary>
		public class ZoneLeaveMessageMsg_76_6
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 留言
			/// </summary>
			public List<PCustomDataType.PZoneMessage> message = new List<PCustomDataType.PZoneMessage>();  //[LOOP  0  | [LENGTH  2]PZoneMessage ]
				
			/// <summary>
			/// 查看留言板
			/// </summary>
			public static int getCode()
			{
				// 76*256 + 6 = 19462.
				return 19462;
			}

			/// <summary>
			/// 查看留言板
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				// Messages are a counted loop. A count of 0 leaves the list as it is.
				PCustomDataType.PZoneMessage.readLoop(msdata, message);
			}		
		}
		
		/// <summary>
		///  请赞
		/// </summary>
		public class ZoneLikeMsg_76_5
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 人气
			/// </summary>
			public uint hot = 0;  //[LENGTH  4]人气
				/// <summary>
			/// 被赠送的礼品数量
			/// </summary>
			public uint giftNum = 0;  //[LENGTH  4]被赠送的礼品数量
				/// <summary>
			/// 被点赞数量
			/// </summary>
			public uint beLike = 0;  //[LENGTH  4]被点赞数量
				
			/// <summary>
			///  请赞
			/// </summary>
			public static int getCode()
			{
				return 19461;
			}

			/// <summary>
			///  请赞
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				hot = proto_util.readUInt(msdata);
				giftNum = proto_util.readUInt(msdata);
				beLike = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		///  留言日志
		/// </summary>
		public class ZoneLogMsg_76_12
		{
			/// <summary>
			/// 日志数据
			/// </summary>
			public List<PCustomDataType.PZoneLog> log = new List<PCustomDataType.PZoneLog>();  //[LOOP  0  | [LENGTH  2]PZoneLog ]
				
			/// <summary>
			///  留言日志
			/// </summary>
			public static int getCode()
			{
				return 19468;
			}

			/// <summary>
			///  留言日志
			/// </summary>
			public void read(MemoryStream msdata)
			{
				PCustomDataType.PZoneLog.readLoop(msdata, log);
			}		
		}
		
		/// <summary>
		/// 过往留言
		/// </summary>
		public class ZoneMessageMsg_76_2
		{
			/// <summary>
			///  页数
			/// </summary>
			public byte page = 0;//[LENGTH  1]	页数
			/// <summary>
			///  总页数
			/// </summary>
			public byte pageSum = 0;//[LENGTH  1]	总页数
			/// <summary>
			///  留言
			/// </summary>
			public List<PCustomDataType.PZoneMessage> message = new List<PCustomDataType.PZoneMessage>();  //[LOOP  0  | [LENGTH  2]PZoneMessage ]
				
			/// <summary>
			/// 过往留言
			/// </summary>
			public static int getCode()
			{
				return 19458;
			}

			/// <summary>
			/// 过往留言
			/// </summary>
			public void read(MemoryStream msdata)
			{
				page = proto_util.readUByte(msdata);
				pageSum = proto_util.readUByte(msdata);
				PCustomDataType.PZoneMessage.readLoop(msdata, message);
			}		
		}
		
		/// <summary>
		///  设置留言权限
		/// </summary>
		public class ZoneMessageSettingMsg_76_10
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  留言设置
			/// </summary>
			public byte messageSetting = 0;  //[LENGTH  1]留言设置
				
			/// <summary>
			///  设置留言权限
			/// </summary>
			public static int getCode()
			{
				return 19466;
			}

			/// <summary>
			///  设置留言权限
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				messageSetting = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		/// 留言提示数量
		/// </summary>
		public class ZoneMessageTipsMsg_76_15
		{
				
			/// <summary>
			/// 留言提示数量
			/// </summary>
			public static int getCode()
			{
				// This reply has no body. read consumes nothing, and the arrival of code 19471 is
				// itself the signal.
				return 19471;
			}

			/// <summary>
			/// 留言提示数量
			/// </summary>
			public void read(MemoryStream msdata)
			{
			}		
		}
		
		/// <summary>
		/// 编辑签名
		/// </summary>
		public class ZoneNoteMsg_76_4
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  签名
			/// </summary>
			public string info = "";  //[LENGTH  [短长度确认字段]]签名
				
			/// <summary>
			/// 编辑签名
			/// </summary>
			public static int getCode()
			{
				return 19460;
			}

			/// <summary>
			/// 编辑签名
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				info = proto_util.readString(msdata);
			}		
		}
		
		/// <summary>
		/// 赠送礼品
		/// </summary>
		public class ZonePlaceGiftMsg_76_7
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  数量
			/// </summary>
			public uint num = 0;  //[LENGTH  4]数量
				
			/// <summary>
			/// 赠送礼品
			/// </summary>
			public static int getCode()
			{
				return 19463;
			}

			/// <summary>
			/// 赠送礼品
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				num = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		///  设置城市
		/// </summary>
		public class ZoneSetCityMsg_76_14
		{
			/// <summary>
			///  城市
			/// </summary>
			public string city = "";//[LENGTH  [短长度确认字段]]城市
				
			/// <summary>
			///  设置城市
			/// </summary>
			public static int getCode()
			{
				return 19470;
			}

			/// <summary>
			///  设置城市
			/// </summary>
			public void read(MemoryStream msdata)
			{
				city = proto_util.readString(msdata);
			}		
		}
		
		/// <summary>
		///  设置性别
		/// </summary>
		public class ZoneSetSexMsg_76_13
		{
			/// <summary>
			///  性别
			/// </summary>
			public byte sex = 0;//[LENGTH  1]性别
				
			/// <summary>
			///  设置性别
			/// </summary>
			public static int getCode()
			{
				return 19469;
			}

			/// <summary>
			///  设置性别
			/// 
		/// </summary>
			public void read(MemoryStream msdata)
			{
				sex = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  冒泡
		/// </summary>
		public class ZoneShakeMsg_76_8
		{
			/// <summary>
			///  冒泡
			/// </summary>
			public List<PCustomDataType.PZoneShake> info = new List<PCustomDataType.PZoneShake>();  //[LOOP  0  | [LENGTH  2]PZoneShake ]
				
			/// <summary>
			///  冒泡
			/// </summary>
			public static int getCode()
			{
				return 19464;
			}

			/// <summary>
			///  冒泡
			/// </summary>
			public void read(MemoryStream msdata)
			{
				PCustomDataType.PZoneShake.readLoop(msdata, info);
			}		
		}
		
		/// <summary>
		///  冒泡展示
		/// </summary>
		public class ZoneShowMsg_76_11
		{
			/// <summary>
			///  聊天标签 
			/// </summary>
			public byte chatType = 0;//[LENGTH  1]聊天标签 
			/// <summary>
			///  角色ID
			/// </summary>
			public UInt64 roleId = 0;//[LENGTH  8]	角色ID
			/// <summary>
			///  名称
			/// </summary>
			public string name = "";//[LENGTH  [短长度确认字段]]名称
			/// <summary>
			///  角色战斗力
			/// </summary>
			public UInt64 fightPoint = 0;//[LENGTH  8]	角色战斗力
			/// <summary>
			///  性别
			/// </summary>
			public byte sex = 0;//[LENGTH  1]	性别
			/// <summary>
			///  职业
			/// </summary>
			public byte job = 0;//[LENGTH  1]	职业
			/// <summary>
			///  等级
			/// </summary>
			public UInt16 lvl = 0;//[LENGTH  2]	等级
			/// <summary>
			///  vip等级
			/// </summary>
			public byte vip = 0;//[LENGTH  1]	vip等级
			/// <summary>
			///  显示类型
			/// </summary>
			public byte showType = 0;//[LENGTH  1]	显示类型
				
			/// <summary>
			///  冒泡展示
			/// </summary>
			public static int getCode()
			{
				return 19467;
			}

			/// <summary>
			///  冒泡展示
			/// </summary>
			public void read(MemoryStream msdata)
			{
				chatType = proto_util.readUByte(msdata);
				roleId = proto_util.readULong(msdata);
				name = proto_util.readString(msdata);
				fightPoint = proto_util.readULong(msdata);
				sex = proto_util.readUByte(msdata);
				job = proto_util.readUByte(msdata);
				lvl = proto_util.readUShort(msdata);
				vip = proto_util.readUByte(msdata);
				showType = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  回复情侣呼唤
		/// </summary>
		public class LoveAnswerCallMsg_77_15
		{
			/// <summary>
			///  错误码
			/// </summary>
			public uint code = 0;  //[LENGTH  4]错误码
				/// <summary>
			///  回复
			/// </summary>
			public byte answer = 0;  //[LENGTH  1]回复
				
			/// <summary>
			///  回复情侣呼唤
			/// </summary>
			public static int getCode()
			{
				return 19727;
			}

			/// <summary>
			///  回复情侣呼唤
			/// </summary>
			public void read(MemoryStream msdata)
			{
				// Here the error code is 4 bytes (readUInt). Most replies in this file use a
				// 2-byte code, so copying a neighbouring decoder would misread answer.
				code = proto_util.readUInt(msdata);
				answer = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  情侣申请
		/// </summary>
		public class LoveAnwserRequestMsg_77_3
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  获得申请的角色ID和恋爱宝宝ID
			/// </summary>
			public UInt64 roleId = 0;  //[LENGTH  8]获得申请的角色ID和恋爱宝宝ID
				
			/// <summary>
			///  情侣申请
			/// </summary>
			public static int getCode()
			{
				return 19715;
			}

			/// <summary>
			///  情侣申请
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				roleId = proto_util.readULong(msdata);
			}		
		}
		
		/// <summary>
		/// Pet state for a couple: level, exp, today's feed count and its cap, then the levels
		/// whose rewards have been claimed.
		/// </summary>
		public class LoveBabyInfoMsg_77_6
		{
			/// <summary>
			/// 宝宝等级
			/// </summary>
			public byte level = 0;  //[LENGTH  1]宝宝等级
				/// <summary>
			///  宝宝经验
			/// </summary>
			public uint exp = 0;  //[LENGTH  4]宝宝经验
				/// <summary>
			///  当天喂养宝宝次数
			/// </summary>
			public byte feedTimes = 0;  //[LENGTH  1]	当天喂养宝宝次数
				/// <summary>
			///  最大喂养宝宝次数
			/// </summary>
			public byte maxFeedTimes = 0;  //[LENGTH  1]	最大喂养宝宝次数
				/// <summary>
			///  领取奖励的等级列表
			/// </summary>
			public List<byte> awardLevels = new List<byte>();  //[LOOP  0  | [LENGTH  1]领取奖励的等级列表]
				
			/// <summary>
			/// 77*256 + 6 = 19718.
			/// </summary>
			public static int getCode()
			{
				return 19718;
			}

			/// <summary>
			/// maxFeedTimes is a single byte, so the cap is 0–255. The remaining feeds are
			/// maxFeedTimes - feedTimes; for example 5 - 3 = 2.
			/// </summary>
			public void read(MemoryStream msdata)
			{
				level = proto_util.readUByte(msdata);
				exp = proto_util.readUInt(msdata);
				feedTimes = proto_util.readUByte(msdata);
				maxFeedTimes = proto_util.readUByte(msdata);
				 // awardLevels is a counted loop of single bytes and must be the last read.
				 proto_util.readLoopUByte(msdata, awardLevels);
			}		
		}
		
		/// <summary>
		///  领取恋爱宝宝等级奖励
		/// </summary>
		public class LoveBabyLevelRewardMsg_77_9
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  领取奖励的等级
			/// </summary>
			public byte level = 0;  //[LENGTH  1]领取奖励的等级
				
			/// <summary>
			///  领取恋爱宝宝等级奖励
			/// </summary>
			public static int getCode()
			{
				return 19721;
			}

			/// <summary>
			///  领取恋爱宝宝等级奖励
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				level = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  情侣分手
		/// </summary>
		public class LoveBreakUpMsg_77_2
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  0 无 1 男角色 2 女角色
			/// </summary>
			public byte flag = 0;  //[LENGTH  1]0 无 1 男角色 2 女角色
				
			/// <summary>
			///  情侣分手
			/// </summary>
			public static int getCode()
			{
				return 19714;
			}

			/// <summary>
			///  情侣分手
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				flag = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  离婚提示
		/// </summary>
		public class LoveBreakUpTipsMsg_77_22
		{
			/// <summary>
			///  是否显示 0=不显示 1=显示
			/// </summary>
			public byte show = 0;  //[LENGTH  1]是否显示 0=不显示 1=显示
				/// <summary>
			///  另一半id
			/// </summary>
			public UInt64 loveId = 0;  //[LENGTH  8]另一半id
				/// <summary>
			///  另一半名称
			/// </summary>
			public string loveName = "";  //[LENGTH  [短长度确认字段]]另一半名称
				
			/// <summary>
			///  离婚提示
			/// </summary>
			public static int getCode()
			{
				return 19734;
			}

			/// <summary>
			///  离婚提示
			/// </summary>
			public void read(MemoryStream msdata)
			{
				show = proto_util.readUByte(msdata);
				loveId = proto_util.readULong(msdata);
				loveName = proto_util.readString(msdata);
			}		
		}
		
		/// <summary>
		///  购买坐骑
		/// </summary>
		public class LoveBuyMountMsg_77_19
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  坐骑id
			/// </summary>
			public uint id = 0;  //[LENGTH  4]坐骑id
				
			/// <summary>
			///  购买坐骑
			/// </summary>
			public static int getCode()
			{
				return 19731;
			}

			/// <summary>
			///  购买坐骑
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				id = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		///  情侣呼唤
		/// </summary>
		public class LoveCallMsg_77_14
		{
			/// <summary>
			///  错误码
			/// </summary>
			public uint code = 0;  //[LENGTH  4]错误码
				/// <summary>
			///  被呼唤情侣ID
			/// </summary>
			public UInt64 id = 0;  //[LENGTH  8]被呼唤情侣ID
				/// <summary>
			///  被呼唤情侣名称
			/// </summary>
			public string name = "";  //[LENGTH  [短长度确认字段]]被呼唤情侣名称
				/// <summary>
			///  地图id
			/// </summary>
			public uint mapid = 0;  //[LENGTH  4]地图id
				
			/// <summary>
			///  情侣呼唤
			/// </summary>
			public static int getCode()
			{
				return 19726;
			}

			/// <summary>
			///  情侣呼唤
			/// </summary>
			public void read(MemoryStream msdata)
			{
				// This is another 4-byte error code, the same as in LoveAnswerCallMsg_77_15.
				code = proto_util.readUInt(msdata);
				id = proto_util.readULong(msdata);
				name = proto_util.readString(msdata);
				mapid = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		///  呼唤时间
		/// </summary>
		public class LoveCallTimeMsg_77_17
		{
			/// <summary>
			///  时间
			/// </summary>
			public byte time = 0;  //[LENGTH  1]时间
				
			/// <summary>
			///  呼唤时间
			/// </summary>
			public static int getCode()
			{
				return 19729;
			}

			/// <summary>
			///  呼唤时间
			/// </summary>
			public void read(MemoryStream msdata)
			{
				time = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  情侣副本数据
		/// </summary>
		public class LoveDungeonInfoMsg_77_23
		{
			/// <summary>
			///  是否通关 0—未通关 1—通关
			/// </summary>
			public byte isPass = 0;  //[LENGTH  1]是否通关 0—未通关 1—通关
				
			/// <summary>
			///  情侣副本数据
			/// </summary>
			public static int getCode()
			{
				return 19735;
			}

			/// <summary>
			///  情侣副本数据
			/// </summary>
			public void read(MemoryStream msdata)
			{
				isPass = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		/// 告白
		/// </summary>
		public class LoveExpressMsg_77_1
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 角色ID
			/// </summary>
			public UInt64 roleId = 0;  //[LENGTH  8]角色ID
				
			/// <summary>
			/// 告白
			/// </summary>
			public static int getCode()
			{
				return 19713;
			}

			/// <summary>
			/// 告白
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				roleId = proto_util.readULong(msdata);
			}		
		}
		
		/// <summary>
		///  喂养宝宝
		/// </summary>
		public class LoveFeedBabyMsg_77_8
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  0- diam; 1- silver
			/// </summary>
			public byte type = 0;  //[LENGTH  1]0- diam; 1- silver
				
			/// <summary>
			///  喂养宝宝
			/// </summary>
			public static int getCode()
			{
				return 19720;
			}

			/// <summary>
			///  喂养宝宝
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				type = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  领取任务进度奖励
		/// </summary>
		public class LoveGetTaskProgressRewardMsg_77_21
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  要领取的奖励id 0则领取所有
			/// </summary>
			public byte progressId = 0;  //[LENGTH  1]要领取的奖励id 0则领取所有
				
			/// <summary>
			///  领取任务进度奖励
			/// </summary>
			public static int getCode()
			{
				return 19733;
			}

			/// <summary>
			///  领取任务进度奖励
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				progressId = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  情侣日志
		/// </summary>
		public class LoveLoveLogMsg_77_10
		{
			/// <summary>
			///  情侣日志数据
			/// </summary>
			public List<PCustomDataType.PLoveLog> list = new List<PCustomDataType.PLoveLog>();  //[LOOP  0  | [LENGTH  2]PLoveLog ]
				
			/// <summary>
			///  情侣日志
			/// </summary>
			public static int getCode()
			{
				return 19722;
			}

			/// <summary>
			///  情侣日志
			/// </summary>
			public void read(MemoryStream msdata)
			{
				PCustomDataType.PLoveLog.readLoop(msdata, list);
			}		
		}
		
		/// <summary>
		///  情侣任务
		/// </summary>
		public class LoveLoveTaskMsg_77_11
		{
			/// <summary>
			///  是否刷新本周数据 
			/// </summary>
			public bool isUpdate = false;//[LENGTH  1]是否刷新本周数据 
			/// <summary>
			///  情侣任务数据
			/// </summary>
			public List<PCustomDataType.PLoveTask> list = new List<PCustomDataType.PLoveTask>();  //[LOOP  0  | [LENGTH  2]PLoveTask ]
				
			/// <summary>
			///  情侣任务
			/// </summary>
			public static int getCode()
			{
				return 19723;
			}

			/// <summary>
			///  情侣任务
			/// </summary>
			public void read(MemoryStream msdata)
			{
				// isUpdate is one byte, read as a bool, and comes before the task list.
				isUpdate = proto_util.readBool(msdata);
				PCustomDataType.PLoveTask.readLoop(msdata, list);
			}		
		}
		
		/// <summary>
		///  返回已拥有的坐骑列表
		/// </summary>
		public class LoveMountInfoMsg_77_18
		{
			/// <summary>
			/// These are mount ids, each 4 bytes, read as a counted loop.
			/// </summary>
			public List<uint> ids = new List<uint>();  //[LOOP  0  | [LENGTH  4]]
				
			/// <summary>
			///  返回已拥有的坐骑列表
			/// </summary>
			public static int getCode()
			{
				return 19730;
			}

			/// <summary>
			///  返回已拥有的坐骑列表
			/// </summary>
			public void read(MemoryStream msdata)
			{
				 proto_util.readLoopUInt(msdata, ids);
			}		
		}
		
		/// <summary>
		/// 推送情侣申请消息
		/// </summary>
		public class LovePushAnwserMsg_77_5
		{
			/// <summary>
			///  0 回复情侣申请 1回复与恋爱NPC隔空喊话
			/// </summary>
			public byte type = 0;//[LENGTH  1]0 回复情侣申请 1回复与恋爱NPC隔空喊话
			/// <summary>
			///  是否同意 0不同意　1同意
			/// </summary>
			public bool isAgree = false;//[LENGTH  1]是否同意 0不同意　1同意
			/// <summary>
			///  消息发送者角色id
			/// </summary>
			public bool isActor = false;  //[LENGTH  1]消息发送者角色id
				/// <summary>
			///  消息发送者角色
			/// </summary>
			public PCustomDataType.PMapRole role = new PCustomDataType.PMapRole();  //[LENGTH ?]消息发送者角色
				
			/// <summary>
			/// 推送情侣申请消息
			/// </summary>
			public static int getCode()
			{
				// 77*256 + 5 = 19717.
				return 19717;
			}

			/// <summary>
			/// 推送情侣申请消息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				type = proto_util.readUByte(msdata);
				// isAgree and isActor are each read as a one-byte bool. isActor is decoded as a
				// bool even though its comment speaks of a role id.
				isAgree = proto_util.readBool(msdata);
				isActor = proto_util.readBool(msdata);
				// The role record has its own read and a variable size. It is read last, so
				// nothing after it depends on its length.
				role.read(msdata);
			}		
		}
		
		/// <summary>
		/// 推送情侣申请
		/// </summary>
		public class LovePushRequestMsg_77_4
		{
			/// <summary>
			///  0 情侣申请  1恋爱NPC隔空喊话
			/// </summary>
			public byte type = 0;//[LENGTH  1]0 情侣申请  1恋爱NPC隔空喊话
			/// <summary>
			///  申请者角色ID
			/// </summary>
			public UInt64 roleId = 0;//[LENGTH  8]申请者角色ID
			/// <summary>
			///  申请者名字
			/// </summary>
			public string name = "";  //[LENGTH  [短长度确认字段]]申请者名字
				
			/// <summary>
			/// 推送情侣申请
			/// </summary>
			public static int getCode()
			{
				return 19716;
			}

			/// <summary>
			/// 推送情侣申请
			/// </summary>
			public void read(MemoryStream msdata)
			{
				type = proto_util.readUByte(msdata);
				roleId = proto_util.readULong(msdata);
				name = proto_util.readString(msdata);
			}		
		}
		
		/// <summary>
		///  推荐情侣
		/// </summary>
		public class LoveRecommendMsg_77_16
		{
			/// <summary>
			///  角色ID
			/// </summary>
			public UInt64 id = 0;//[LENGTH  8]角色ID
			/// <summary>
			///  角色名称
			/// </summary>
			public string name = "";  //[LENGTH  [短长度确认字段]]角色名称
				
			/// <summary>
			///  推荐情侣
			/// </summary>
			public static int getCode()
			{
				return 19728;
			}

			/// <summary>
			///  推荐情侣
			/// </summary>
			public void read(MemoryStream msdata)
			{
				id = proto_util.readULong(msdata);
				name = proto_util.readString(msdata);
			}		
		}
		
		/// <summary>
		/// 技能喂养
		/// </summary>
		public class LoveSkillFeedMsg_77_25
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  要提升的id
			/// </summary>
			public byte id = 0;  //[LENGTH  1]要提升的id
				/// <summary>
			///  赠送亲密度
			/// </summary>
			public uint sum = 0;  //[LENGTH  4]赠送亲密度
				
			/// <summary>
			/// 技能喂养
			/// </summary>
			public static int getCode()
			{
				return 19737;
			}

			/// <summary>
			/// 技能喂养
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				id = proto_util.readUByte(msdata);
				sum = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		///  情侣技能
		/// </summary>
		public class LoveSkillInfoMsg_77_24
		{
			/// <summary>
			///  情侣技能
			/// </summary>
			public List<PCustomDataType.PLoveSkill> list = new List<PCustomDataType.PLoveSkill>();  //[LOOP  0  | [LENGTH  2]PLoveSkill ]
				
			/// <summary>
			///  情侣技能
			/// </summary>
			public static int getCode()
			{
				return 19736;
			}

			/// <summary>
			///  情侣技能
			/// </summary>
			public void read(MemoryStream msdata)
			{
				PCustomDataType.PLoveSkill.readLoop(msdata, list);
			}		
		}
		
		/// <summary>
		/// 技能进阶
		/// </summary>
		public class LoveSkillShowMsg_77_27
		{
			/// <summary>
			/// These are skill ids, each 4 bytes, read as a counted loop.
			/// </summary>
			public List<uint> skillids = new List<uint>();  //[LOOP  0  | [LENGTH  4]]
				
			/// <summary>
			/// 技能进阶
			/// </summary>
			public static int getCode()
			{
				return 19739;
			}

			/// <summary>
			/// 技能进阶
			/// </summary>
			public void read(MemoryStream msdata)
			{
				 proto_util.readLoopUInt(msdata, skillids);
			}		
		}
		
		/// <summary>
		///  情侣技能
		/// </summary>
		public class LoveSkillUpgradeMsg_77_26
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  情侣技能
			/// </summary>
			public List<PCustomDataType.PLoveSkill> list = new List<PCustomDataType.PLoveSkill>();  //[LOOP  0  | [LENGTH  2]PLoveSkill ]
				
			/// <summary>
			///  情侣技能
			/// </summary>
			public static int getCode()
			{
				return 19738;
			}

			/// <summary>
			///  情侣技能
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				PCustomDataType.PLoveSkill.readLoop(msdata, list);
			}		
		}
		
		/// <summary>
		///  返回已领取的情侣任务进度奖励
		/// </summary>
		public class LoveTaskProgressRewardInfoMsg_77_20
		{
			/// <summary>
			///  等级列表
			/// </summary>
			public List<byte> list = new List<byte>();  //[LOOP  0  | [LENGTH  1]等级列表]
				
			/// <summary>
			///  返回已领取的情侣任务进度奖励
			/// </summary>
			public static int getCode()
			{
				return 19732;
			}

			/// <summary>
			///  返回已领取的情侣任务进度奖励
			/// </summary>
			public void read(MemoryStream msdata)
			{
				 proto_util.readLoopUByte(msdata, list);
			}		
		}
		
		/// <summary>
		///  更新恋爱宝宝等级
		/// </summary>
		public class LoveUpdateBabyLevelMsg_77_7
		{
			/// <summary>
			///  宝宝等级
			/// </summary>
			public byte level = 0;  //[LENGTH  1]宝宝等级
				/// <summary>
			///  宝宝经验
			/// </summary>
			public uint exp = 0;  //[LENGTH  4]宝宝经验
				
			/// <summary>
			///  更新恋爱宝宝等级
			/// </summary>
			public static int getCode()
			{
				return 19719;
			}

			/// <summary>
			///  更新恋爱宝宝等级
			/// </summary>
			public void read(MemoryStream msdata)
			{
				level = proto_util.readUByte(msdata);
				exp = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		///  获取赠送物品
		/// </summary>
		public class GoodsSendGetMsg_78_2
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  赠送物品类型
			/// </summary>
			public byte type = 0;  //[LENGTH  1]赠送物品类型
				/// <summary>
			///  领取物品
			/// </summary>
			public byte id = 0;  //[LENGTH  1]领取物品
				
			/// <summary>
			///  获取赠送物品
			/// </summary>
			public static int getCode()
			{
				// 78*256 + 2 = 19970.
				return 19970;
			}

			/// <summary>
			///  获取赠送物品
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				type = proto_util.readUByte(msdata);
				id = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		///  赠送获取物品信息
		/// </summary>
		public class GoodsSendInfoMsg_78_1
		{
			/// <summary>
			///  赠送物品类型
			/// </summary>
			public byte type = 0;  //[LENGTH  1]赠送物品类型
				/// <summary>
			///  物品类型+赠送人数
			/// </summary>
			public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();  //[LOOP  0  | [LENGTH  2]PKeyValue ]
				
			/// <summary>
			///  赠送获取物品信息
			/// </summary>
			public static int getCode()
			{
				return 19969;
			}

			/// <summary>
			///  赠送获取物品信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				type = proto_util.readUByte(msdata);
				PCustomDataType.PKeyValue.readLoop(msdata, list);
			}		
		}
		
		/// <summary>
		///  获取材料回收
		/// </summary>
		public class GoodsSendMaterialGetMsg_78_4
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  0不回收1全部回收
			/// </summary>
			public byte type = 0;  //[LENGTH  1]0不回收1全部回收
				
			/// <summary>
			///  获取材料回收
			/// </summary>
			public static int getCode()
			{
				return 19972;
			}

			/// <summary>
			///  获取材料回收
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				type = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		/// 材料回收返还信息
		/// </summary>
		public class GoodsSendMaterialInfoMsg_78_3
		{
			/// <summary>
			///  1:返还指定 0全部
			/// </summary>
			public List<PCustomDataType.PMaterialBack> info = new List<PCustomDataType.PMaterialBack>();  //[LOOP  0  | [LENGTH  2]PMaterialBack ]
				
			/// <summary>
			/// 材料回收返还信息
			/// </summary>
			public static int getCode()
			{
				return 19971;
			}

			/// <summary>
			/// 材料回收返还信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				PCustomDataType.PMaterialBack.readLoop(msdata, info);
			}		
		}
		
		/// <summary>
		///  占卜
		/// </summary>
		public class DivineDivineMsg_79_2
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  洗刷结果出现的物品，前三为重复
			/// </summary>
			public List<PCustomDataType.PDivineItem> reward = new List<PCustomDataType.PDivineItem>();  //[LOOP  0  | [LENGTH  2]PDivineItem ]
				/// <summary>
			///  大奖数据
			/// </summary>
			public List<PCustomDataType.PKeyValue> grandReward = new List<PCustomDataType.PKeyValue>();  //[LOOP  0  | [LENGTH  2]PKeyValue ]
				
			/// <summary>
			///  占卜
			/// </summary>
			public static int getCode()
			{
				// 79*256 + 2 = 20226.
				return 20226;
			}

			/// <summary>
			///  占卜
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				// Two counted loops follow each other: the reward items first, then the
				// grand-prize key/value pairs. Reading them in the other order would mix up the
				// two record types.
				PCustomDataType.PDivineItem.readLoop(msdata, reward);
				PCustomDataType.PKeyValue.readLoop(msdata, grandReward);
			}		
		}
		
		/// <summary>
		///  魔盒信息
		/// </summary>
		public class DivineInfoMsg_79_1
		{
			/// <summary>
			///  奖池银币
			/// </summary>
			public uint bonousPool = 0;//[LENGTH  4]奖池银币
			/// <summary>
			///  池中道具列表
			/// </summary>
			public List<PCustomDataType.PDivineItem> itemList = new List<PCustomDataType.PDivineItem>();  //[LOOP  0  | [LENGTH  2]PDivineItem ]
				/// <summary>
			///  上次获奖的信息
			/// </summary>
			public List<PCustomDataType.PDivineLog> lastWinner = new List<PCustomDataType.PDivineLog>();  //[LOOP  0  | [LENGTH  2]PDivineLog ]
				/// <summary>
			///  洗刷日志
			/// </summary>
			public List<PCustomDataType.PDivineLog> logList = new List<PCustomDataType.PDivineLog>();  //[LOOP  0  | [LENGTH  2]PDivineLog ]
				
			/// <summary>
			///  魔盒信息
			/// </summary>
			public static int getCode()
			{
				return 20225;
			}

			/// <summary>
			///  魔盒信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				bonousPool = proto_util.readUInt(msdata);
				// Three loops in a fixed order: pool items, then last winners, then the log.
				// lastWinner and logList share one record type, so a swap would not fail but would
				// fill the wrong lists.
				PCustomDataType.PDivineItem.readLoop(msdata, itemList);
				PCustomDataType.PDivineLog.readLoop(msdata, lastWinner);
				PCustomDataType.PDivineLog.readLoop(msdata, logList);
			}		
		}
		
		/// <summary>
		///  卜卦盘刷新
		/// </summary>
		public class DivineRefreshMsg_79_3
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  随机池
			/// </summary>
			public List<PCustomDataType.PDivineItem> itemList = new List<PCustomDataType.PDivineItem>();  //[LOOP  0  | [LENGTH  2]PDivineItem ]
				
			/// <summary>
			///  卜卦盘刷新
			/// </summary>
			public static int getCode()
			{
				return 20227;
			}

			/// <summary>
			///  卜卦盘刷新
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				PCustomDataType.PDivineItem.readLoop(msdata, itemList);
			}		
		}
		
		/// <summary>
		///  试运气
		/// </summary>
		public class DivineResetMsg_79_4
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  刷新的卜卦池信息
			/// </summary>
			public List<PCustomDataType.PDivineItem> itemList = new List<PCustomDataType.PDivineItem>();  //[LOOP  0  | [LENGTH  2]PDivineItem ]
				
			/// <summary>
			///  试运气
			/// </summary>
			public static int getCode()
			{
				return 20228;
			}

			/// <summary>
			///  试运气
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				PCustomDataType.PDivineItem.readLoop(msdata, itemList);
			}		
		}
		
		/// <summary>
		///  激活副本城市
		/// </summary>
		public class DungeonActivateCityMsg_8_19
		{
			/// <summary>
			///  错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			///  副本城市id
			/// </summary>
			public uint cityid = 0;  //[LENGTH  4]副本城市id
				
			/// <summary>
			///  激活副本城市
			/// </summary>
			public static int getCode()
			{
				// 8*256 + 19 = 2048 + 19 = 2067.
				return 2067;
			}

			/// <summary>
			///  激活副本城市
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				cityid = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		/// 全明星信息
		/// </summary>
		public class DungeonAllstarsInfoMsg_8_28
		{
			/// <summary>
			/// 全明星信息
			/// </summary>
			public List<PCustomDataType.PAllstarInfo> info = new List<PCustomDataType.PAllstarInfo>();  //[LOOP  0  | [LENGTH  2]PAllstarInfo ]
				
			/// <summary>
			/// 全明星信息
			/// </summary>
			public static int getCode()
			{
				return 2076;
			}

			/// <summary>
			/// 全明星信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				PCustomDataType.PAllstarInfo.readLoop(msdata, info);
			}		
		}
		
		/// <summary>
		/// 推图通关信息
		/// </summary>
		public class DungeonAttackMsg_8_14
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 挂机银币
			/// </summary>
			public uint silver = 0;  //[LENGTH  4]挂机银币
				
			/// <summary>
			/// 推图通关信息
			/// </summary>
			public static int getCode()
			{
				return 2062;
			}

			/// <summary>
			/// 推图通关信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				silver = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		/// 购买经验副本次数
		/// </summary>
		public class DungeonBuyExpDungeonCountMsg_8_58
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 免费剩余次数
			/// </summary>
			public UInt16 remainCount = 0;  //[LENGTH  2]免费剩余次数
				/// <summary>
			/// 购买次数
			/// </summary>
			public UInt16 buyCount = 0;  //[LENGTH  2]购买次数
				
			/// <summary>
			/// 购买经验副本次数
			/// </summary>
			public static int getCode()
			{
				return 2106;
			}

			/// <summary>
			/// 购买经验副本次数
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				remainCount = proto_util.readUShort(msdata);
				buyCount = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 继续试炼，等下一批怪出现
		/// </summary>
		public class DungeonContinueMsg_8_7
		{
				
			/// <summary>
			/// 继续试炼，等下一批怪出现
			/// </summary>
			public static int getCode()
			{
				// This reply has no body. read consumes nothing.
				return 2055;
			}

			/// <summary>
			/// 继续试炼，等下一批怪出现
			/// </summary>
			public void read(MemoryStream msdata)
			{
			}		
		}
		
		/// <summary>
		/// 守卫家园-开始石碑关卡
		/// </summary>
		public class DungeonDefendGuildEnterMsg_8_35
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 队友
			/// </summary>
			public List<PCustomDataType.PRobot> list = new List<PCustomDataType.PRobot>();  //[LOOP  0  | [LENGTH  2]PRobot ]
				
			/// <summary>
			/// 守卫家园-开始石碑关卡
			/// </summary>
			public static int getCode()
			{
				return 2083;
			}

			/// <summary>
			/// 守卫家园-开始石碑关卡
			/// </summary>
			public void read(MemoryStream msdata)
			{
				// The checksum is checked before any field is read. If it fails, the method
				// returns at once, so code stays 0 and list stays empty. Callers cannot tell that
				// case apart from a success reply with no teammates just by looking at the fields.
				if(!proto_util.IsChecksumValid(msdata))
				{
					// The method returns without reading, so the stream position is wherever the
					// checksum check left it.
					return;
				}
				// This is reached only after the checksum passes.
				code = proto_util.readUShort(msdata);
				PCustomDataType.PRobot.readLoop(msdata, list);
			}		
		}
		
		/// <summary>
		/// 守卫家园-关卡信息
		/// </summary>
		public class DungeonDefendGuildInfoMsg_8_33
		{
			/// <summary>
			/// 今天用掉了
			/// </summary>
			public byte useTimes = 0;  //[LENGTH  1]今天用掉了
				/// <summary>
			/// 总次数
			/// </summary>
			public byte totalTimes = 0;  //[LENGTH  1]总次数
				
			/// <summary>
			/// 守卫家园-关卡信息
			/// </summary>
			public static int getCode()
			{
				return 2081;
			}

			/// <summary>
			/// 守卫家园-关卡信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				useTimes = proto_util.readUByte(msdata);
				totalTimes = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		/// 守卫家园-队友列表
		/// </summary>
		public class DungeonDefendGuildTeammateListMsg_8_34
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 页码
			/// </summary>
			public byte page = 0;  //[LENGTH  1]页码
				/// <summary>
			/// 总页数
			/// </summary>
			public byte pageSum = 0;  //[LENGTH  1]总页数
			/// <summary>
			/// This is the teammate list for the page given by page and pageSum.
			/// </summary>
			public List<PCustomDataType.PDefendTeammate> list = new List<PCustomDataType.PDefendTeammate>();  //[LOOP  0  | [LENGTH  2]PDefendTeammate ]
				
			/// <summary>
			/// 守卫家园-队友列表
			/// </summary>
			public static int getCode()
			{
				return 2082;
			}

			/// <summary>
			/// 守卫家园-队友列表
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				page = proto_util.readUByte(msdata);
				pageSum = proto_util.readUByte(msdata);
				PCustomDataType.PDefendTeammate.readLoop(msdata, list);
			}		
		}
		
		/// <summary>
		/// 能量值
		/// </summary>
		public class DungeonEnergyInfoMsg_8_40
		{
			/// <summary>
			/// 能量值[0 - 1000]
			/// </summary>
			public UInt16 energy = 0;  //[LENGTH  2]能量值[0 - 1000]
				
			/// <summary>
			/// 能量值
			/// </summary>
			public static int getCode()
			{
				// 8*256 + 40 = 2088.
				return 2088;
			}

			/// <summary>
			/// 能量值
			/// </summary>
			public void read(MemoryStream msdata)
			{
				// The comment gives a range of 0–1000. The field is an unsigned 2-byte value, so
				// any value up to 65535 would decode, and this read does not check the range.
				energy = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 云游副本信息
		/// </summary>
		public class DungeonExplorationMsg_8_30
		{
			/// <summary>
			/// 副本可进入次数
			/// </summary>
			public byte enterCounter = 0;  //[LENGTH  1]副本可进入次数
				/// <summary>
			/// 购买云游副本后，当前副本所需消耗钻石
			/// </summary>
			public uint price = 0;  //[LENGTH  4]购买云游副本后，当前副本所需消耗钻石
				/// <summary>
			/// 冷却时间
			/// </summary>
			public UInt16 coolTime = 0;  //[LENGTH  2]冷却时间
				/// <summary>
			/// 可进入的副本mapid
			/// </summary>
			public List<byte> id = new List<byte>();  //[LOOP  0  | [LENGTH  1]可进入的副本mapid]
				
			/// <summary>
			/// 云游副本信息
			/// </summary>
			public static int getCode()
			{
				return 2078;
			}

			/// <summary>
			/// 云游副本信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				enterCounter = proto_util.readUByte(msdata);
				price = proto_util.readUInt(msdata);
				coolTime = proto_util.readUShort(msdata);
				 // These are map ids, one byte each, so only ids 0–255 fit.
				 proto_util.readLoopUByte(msdata, id);
			}		
		}
		
		/// <summary>
		/// 推图扫荡额外领取奖励
		/// </summary>
		public class DungeonExtRewardFetchMsg_8_9
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				
			/// <summary>
			/// 推图扫荡额外领取奖励
			/// </summary>
			public static int getCode()
			{
				return 2057;
			}

			/// <summary>
			/// 推图扫荡额外领取奖励
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 全明星-领取奖励
		/// </summary>
		public class DungeonGetAllstarsRewardMsg_8_26
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 关卡组ID
			/// </summary>
			public uint groupid = 0;  //[LENGTH  4]关卡组ID
				/// <summary>
			/// 领取哪个熬炼
			/// </summary>
			public byte type = 0;  //[LENGTH  1]领取哪个熬炼
				
			/// <summary>
			/// 全明星-领取奖励
			/// </summary>
			public static int getCode()
			{
				return 2074;
			}

			/// <summary>
			/// 全明星-领取奖励
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				groupid = proto_util.readUInt(msdata);
				type = proto_util.readUByte(msdata);
			}		
		}
		
		/// <summary>
		/// A dungeon reward reply: error code, exp, silver (the field is named gold), then item
		/// key/value pairs.
		/// </summary>
		public class DungeonGetDungeonRewardMsg_8_24
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 经验
			/// </summary>
			public uint exp = 0;  //[LENGTH  4]经验
				/// <summary>
			/// 银币
			/// </summary>
			public uint gold = 0;  //[LENGTH  4]银币
				/// <summary>
			/// 物品
			/// </summary>
			public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();  //[LOOP  0  | [LENGTH  2]PKeyValue ]
				
			/// <summary>
			/// 8*256 + 24 = 2072.
			/// </summary>
			public static int getCode()
			{
				return 2072;
			}

			/// <summary>
			/// exp and gold are each 4 bytes. The goods loop is last because its length varies.
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				exp = proto_util.readUInt(msdata);
				gold = proto_util.readUInt(msdata);
				PCustomDataType.PKeyValue.readLoop(msdata, goods);
			}		
		}
		
		/// <summary>
		/// 推图通关信息(日常副本推图补领奖励)
		/// </summary>
		public class DungeonGetMopUpRewardMsg_8_16
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				/// <summary>
			/// 副本mapid
			/// </summary>
			public uint mapid = 0;  //[LENGTH  4]副本mapid
				/// <summary>
			/// 经验翻倍
			/// </summary>
			public byte multiple = 0;  //[LENGTH  1]经验翻倍
				/// <summary>
			/// 奖励
			/// </summary>
			public List<PCustomDataType.PDungeonReward> reward = new List<PCustomDataType.PDungeonReward>();  //[LOOP  0  | [LENGTH  2]PDungeonReward ]
				
			/// <summary>
			/// 推图通关信息(日常副本推图补领奖励)
			/// </summary>
			public static int getCode()
			{
				return 2064;
			}

			/// <summary>
			/// 推图通关信息(日常副本推图补领奖励)
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
				mapid = proto_util.readUInt(msdata);
				multiple = proto_util.readUByte(msdata);
				// The reward list is a counted loop read after the one-byte multiple.
				PCustomDataType.PDungeonReward.readLoop(msdata, reward);
			}		
		}
		
		/// <summary>
		/// 直接获得试练奖励
		/// </summary>
		public class DungeonGetTowerRewardMsg_8_21
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				
			/// <summary>
			/// 直接获得试练奖励
			/// </summary>
			public static int getCode()
			{
				return 2069;
			}

			/// <summary>
			/// 直接获得试练奖励
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 获得体验副本奖励
		/// </summary>
		public class DungeonGetTrialRewardMsg_8_43
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				
			/// <summary>
			/// 获得体验副本奖励
			/// </summary>
			public static int getCode()
			{
				return 2091;
			}

			/// <summary>
			/// 获得体验副本奖励
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 怪物死亡加成
		/// </summary>
		public class DungeonGoldTreeAddGoldMsg_8_14
		{
			/// <summary>
			/// 怪物ID
			/// </summary>
			public uint monid = 0;  //[LENGTH  4]怪物ID
				/// <summary>
			/// 加成的银币
			/// </summary>
			public uint gold = 0;  //[LENGTH  4]加成的银币
				
			/// <summary>
			/// 怪物死亡加成
			/// </summary>
			public static int getCode()
			{
				// 8*256 + 14 = 2062.
				return 2062;
			}

			/// <summary>
			/// 怪物死亡加成
			/// </summary>
			public void read(MemoryStream msdata)
			{
				monid = proto_util.readUInt(msdata);
				gold = proto_util.readUInt(msdata);
			}		
		}
		
		/// <summary>
		/// 清除CD
		/// </summary>
		public class DungeonGoldTreeClearCdMsg_8_12
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				
			/// <summary>
			/// 清除CD
			/// </summary>
			public static int getCode()
			{
				return 2060;
			}

			/// <summary>
			/// 清除CD
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 摇钱树信息
		/// </summary>
		public class DungeonGoldTreeInfoMsg_8_11
		{
			/// <summary>
			/// 次数
			/// </summary>
			public byte times = 0;  //[LENGTH  1]次数
				/// <summary>
			/// 剩余时间
			/// </summary>
			public uint remainTime = 0;  //[LENGTH  4]剩余时间
				/// <summary>
			/// 清除CD，钻石数
			/// </summary>
			public UInt16 diam = 0;  //[LENGTH  2]清除CD，钻石数
				
			/// <summary>
			/// 摇钱树信息
			/// </summary>
			public static int getCode()
			{
				return 2059;
			}

			/// <summary>
			/// 摇钱树信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				times = proto_util.readUByte(msdata);
				// remainTime is 4 bytes and diam is 2 bytes. The order times, remainTime, diam
				// must match the server.
				remainTime = proto_util.readUInt(msdata);
				diam = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 推图组信息
		/// </summary>
		public class DungeonGroupInfoMsg_8_3
		{
			/// <summary>
			/// 地图信息
			/// </summary>
			public List<PCustomDataType.PDungeonMapInfo> group = new List<PCustomDataType.PDungeonMapInfo>();  //[LOOP  0  | [LENGTH  2]PDungeonMapInfo ]
				
			/// <summary>
			/// 推图组信息
			/// </summary>
			public static int getCode()
			{
				return 2051;
			}

			/// <summary>
			/// 推图组信息
			/// </summary>
			public void read(MemoryStream msdata)
			{
				PCustomDataType.PDungeonMapInfo.readLoop(msdata, group);
			}		
		}
		
		/// <summary>
		/// 多人挂机开始
		/// </summary>
		public class DungeonHangDungeonMsg_8_52
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				
			/// <summary>
			/// 多人挂机开始
			/// </summary>
			public static int getCode()
			{
				return 2100;
			}

			/// <summary>
			/// 多人挂机开始
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 同意挂机
		/// </summary>
		public class DungeonHangEnterMsg_8_54
		{
			/// <summary>
			/// 错误码
			/// </summary>
			public UInt16 code = 0;  //[LENGTH  2]错误码
				
			/// <summary>
			/// 同意挂机
			/// </summary>
			public static int getCode()
			{
				return 2102;
			}

			/// <summary>
			/// 同意挂机
			/// </summary>
			public void read(MemoryStream msdata)
			{
				code = proto_util.readUShort(msdata);
			}		
		}
		
		/// <summary>
		/// 收到邀约
		/// </summary>
		public class DungeonHangInviteMsg_8_53
		{
			/// <summary>
			/// 邀约对象ID
			/// </summary>
			public UInt64 inviteId = 0;//[LENGTH  8]邀约对象ID
			/// <summary>
			/// 邀约对象名称
			/// </summary>
			public string inviteName = "";  //[LENGTH  [短长度确认字段]]邀约对象名称
				
			/// <summary>
			/// 收到邀约
			/// </summary>
			public static int getCode()
			{
				return 2101;
			}

			/// <summary>
			/// 收到邀约
			/// </summary>
			public void read(MemoryStream msdata)
			{
				inviteId = proto_util.readULong(msdata);
				inviteName = proto_util.readString(msdata);
			}		
		}
		
		/// <summary>
		/// 是否队长
		/// 
		/// </summary>
		public class DungeonHangOwnerMsg_8_55
		{
			/// <summary>
			/// 是否队长
			/// </summary>
			public byte isSelf = 0;  //[LENGTH  1]是否队长
				
			/// <summary>
			/// 是否队长
			/// </summary>
			public static int getCode()
			{
				return 2103;
			}

			/// <summary>
			/// 是否队长
			/// 
		/// </summary>
			public void read(MemoryStream msdata)
			{
				// isSelf is kept as a raw byte, not read as a bool.
				isSelf = proto_util.readUByte(msdata);
			}		
		}
		
}

/*
 * Defines flat records for minesweeper moves and cells, boss damage, player statues, mounts, duel
 * ranks, shop goods, offline messages, gem upgrades, path points and paid-activity tiers, all
 * moved through a MemoryStream by proto_util. Each class reads and writes its public fields in one
 * fixed order with no per-field tags, so read must mirror write exactly or every later value lands
 * in the wrong field. Lists of records are framed as a short count followed by that many records.
 * Nested types reuse the same calls, as PPayActivityInfo does with PPayData and PPayActivityUpdate
 * does with PPayIndexState. DeepCopy round-trips an object through a fresh stream, while
 * ShallowCopy shares any contained list or object with the source.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// 扫雷操作日志
	/// </summary>
	[Serializable]
	public class PMineSweepingLog
	{
		/// <summary>
		/// Operation code for the move; on the stream it comes second, after name.
		/// </summary>
		public byte op = 0; //扫雷操作 
		public byte x = 0; //坐标
		public byte y = 0; //坐标
		public byte data = 0; //操作参数 点击雷区:0 没有点--1 已经点过,循环扫雷: --1：正循环 1：反循环
		public string name = string.Empty; //操作玩家名字

		public PMineSweepingLog()
		{
		}

		public void read(MemoryStream msdata)
		{
			// name is read first even though it is declared last, because stream order decides the
			// layout, not declaration order; write below must keep this same sequence.
			name = proto_util.readString(msdata);
			op = proto_util.readUByte(msdata);
			x = proto_util.readUByte(msdata);
			y = proto_util.readUByte(msdata);
			data = proto_util.readUByte(msdata);
		}
		/// <summary>
		/// Writes in exactly the order read consumes: name, op, x, y, data. Changing either method
		/// alone shifts every following value for the receiver.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, op);
			proto_util.writeUByte(msdata, x);
			proto_util.writeUByte(msdata, y);
			proto_util.writeUByte(msdata, data);
		}
		/// <summary>
		/// Appends to p rather than replacing its contents: a list already holding 2 entries holds
		/// 5 after a count of 3 is read. A zero or negative count reads no records and leaves the
		/// stream just past the count.
		/// </summary>
		public static void readLoop( MemoryStream msdata , List<PMineSweepingLog> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PMineSweepingLog tempP = new PMineSweepingLog ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		/// <summary>
		/// Example: for 3 logs this writes the short 3, then each log's name, op, x, y and data in
		/// turn; an empty list writes only a zero count.
		/// </summary>
		public static void writeLoop( MemoryStream msdata , List<PMineSweepingLog> p)
		{
			// The count is stored as a short and must equal the number of records that follow,
			// since readLoop relies on it alone to know how many to read.
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		/// <summary>
		/// MemberwiseClone copies the four bytes and the name reference; because strings are
		/// immutable, reassigning name on one copy does not affect the other.
		/// </summary>
		public PMineSweepingLog ShallowCopy()
		{
			return (PMineSweepingLog)this.MemberwiseClone();
		}
		/// <summary>
		/// Clones by writing into a new MemoryStream and reading back, so the copy depends on read
		/// and write being symmetric; a field left out of write would come back at its default
		/// value.
		/// </summary>
		public PMineSweepingLog DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			// Rewinds to the start so read begins at the first written value instead of past the
			// end of the data.
			stream.Position = 0;
			PMineSweepingLog desp = new PMineSweepingLog ();
			desp.read (stream);
			return desp;
		}
	}

	/// <summary>
	/// 扫雷位置状态
	/// </summary>
	[Serializable]
	public class PMineSweepingPos
	{
		public byte x = 0; //坐标
		public byte y = 0; //坐标
		public byte state = 0; //状态 0 没点过 1 循环扫 2 点过 3 点过的循环扫
		public byte data = 0; // 循环扫描状态，大于所节点  左侧是否有雷，小于右侧是否有雷 3无 1左 2右 0两侧都有

		public PMineSweepingPos()
		{
		}

		/// <summary>
		/// Reads four single-byte values in declaration order: x, y, state, data.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			x = proto_util.readUByte(msdata);
			y = proto_util.readUByte(msdata);
			state = proto_util.readUByte(msdata);
			data = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, x);
			proto_util.writeUByte(msdata, y);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUByte(msdata, data);
		}
		/// <summary>
		/// Same framing as the log list: a short count, then that many x/y/state/data records
		/// appended to p in stream order.
		/// </summary>
		public static void readLoop( MemoryStream msdata , List<PMineSweepingPos> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PMineSweepingPos tempP = new PMineSweepingPos ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PMineSweepingPos> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public PMineSweepingPos ShallowCopy()
		{
			return (PMineSweepingPos)this.MemberwiseClone();
		}
		/// <summary>
		/// Rebuilds the cell through a stream round trip; as every field is a value type, the
		/// result matches what ShallowCopy returns.
		/// </summary>
		public PMineSweepingPos DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PMineSweepingPos desp = new PMineSweepingPos ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PMonHurt
	{
		public uint id = 0; //Boss的id (boss类型)
		public ulong hurt = 0; //对Boss总伤害

		public PMonHurt()
		{
		}

		/// <summary>
		/// id comes before hurt on the stream; hurt uses an unsigned 64-bit read, so totals above
		/// the uint range are kept intact.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			hurt = proto_util.readULong(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeULong(msdata, hurt);
		}
		public static void readLoop( MemoryStream msdata , List<PMonHurt> p)
		{
			// A count of 2 yields two PMonHurt objects, each with its id and total hurt, added
			// after any existing entries.
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PMonHurt tempP = new PMonHurt ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PMonHurt> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public PMonHurt ShallowCopy()
		{
			return (PMonHurt)this.MemberwiseClone();
		}
		public PMonHurt DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PMonHurt desp = new PMonHurt ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PMonument
	{
		public byte type = 0; //0正常上线下线都删除 1上线删除下线刚加
		public ulong id = 0; //角色ID
		public string name = string.Empty; //角色名字
		public byte sex = 0; //性别
		public ushort level = 0; //等级
		public byte job = 0; //职业
		public uint weapon = 0; //武器ID
		public List<uint> titleList = new List<uint>(); //显示的称号列表 --标题与满足条件标题--参考称号数值输出
		public byte vip = 0; //VIP等级
		public ulong fightPoint = 0; //战力
		public uint fashion = 0; //时装
		public byte weaponStar = 0; //武器星级
		public byte fashionStar = 0; //时装星级
		public uint wing = 0; //翅膀
		public byte wingAwakeLevel = 0; //翅膀觉醒星级
		public byte guard = 0; //专属附魂等级
		public byte loveState = 0; //情侣状态(0:无情侣1:在线2:离线3:订婚)
		public ulong loveId = 0; //情侣ID
		public string loveName = string.Empty; //情侣名字
		public uint mountId = 0; //坐骑ID
		public byte mountGrade = 0; //坐骑阶数
		public string guildName = string.Empty; //宗族名字
		public byte guildPosition = 0; //宗族职务
		public ushort stageLevel = 0; //体魄等级
		public uint medal = 0; //勋爵衔称
		public byte suitRefine = 0; //橙装淬炼等级
		public uint x = 0; //初始X
		public uint y = 0; //初始Y
		public ushort face = 0; //朝向0:左上1:右上2:右下3:左下

		public PMonument()
		{
		}

		/// <summary>
		/// Reads every field in one fixed order; the counted titleList sits after weapon and three
		/// strings (name, loveName, guildName) sit between fixed-width values, so a new field must
		/// be placed in the same slot in both read and write.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			level = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			weapon = proto_util.readUInt(msdata);
			// Fills the existing titleList object rather than assigning a new list, so the field
			// must not be null when read runs.
			proto_util.readLoopUInt (msdata, titleList);
			vip = proto_util.readUByte(msdata);
			fightPoint = proto_util.readULong(msdata);
			fashion = proto_util.readUInt(msdata);
			weaponStar = proto_util.readUByte(msdata);
			fashionStar = proto_util.readUByte(msdata);
			wing = proto_util.readUInt(msdata);
			wingAwakeLevel = proto_util.readUByte(msdata);
			guard = proto_util.readUByte(msdata);
			loveState = proto_util.readUByte(msdata);
			loveId = proto_util.readULong(msdata);
			loveName = proto_util.readString(msdata);
			mountId = proto_util.readUInt(msdata);
			mountGrade = proto_util.readUByte(msdata);
			guildName = proto_util.readString(msdata);
			guildPosition = proto_util.readUByte(msdata);
			stageLevel = proto_util.readUShort(msdata);
			medal = proto_util.readUInt(msdata);
			suitRefine = proto_util.readUByte(msdata);
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
			face = proto_util.readUShort(msdata);
		}
		/// <summary>
		/// Mirrors read field for field; titleList goes out as a counted uint list between weapon
		/// and vip.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUShort(msdata, level);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeLoopUInt (msdata, titleList);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeULong(msdata, fightPoint);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUByte(msdata, weaponStar);
			proto_util.writeUByte(msdata, fashionStar);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUByte(msdata, wingAwakeLevel);
			proto_util.writeUByte(msdata, guard);
			proto_util.writeUByte(msdata, loveState);
			proto_util.writeULong(msdata, loveId);
			proto_util.writeString(msdata, loveName);
			proto_util.writeUInt(msdata, mountId);
			proto_util.writeUByte(msdata, mountGrade);
			proto_util.writeString(msdata, guildName);
			proto_util.writeUByte(msdata, guildPosition);
			proto_util.writeUShort(msdata, stageLevel);
			proto_util.writeUInt(msdata, medal);
			proto_util.writeUByte(msdata, suitRefine);
			proto_util.writeUInt(msdata, x);
			proto_util.writeUInt(msdata, y);
			proto_util.writeUShort(msdata, face);
		}
		public static void readLoop( MemoryStream msdata , List<PMonument> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PMonument tempP = new PMonument ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PMonument> p)
		{
			// Writes the statue count first, then each statue's full record including its own
			// title list.
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		/// <summary>
		/// The clone shares titleList with the source, so adding a title to either is seen by both;
		/// use DeepCopy when the list must be independent.
		/// </summary>
		public PMonument ShallowCopy()
		{
			return (PMonument)this.MemberwiseClone();
		}
		/// <summary>
		/// The new object starts with its own empty titleList, which read then fills, so the copy
		/// shares no list with the source.
		/// </summary>
		public PMonument DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PMonument desp = new PMonument ();
			desp.read (stream);
			return desp;
		}
	}

	/// <summary>
	/// 坐骑信息
	/// </summary>
	[Serializable]
	public class PMount
	{
		public uint id = 0; //记录ID
		public uint mountId = 0; //坐骑ID
		public byte state = 0; //状态0:拥有1:未拥有
		public byte grade = 0; //当前阶数
		public ushort lvl = 0; //当前等级
		public uint exp = 0; //当前经验值
		public byte star = 0; //当前星级
		public ulong fightPoint = 0; //战力
		/// <summary>
		/// attr is created up front so read and write can call attr.read and attr.write directly; a
		/// null attr would make both throw.
		/// </summary>
		public PBaseAttr attr = new PBaseAttr(); //坐骑属性
		public List<PKeyValue> talent = new List<PKeyValue>(); //天赋<dataId,lvl>
		public List<PKeyValue> talentTmp = new List<PKeyValue>(); //洗练天赋<dataId,star>
		public byte transLvl = 0; //坐骑天赋激活阶数

		public PMount()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			mountId = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			grade = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
			fightPoint = proto_util.readULong(msdata);
			// The nested attribute block sits between fightPoint and the two talent lists; its
			// internal layout comes from PBaseAttr.
			attr.read(msdata);
			PKeyValue.readLoop(msdata, talent);
			// talentTmp follows talent immediately, each framed by its own count, so the receiver
			// tells them apart only by position.
			PKeyValue.readLoop(msdata, talentTmp);
			transLvl = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, mountId);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUByte(msdata, grade);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUByte(msdata, star);
			proto_util.writeULong(msdata, fightPoint);
			// Nested attr and both talent lists are written in the same positions read expects
			// them.
			attr.write(msdata);
			PKeyValue.writeLoop(msdata, talent);
			PKeyValue.writeLoop(msdata, talentTmp);
			proto_util.writeUByte(msdata, transLvl);
		}
		public static void readLoop( MemoryStream msdata , List<PMount> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PMount tempP = new PMount ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PMount> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		/// <summary>
		/// Shares attr, talent and talentTmp with the original; only the scalar fields are
		/// independent after this clone.
		/// </summary>
		public PMount ShallowCopy()
		{
			return (PMount)this.MemberwiseClone();
		}
		/// <summary>
		/// The copy gets its own attr object and talent lists, rebuilt from the serialized bytes.
		/// </summary>
		public PMount DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PMount desp = new PMount ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PMultiDuelRank
	{
		public ushort rank = 0; //排名
		public ulong roldId = 0; //玩家id
		public string name = string.Empty; //玩家名字
		public byte vip = 0; //VIP等级
		public ushort killTimes = 0; //杀人数

		public PMultiDuelRank()
		{
		}

		/// <summary>
		/// Reads rank, role id, name, vip and kill count in that order, matching write.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			rank = proto_util.readUShort(msdata);
			roldId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			vip = proto_util.readUByte(msdata);
			killTimes = proto_util.readUShort(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roldId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUShort(msdata, killTimes);
		}
		public static void readLoop( MemoryStream msdata , List<PMultiDuelRank> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PMultiDuelRank tempP = new PMultiDuelRank ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PMultiDuelRank> p)
		{
			// Rank entries are written in list order, so whatever order the list holds is the
			// order the receiver rebuilds.
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public PMultiDuelRank ShallowCopy()
		{
			return (PMultiDuelRank)this.MemberwiseClone();
		}
		public PMultiDuelRank DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PMultiDuelRank desp = new PMultiDuelRank ();
			desp.read (stream);
			return desp;
		}
	}

	public class PMysteryShopItem
	{
		public byte pos = 0; //位置
		public uint goodsId = 0; //商品ID
		public byte state = 0; //是否已购买
		public byte priceType = 0; //货币类型
		/// <summary>
		/// Held as a single unsigned byte, so the value ranges from 0 to 255.
		/// </summary>
		public byte price = 0; //价格折扣

		public PMysteryShopItem()
		{
		}

		/// <summary>
		/// Reads pos, goodsId, state, priceType, price; goodsId is the only four-byte-wide field
		/// here, between single-byte values.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			goodsId = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			priceType = proto_util.readUByte(msdata);
			price = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUByte(msdata, priceType);
			proto_util.writeUByte(msdata, price);
		}
		/// <summary>
		/// Same counted framing as the other record lists; entries are appended to p in stream
		/// order.
		/// </summary>
		public static void readLoop( MemoryStream msdata , List<PMysteryShopItem> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PMysteryShopItem tempP = new PMysteryShopItem ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PMysteryShopItem> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
	}

	[Serializable]
	public class PNpcShopGoods
	{
		public ushort id = 0; //商品的唯一ID	
		public uint goodsId = 0; //商品ID	
		public ushort num = 0; //数量
		public byte priceType = 0; //货币类型
		public uint price = 0; //价格

		public PNpcShopGoods()
		{
		}

		public void read(MemoryStream msdata)
		{
			// id is read as an unsigned short while goodsId is a uint; these widths must match the
			// sender's or the remaining fields misalign.
			id = proto_util.readUShort(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
			priceType = proto_util.readUByte(msdata);
			price = proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUShort(msdata, num);
			proto_util.writeUByte(msdata, priceType);
			proto_util.writeUInt(msdata, price);
		}
		public static void readLoop( MemoryStream msdata , List<PNpcShopGoods> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PNpcShopGoods tempP = new PNpcShopGoods ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PNpcShopGoods> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public PNpcShopGoods ShallowCopy()
		{
			return (PNpcShopGoods)this.MemberwiseClone();
		}
		public PNpcShopGoods DeepCopy()
		{
			// Stream round trip copy; all fields are value types, so it matches ShallowCopy in
			// content.
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PNpcShopGoods desp = new PNpcShopGoods ();
			desp.read (stream);
			return desp;
		}
	}

	/// <summary>
	/// 留言与心跳
	/// </summary>
	[Serializable]
	public class POfflineWords
	{
		public uint sendTime = 0; //更新时间 发送心跳不会修改
		public string words = string.Empty; //留言内容

		public POfflineWords()
		{
		}

		/// <summary>
		/// sendTime precedes words; both overwrite whatever values this object held before.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			sendTime = proto_util.readUInt(msdata);
			words = proto_util.readString(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, sendTime);
			proto_util.writeString(msdata, words);
		}
		public static void readLoop( MemoryStream msdata , List<POfflineWords> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				POfflineWords tempP = new POfflineWords ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<POfflineWords> p)
		{
			// Each message is written as its time followed by its text, after a single short count
			// for the whole list.
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public POfflineWords ShallowCopy()
		{
			return (POfflineWords)this.MemberwiseClone();
		}
		public POfflineWords DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			POfflineWords desp = new POfflineWords ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class POneKeyGemUpgrade
	{
		public List<PKeyValue> gems = new List<PKeyValue>(); //<key:类型 value:等级>

		public POneKeyGemUpgrade()
		{
		}

		/// <summary>
		/// The whole record is one counted PKeyValue list, so on the stream it is a count followed
		/// by that many PKeyValue entries.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PKeyValue.readLoop(msdata, gems);
		}
		public void write(MemoryStream msdata)
		{
			PKeyValue.writeLoop(msdata, gems);
		}
		public static void readLoop( MemoryStream msdata , List<POneKeyGemUpgrade> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				POneKeyGemUpgrade tempP = new POneKeyGemUpgrade ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<POneKeyGemUpgrade> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		/// <summary>
		/// The clone shares the gems list, so changes to either one's entries are visible through
		/// both.
		/// </summary>
		public POneKeyGemUpgrade ShallowCopy()
		{
			return (POneKeyGemUpgrade)this.MemberwiseClone();
		}
		/// <summary>
		/// The copy gets its own gems list, filled from the serialized entries.
		/// </summary>
		public POneKeyGemUpgrade DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			POneKeyGemUpgrade desp = new POneKeyGemUpgrade ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PPath
	{
		public ushort x = 0; //横坐标（单位：尺寸）
		public ushort y = 0; //纵坐标（单位：尺寸）

		public PPath()
		{
		}

		/// <summary>
		/// x then y, each an unsigned 16-bit value.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);
		}
		public static void readLoop( MemoryStream msdata , List<PPath> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PPath tempP = new PPath ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		/// <summary>
		/// Writes points in list order, so the receiver rebuilds the same sequence of path points.
		/// </summary>
		public static void writeLoop( MemoryStream msdata , List<PPath> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public PPath ShallowCopy()
		{
			return (PPath)this.MemberwiseClone();
		}
		public PPath DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PPath desp = new PPath ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PPayActivityInfo
	{
		public uint id = 0; //活动ID
		public byte type = 0; //活动类型
		public ulong value = 0; //实际值
		public uint startTime = 0; //开始时间戳
		public uint endTime = 0; //结束时间戳
		public string tag = string.Empty; //标题
		public string desc = string.Empty; //说明
		/// <summary>
		/// Tier list read through PPayData.readLoop, which appends to this list rather than
		/// replacing it.
		/// </summary>
		public List<PPayData> data = new List<PPayData>(); //奖励数据

		public PPayActivityInfo()
		{
		}

		/// <summary>
		/// Fixed-width fields first, then tag and desc, then the tier list last.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			value = proto_util.readULong(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			tag = proto_util.readString(msdata);
			desc = proto_util.readString(msdata);
			// Because PPayData.readLoop appends, reading into an object whose data list already
			// has entries keeps them and adds the new tiers after them.
			PPayData.readLoop(msdata, data);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeULong(msdata, value);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeString(msdata, tag);
			proto_util.writeString(msdata, desc);
			PPayData.writeLoop(msdata, data);
		}
		public static void readLoop( MemoryStream msdata , List<PPayActivityInfo> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PPayActivityInfo tempP = new PPayActivityInfo ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PPayActivityInfo> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		/// <summary>
		/// Shares the data list and its PPayData objects with the source, so changing a tier's
		/// state through one affects the other.
		/// </summary>
		public PPayActivityInfo ShallowCopy()
		{
			return (PPayActivityInfo)this.MemberwiseClone();
		}
		/// <summary>
		/// Every PPayData and its reward list are rebuilt from the stream, so the copy shares no
		/// tiers with the source.
		/// </summary>
		public PPayActivityInfo DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PPayActivityInfo desp = new PPayActivityInfo ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PPayActivityUpdate
	{
		public uint id = 0; //活动ID
		public ulong value = 0; //实际值
		/// <summary>
		/// Per-tier progress for activity id, carried as PPayIndexState records instead of full
		/// PPayData entries.
		/// </summary>
		public List<PPayIndexState> state = new List<PPayIndexState>(); //奖励数据

		public PPayActivityUpdate()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			value = proto_util.readULong(msdata);
			// PPayIndexState.readLoop appends to state, so entries already in the list stay in
			// front of the new ones.
			PPayIndexState.readLoop(msdata, state);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeULong(msdata, value);
			PPayIndexState.writeLoop(msdata, state);
		}
		public static void readLoop( MemoryStream msdata , List<PPayActivityUpdate> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PPayActivityUpdate tempP = new PPayActivityUpdate ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PPayActivityUpdate> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public PPayActivityUpdate ShallowCopy()
		{
			return (PPayActivityUpdate)this.MemberwiseClone();
		}
		public PPayActivityUpdate DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PPayActivityUpdate desp = new PPayActivityUpdate ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PPayData
	{
		public byte index = 0; //档位值
		public ulong value = 0; //实际值
		public byte state = 0; //状态0=未完成 1=未领取 2=已领取
		public List<PKeyValue64> reward = new List<PKeyValue64>(); //档位奖励
		public uint times = 0; //累计次数(哪些有次数的活动需要)
		public uint limitTimes = 0; //限定次数(哪些有次数的活动需要)

		public PPayData()
		{
		}

		/// <summary>
		/// reward is a counted PKeyValue64 list placed between state and times; times and
		/// limitTimes follow it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			index = proto_util.readUByte(msdata);
			value = proto_util.readULong(msdata);
			state = proto_util.readUByte(msdata);
			PKeyValue64.readLoop(msdata, reward);
			times = proto_util.readUInt(msdata);
			limitTimes = proto_util.readUInt(msdata);
		}
		/// <summary>
		/// Mirrors read: index, value, state, the reward list, then times and limitTimes.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, index);
			proto_util.writeULong(msdata, value);
			proto_util.writeUByte(msdata, state);
			PKeyValue64.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, times);
			proto_util.writeUInt(msdata, limitTimes);
		}
		public static void readLoop( MemoryStream msdata , List<PPayData> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PPayData tempP = new PPayData ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PPayData> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		/// <summary>
		/// Shares the reward list with the source; only the scalar fields are independent.
		/// </summary>
		public PPayData ShallowCopy()
		{
			return (PPayData)this.MemberwiseClone();
		}
		public PPayData DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PPayData desp = new PPayData ();
			desp.read (stream);
			return desp;
		}
	}

	[Serializable]
	public class PPayIndexState
	{
		public byte index = 0; //档位值
		public byte state = 0; //状态0=未完成 1=未领取 2=已领取
		public uint times = 0; //累计次数(哪些有次数的活动需要)

		public PPayIndexState()
		{
		}

		/// <summary>
		/// Two single bytes then a uint; index, state and times carry the same meanings as the
		/// matching fields of PPayData.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			index = proto_util.readUByte(msdata);
			state = proto_util.readUByte(msdata);
			times = proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, index);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, times);
		}
		/// <summary>
		/// Example: a count of 2 reads two index/state/times triples and adds them to p after any
		/// existing entries.
		/// </summary>
		public static void readLoop( MemoryStream msdata , List<PPayIndexState> p)
		{
			int len = proto_util.readShort (msdata);
			for(int i=0;i<len;i++)
			{
				PPayIndexState tempP = new PPayIndexState ();
				tempP.read (msdata);
				p.Add (tempP);
			}
		}
		
		public static void writeLoop( MemoryStream msdata , List<PPayIndexState> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (var item in p) 
			{
				item.write (msdata);
			}	
		}
		public PPayIndexState ShallowCopy()
		{
			return (PPayIndexState)this.MemberwiseClone();
		}
		/// <summary>
		/// Round trip through a stream; all fields are value types, so the result equals what
		/// ShallowCopy returns.
		/// </summary>
		public PPayIndexState DeepCopy()
		{
			MemoryStream stream = new MemoryStream ();
			this.write (stream);
			stream.Position = 0;
			PPayIndexState desp = new PPayIndexState ();
			desp.read (stream);
			return desp;
		}
	}
}

/*
 * Defines records for a binary message protocol; each maps a fixed sequence of fields to and from
 * a MemoryStream through proto_util. In every class, read and write visit the same fields in the
 * same order. That order is the wire order and is not always the declaration order. The static
 * readLoop and writeLoop encode a list as a signed 16-bit count followed by that many records back
 * to back. Nested records such as PFlowerRole, PKeyValue and PGuardRefine are encoded inline by
 * calling their own read, write or loop methods. DeepCopy reuses this encoding through a scratch
 * stream, while ShallowCopy shares any nested list or object with the original.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
namespace PCustomDataType
{
///<summary>
///邀请结盟英雄
///</summary>
[Serializable]
public class PFbInviteGoods {
	public ushort id = 0;	//物品id
	public byte state = 0;	//物品状态：0-未选择，1-已选择
	/// <summary>
	/// Filled through PKeyValue.readLoop, which appends to the list. On the wire this list sits
	/// between id and state, even though state is declared before it.
	/// </summary>
	public List<PKeyValue> goodsList = new List<PKeyValue>();	//装备类型：1-武器、2-衣服、3-项链、4-戒指、5-鞋子

	public PFbInviteGoods(){}
	
	/// <summary>
	/// Consumes id, then the goods list, then state, matching write step for step. If the two
	/// orders ever differ, every field after the mismatch is read from the wrong bytes.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//物品id
		id = proto_util.readUShort(msdata);
		//装备类型：1-武器、2-衣服、3-项链、4-戒指、5-鞋子
		PKeyValue.readLoop(msdata, goodsList);
		//物品状态：0-未选择，1-已选择
		state = proto_util.readUByte(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//物品id
		proto_util.writeUShort(msdata, id);
		//装备类型：1-武器、2-衣服、3-项链、4-戒指、5-鞋子
		PKeyValue.writeLoop(msdata, goodsList);
		//物品状态：0-未选择，1-已选择
		proto_util.writeUByte(msdata, state);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFbInviteGoods> p)
	{
		// The count is read as a signed 16-bit value. A count of zero or a negative count leaves p
		// unchanged because the loop body never runs.
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			// A fresh instance per element gives each record its own goodsList, so entries from
			// one record never pile onto another.
			PFbInviteGoods v = new PFbInviteGoods();
			v.read(msdata);
			// Appends without clearing p, so a list passed in with entries keeps them ahead of the
			// newly read ones.
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFbInviteGoods> p)
	{
		// The count is cast to short, so only lists of up to 32767 entries produce a count that
		// readLoop reads back as the same number. For example, three items write 3 followed by
		// three records.
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFbInviteGoods v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFbInviteGoods ShallowCopy()
	{
		// MemberwiseClone copies field values, so the clone and the original hold the same
		// goodsList instance, and an Add on one shows in both.
		return (PFbInviteGoods)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFbInviteGoods DeepCopy()
	{
		// Round-trips the object through a scratch stream: write serialises it, and read fills a
		// new instance whose goodsList is a separate list.
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		// Rewinds to the first written byte; without this, read would start at the end of the data
		// just written.
		stream.Position = 0;
		PFbInviteGoods p = new PFbInviteGoods();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///野外BOSS信息
///</summary>
[Serializable]
public class PFieldBoss {
	public byte id = 0;	//BOSSID
	public uint mapId = 0;	//地图背景
	public byte state = 0;	//BOSS状态 ：0-正常、1-未开始、2-已结束
	public byte curNum = 0;	//场景击杀数量
	/// <summary>
	/// The kill counts and their maxima are single bytes, so each lies in 0 to 255.
	/// </summary>
	public byte maxNum = 0;	//场景击杀最大数量
	public byte curGuildNum = 0;	//帮派击杀数量
	public byte maxGuildNum = 0;	//帮派击杀最大数量

	public PFieldBoss(){}
	
	/// <summary>
	/// Reads in declaration order: a one-byte id, a uint mapId, then five one-byte values from
	/// state to maxGuildNum. write emits them the same way.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//BOSSID
		id = proto_util.readUByte(msdata);
		//地图背景
		mapId = proto_util.readUInt(msdata);
		//BOSS状态 ：0-正常、1-未开始、2-已结束
		state = proto_util.readUByte(msdata);
		//场景击杀数量
		curNum = proto_util.readUByte(msdata);
		//场景击杀最大数量
		maxNum = proto_util.readUByte(msdata);
		//帮派击杀数量
		curGuildNum = proto_util.readUByte(msdata);
		//帮派击杀最大数量
		maxGuildNum = proto_util.readUByte(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//BOSSID
		proto_util.writeUByte(msdata, id);
		//地图背景
		proto_util.writeUInt(msdata, mapId);
		//BOSS状态 ：0-正常、1-未开始、2-已结束
		proto_util.writeUByte(msdata, state);
		//场景击杀数量
		proto_util.writeUByte(msdata, curNum);
		//场景击杀最大数量
		proto_util.writeUByte(msdata, maxNum);
		//帮派击杀数量
		proto_util.writeUByte(msdata, curGuildNum);
		//帮派击杀最大数量
		proto_util.writeUByte(msdata, maxGuildNum);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFieldBoss> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFieldBoss v = new PFieldBoss();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFieldBoss> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFieldBoss v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFieldBoss ShallowCopy()
	{
		// Every field here is a value type, so this clone is already fully independent of the
		// original.
		return (PFieldBoss)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFieldBoss DeepCopy()
	{
		// Gives the same result as ShallowCopy for this class, since no field holds a reference,
		// at the cost of a stream allocation.
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFieldBoss p = new PFieldBoss();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///战灵
///</summary>
[Serializable]
public class PFightSpirit {
	public uint fsId = 0;
	public byte state = 0;	//状态： 0-未获得（碎片数量不足），1-未获得（碎片充足），2-已获得
	public uint talentSkill = 0;	//天赋技能
	/// <summary>
	/// Read and written through proto_util.readLoopUInt and writeLoopUInt, after the three scalar
	/// fields.
	/// </summary>
	public List<uint> skills = new List<uint>();

	public PFightSpirit(){}
	
	public void read(MemoryStream msdata)
	{
		//战灵id
		fsId = proto_util.readUInt(msdata);
		//状态： 0-未获得（碎片数量不足），1-未获得（碎片充足），2-已获得
		state = proto_util.readUByte(msdata);
		//天赋技能
		talentSkill = proto_util.readUInt(msdata);
		// Appends to skills, so reading into an instance that already holds skills keeps the old
		// entries ahead of the new ones.
		proto_util.readLoopUInt(msdata, skills);
	}
	
	public void write(MemoryStream msdata)
	{
		//战灵id
		proto_util.writeUInt(msdata, fsId);
		//状态： 0-未获得（碎片数量不足），1-未获得（碎片充足），2-已获得
		proto_util.writeUByte(msdata, state);
		//天赋技能
		proto_util.writeUInt(msdata, talentSkill);
		proto_util.writeLoopUInt(msdata, skills);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFightSpirit> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFightSpirit v = new PFightSpirit();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFightSpirit> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFightSpirit v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFightSpirit ShallowCopy()
	{
		// The clone shares the skills list with the original.
		return (PFightSpirit)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFightSpirit DeepCopy()
	{
		// Unlike ShallowCopy, the copy gets its own skills list, rebuilt from the serialised
		// bytes.
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFightSpirit p = new PFightSpirit();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///首杀玩家信息
///</summary>
[Serializable]
public class PFirstKiller {
	public ulong id = 0;	//玩家Id
	public string name = string.Empty;	//玩家昵称
	public byte job = 0;	//玩家职业
	public byte sex = 0;	//玩家性别
	public ushort lvl = 0;	//玩家等级
	/// <summary>
	/// Encoded as a 64-bit value here, whereas PFootholdRoleInfo carries fight as a uint, so the
	/// two records differ in size on the wire.
	/// </summary>
	public ulong fight = 0;	//玩家战力

	public PFirstKiller(){}
	
	/// <summary>
	/// name is second in the stream, so its encoded form decides where job and the later fields
	/// begin.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//玩家Id
		id = proto_util.readULong(msdata);
		//玩家昵称
		name = proto_util.readString(msdata);
		//玩家职业
		job = proto_util.readUByte(msdata);
		//玩家性别
		sex = proto_util.readUByte(msdata);
		//玩家等级
		lvl = proto_util.readUShort(msdata);
		//玩家战力
		fight = proto_util.readULong(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//玩家Id
		proto_util.writeULong(msdata, id);
		//玩家昵称
		proto_util.writeString(msdata, name);
		//玩家职业
		proto_util.writeUByte(msdata, job);
		//玩家性别
		proto_util.writeUByte(msdata, sex);
		//玩家等级
		proto_util.writeUShort(msdata, lvl);
		//玩家战力
		proto_util.writeULong(msdata, fight);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFirstKiller> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFirstKiller v = new PFirstKiller();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFirstKiller> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFirstKiller v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFirstKiller ShallowCopy()
	{
		// The fields are value types plus an immutable string, so the clone cannot change the
		// original through any of them.
		return (PFirstKiller)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFirstKiller DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFirstKiller p = new PFirstKiller();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///花朵礼物消息(排行榜消息和相关推送消息里面的礼物数据)
///</summary>
[Serializable]
public class PFlowerGlobal {
	public uint presentTime = 0;	//赠送时间
	public byte type = 0;	//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
	public uint num = 0;	//数量
	/// <summary>
	/// Created at construction so read can fill it in place. read and write call into sender and
	/// receiver directly, so neither may be null.
	/// </summary>
	public PFlowerRole sender = new PFlowerRole();	//送花人
	public PFlowerRole receiver = new PFlowerRole();	//接收人

	public PFlowerGlobal(){}
	
	/// <summary>
	/// Reads three scalars, then the sender and receiver records inline in that order, each laid
	/// out as PFlowerRole.read defines.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//赠送时间
		presentTime = proto_util.readUInt(msdata);
		//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
		type = proto_util.readUByte(msdata);
		//数量
		num = proto_util.readUInt(msdata);
		//送花人
		sender.read(msdata);
		//接收人
		receiver.read(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//赠送时间
		proto_util.writeUInt(msdata, presentTime);
		//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
		proto_util.writeUByte(msdata, type);
		//数量
		proto_util.writeUInt(msdata, num);
		//送花人
		sender.write(msdata);
		//接收人
		receiver.write(msdata);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFlowerGlobal> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFlowerGlobal v = new PFlowerGlobal();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFlowerGlobal> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFlowerGlobal v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFlowerGlobal ShallowCopy()
	{
		// The clone shares the same sender and receiver objects, so changing a name through one
		// shows through the other.
		return (PFlowerGlobal)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFlowerGlobal DeepCopy()
	{
		// The copy gets new sender and receiver objects, because read fills the PFlowerRole fields
		// of a freshly constructed instance.
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFlowerGlobal p = new PFlowerGlobal();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///花朵或者礼物购买消息(被送花记录)
///</summary>
[Serializable]
public class PFlowerLog {
	public uint presentTime = 0;	//赠送时间
	public byte type = 0;	//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
	public uint num = 0;	//数量
	/// <summary>
	/// Nested role record, read after num and written last.
	/// </summary>
	public PFlowerRole player = new PFlowerRole();

	public PFlowerLog(){}
	
	public void read(MemoryStream msdata)
	{
		//赠送时间
		presentTime = proto_util.readUInt(msdata);
		//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
		type = proto_util.readUByte(msdata);
		//数量
		num = proto_util.readUInt(msdata);
		// Delegates to PFlowerRole.read, whose field order differs from its declaration order.
		player.read(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//赠送时间
		proto_util.writeUInt(msdata, presentTime);
		//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
		proto_util.writeUByte(msdata, type);
		//数量
		proto_util.writeUInt(msdata, num);
		player.write(msdata);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFlowerLog> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFlowerLog v = new PFlowerLog();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFlowerLog> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFlowerLog v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFlowerLog ShallowCopy()
	{
		// The clone shares the player object with the original.
		return (PFlowerLog)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFlowerLog DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFlowerLog p = new PFlowerLog();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///花朵或者礼物购买消息(送花记录)
///</summary>
[Serializable]
public class PFlowerRecv {
	public uint presentTime = 0;	//赠送时间
	public byte type = 0;	//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
	/// <summary>
	/// There is no num field in this record, so the sender record follows type directly on the
	/// wire.
	/// </summary>
	public PFlowerRole sender = new PFlowerRole();

	public PFlowerRecv(){}
	
	public void read(MemoryStream msdata)
	{
		//赠送时间
		presentTime = proto_util.readUInt(msdata);
		//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
		type = proto_util.readUByte(msdata);
		// The role record is the final part of each PFlowerRecv in the stream.
		sender.read(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//赠送时间
		proto_util.writeUInt(msdata, presentTime);
		//赠送类型 1花朵 2玫瑰 3代表爱意的玫瑰 4香吻玫瑰
		proto_util.writeUByte(msdata, type);
		sender.write(msdata);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFlowerRecv> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFlowerRecv v = new PFlowerRecv();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFlowerRecv> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFlowerRecv v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFlowerRecv ShallowCopy()
	{
		// The clone shares the sender object with the original.
		return (PFlowerRecv)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFlowerRecv DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFlowerRecv p = new PFlowerRecv();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///赠送花朵的角色数据
///</summary>
[Serializable]
public class PFlowerRole {
	public ulong roleId = 0;
	public string name = string.Empty;
	public byte job = 0;	//职业
	public byte sex = 0;	//性别
	public ushort lvl = 0;	//等级

	public PFlowerRole(){}
	
	/// <summary>
	/// Wire order is roleId, job, sex, lvl, name. name comes last here, although it is declared
	/// second; write keeps the same order.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//玩家Id
		roleId = proto_util.readULong(msdata);
		//职业
		job = proto_util.readUByte(msdata);
		//性别
		sex = proto_util.readUByte(msdata);
		//等级
		lvl = proto_util.readUShort(msdata);
		//姓名
		name = proto_util.readString(msdata);
	}
	
	/// <summary>
	/// Must mirror read exactly, since PFlowerGlobal, PFlowerLog and PFlowerRecv embed this layout
	/// inline.
	/// </summary>
	public void write(MemoryStream msdata)
	{
		//玩家Id
		proto_util.writeULong(msdata, roleId);
		//职业
		proto_util.writeUByte(msdata, job);
		//性别
		proto_util.writeUByte(msdata, sex);
		//等级
		proto_util.writeUShort(msdata, lvl);
		//姓名
		proto_util.writeString(msdata, name);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFlowerRole> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFlowerRole v = new PFlowerRole();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFlowerRole> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFlowerRole v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFlowerRole ShallowCopy()
	{
		// The fields are value types plus an immutable string, so this clone is independent of the
		// original.
		return (PFlowerRole)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFlowerRole DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFlowerRole p = new PFlowerRole();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///疯狂据点排行榜玩家数据(17530)
///</summary>
[Serializable]
public class PFootholdRoleInfo {
	public ulong id = 0;	//玩家Id (0代表没有人占据据点)
	public string name = string.Empty;
	public byte job = 0;	//玩家职业 (0代表没有人占据据点)
	/// <summary>
	/// Level is one byte here, unlike the ushort level in PFirstKiller and PFlowerRole.
	/// </summary>
	public byte lvl = 0;	//玩家等级 (0代表没有人占据据点)
	public uint fight = 0;	//玩家战力 (0代表没有人占据据点)

	public PFootholdRoleInfo(){}
	
	/// <summary>
	/// id, name, job, lvl, fight in declaration order; an unoccupied entry still carries every
	/// field, with zeros and an empty name.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//玩家Id (0代表没有人占据据点)
		id = proto_util.readULong(msdata);
		//昵称，没人据守则为空
		name = proto_util.readString(msdata);
		//玩家职业 (0代表没有人占据据点)
		job = proto_util.readUByte(msdata);
		//玩家等级 (0代表没有人占据据点)
		lvl = proto_util.readUByte(msdata);
		//玩家战力 (0代表没有人占据据点)
		fight = proto_util.readUInt(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//玩家Id (0代表没有人占据据点)
		proto_util.writeULong(msdata, id);
		//昵称，没人据守则为空
		proto_util.writeString(msdata, name);
		//玩家职业 (0代表没有人占据据点)
		proto_util.writeUByte(msdata, job);
		//玩家等级 (0代表没有人占据据点)
		proto_util.writeUByte(msdata, lvl);
		//玩家战力 (0代表没有人占据据点)
		proto_util.writeUInt(msdata, fight);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PFootholdRoleInfo> p)
	{
		// The same count-then-records list format as the other classes in this namespace.
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PFootholdRoleInfo v = new PFootholdRoleInfo();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PFootholdRoleInfo> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PFootholdRoleInfo v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PFootholdRoleInfo ShallowCopy()
	{
		return (PFootholdRoleInfo)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PFootholdRoleInfo DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PFootholdRoleInfo p = new PFootholdRoleInfo();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///幻灵排行信息
///</summary>
[Serializable]
public class PGemRank {
	public ushort pos = 0;	//排名
	public ulong id = 0;	//玩家ID
	public string name = string.Empty;	//玩家名字
	public uint score = 0;	//评分
	public byte gemLvl = 0;	//最高评分幻灵等级

	public PGemRank(){}
	
	/// <summary>
	/// Reads pos, id, name, score, gemLvl in declaration order; write emits the same sequence.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//排名
		pos = proto_util.readUShort(msdata);
		//玩家ID
		id = proto_util.readULong(msdata);
		//玩家名字
		name = proto_util.readString(msdata);
		//评分
		score = proto_util.readUInt(msdata);
		//最高评分幻灵等级
		gemLvl = proto_util.readUByte(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//排名
		proto_util.writeUShort(msdata, pos);
		//玩家ID
		proto_util.writeULong(msdata, id);
		//玩家名字
		proto_util.writeString(msdata, name);
		//评分
		proto_util.writeUInt(msdata, score);
		//最高评分幻灵等级
		proto_util.writeUByte(msdata, gemLvl);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PGemRank> p)
	{
		// A negative or zero count yields no entries.
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PGemRank v = new PGemRank();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PGemRank> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PGemRank v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PGemRank ShallowCopy()
	{
		return (PGemRank)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PGemRank DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PGemRank p = new PGemRank();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///奖励
///</summary>
[Serializable]
public class PGift {
	public byte type = 0;	//1-金币，2-绑定元宝，3-阅历，4-道术值，149-奇侠点，201-玩家经验，202-宠物经验，203-英魂符，其他物品id
	public uint id = 0;	//物品类型：697-幻石，710-装备宝箱，43000-锻造2级宝石，43002-锻造3级宝石，
	public uint num = 0;	//数量
	public uint trumpId = 0;	//天机id
	public byte star = 0;	//天机阶数

	public PGift(){}
	
	/// <summary>
	/// Five fields in declaration order. trumpId and star are read for every gift, whatever value
	/// type holds.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//类型
		type = proto_util.readUByte(msdata);
		//物品id
		id = proto_util.readUInt(msdata);
		//数量
		num = proto_util.readUInt(msdata);
		//天机id
		trumpId = proto_util.readUInt(msdata);
		//天机阶数
		star = proto_util.readUByte(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//类型
		proto_util.writeUByte(msdata, type);
		//物品id
		proto_util.writeUInt(msdata, id);
		//数量
		proto_util.writeUInt(msdata, num);
		//天机id
		proto_util.writeUInt(msdata, trumpId);
		//天机阶数
		proto_util.writeUByte(msdata, star);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PGift> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PGift v = new PGift();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PGift> p)
	{
		// Each gift written after the count takes the same fixed sequence of fields.
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PGift v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PGift ShallowCopy()
	{
		return (PGift)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PGift DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PGift p = new PGift();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///人员状态
///</summary>
[Serializable]
public class PGmZhy {
	public ulong id = 0;	//角色id
	public byte type = 0;	//类型 0-自己，1-本帮，2-它帮，3-野猪

	public PGmZhy(){}
	
	/// <summary>
	/// A ulong id followed by a one-byte type, read in that order.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//角色id
		id = proto_util.readULong(msdata);
		//类型 0-自己，1-本帮，2-它帮，3-野猪
		type = proto_util.readUByte(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//角色id
		proto_util.writeULong(msdata, id);
		//类型 0-自己，1-本帮，2-它帮，3-野猪
		proto_util.writeUByte(msdata, type);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PGmZhy> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PGmZhy v = new PGmZhy();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PGmZhy> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PGmZhy v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PGmZhy ShallowCopy()
	{
		// Both fields are value types, so the clone is independent of the original.
		return (PGmZhy)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PGmZhy DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PGmZhy p = new PGmZhy();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///商城金币物品
///</summary>
public class PGoldGoods {
	public uint id = 0;
	public uint remain = 0;

	public PGoldGoods(){}
	
	/// <summary>
	/// Two uints in order, id then remain. write emits them the same way.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//商品ID
		id = proto_util.readUInt(msdata);
		//商品剩余数
		remain = proto_util.readUInt(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//商品ID
		proto_util.writeUInt(msdata, id);
		//商品剩余数
		proto_util.writeUInt(msdata, remain);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PGoldGoods> p)
	{
		// The same list format as the other records: a short count, then the records back to back.
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PGoldGoods v = new PGoldGoods();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PGoldGoods> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PGoldGoods v in p)
		{
			v.write(msdata);
		}
	}
}


///<summary>
///成长任务
///</summary>
[Serializable]
public class PGrowTask {
	public uint id = 0;	//任务id
	public byte state = 0;	//状态：0-未达成，1-可完成，2-已完成
	/// <summary>
	/// Unrelated to the local n in readLoop; that method is static, so n there refers only to the
	/// local count.
	/// </summary>
	public uint n = 0;	//已完成数量或等级,(任务1--等级，任务2--次数，)
	public uint sum = 0;	//任务数量=6

	public PGrowTask(){}
	
	/// <summary>
	/// id, state, n, sum in declaration order.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//任务id
		id = proto_util.readUInt(msdata);
		//状态：0-未达成，1-可完成，2-已完成
		state = proto_util.readUByte(msdata);
		//已完成数量或等级,(任务1--等级，任务2--次数，)
		n = proto_util.readUInt(msdata);
		//任务数量=6
		sum = proto_util.readUInt(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		//任务id
		proto_util.writeUInt(msdata, id);
		//状态：0-未达成，1-可完成，2-已完成
		proto_util.writeUByte(msdata, state);
		//已完成数量或等级,(任务1--等级，任务2--次数，)
		proto_util.writeUInt(msdata, n);
		//任务数量=6
		proto_util.writeUInt(msdata, sum);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PGrowTask> p)
	{
		// This n is the list count read from the stream, not a field of any PGrowTask.
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			PGrowTask v = new PGrowTask();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PGrowTask> p)
	{
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PGrowTask v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PGrowTask ShallowCopy()
	{
		return (PGrowTask)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PGrowTask DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PGrowTask p = new PGrowTask();
		p.read(stream);
		return p;
	}
		
}


///<summary>
///昆仑神域防守信息
///</summary>
[Serializable]
public class PGuard {
	public byte id = 0;	//神域ID
	public byte lvl = 0;	//神域等级
	public uint skillId = 0;	//技能id
	public byte skillLvl = 0;	//技能等级
	/// <summary>
	/// Filled through PGuardRefine.readLoop, so on the wire the refine list is the last part of
	/// each PGuard record.
	/// </summary>
	public List<PGuardRefine> refineList = new List<PGuardRefine>();	//升阶信息

	public PGuard(){}
	
	/// <summary>
	/// Reads four scalars, then the refine list, which PGuardRefine.readLoop appends to refineList.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		//神域ID
		id = proto_util.readUByte(msdata);
		//神域等级
		lvl = proto_util.readUByte(msdata);
		//技能id
		skillId = proto_util.readUInt(msdata);
		//技能等级
		skillLvl = proto_util.readUByte(msdata);
		//升阶信息
		PGuardRefine.readLoop(msdata, refineList);
	}
	
	public void write(MemoryStream msdata)
	{
		//神域ID
		proto_util.writeUByte(msdata, id);
		//神域等级
		proto_util.writeUByte(msdata, lvl);
		//技能id
		proto_util.writeUInt(msdata, skillId);
		//技能等级
		proto_util.writeUByte(msdata, skillLvl);
		//升阶信息
		PGuardRefine.writeLoop(msdata, refineList);
	}
	//读取数组
	public static void readLoop(MemoryStream msdata, List<PGuard> p)
	{
		int n = proto_util.readShort(msdata);
		for(int i = 0; i < n; ++i)
		{
			// A new PGuard per element gives each record its own refineList, so refine entries
			// never accumulate across records.
			PGuard v = new PGuard();
			v.read(msdata);
			p.Add(v);
		}
	}
	//写入数组
	public static void writeLoop(MemoryStream msdata, List<PGuard> p)
	{
		// Lists longer than 32767 entries do not fit the short count.
		proto_util.writeShort(msdata, (short)(p.Count));
		foreach(PGuard v in p)
		{
			v.write(msdata);
		}
	}
	//浅拷贝当前对象
	public PGuard ShallowCopy()
	{
		// The clone shares refineList with the original, so adding or removing refine entries
		// affects both.
		return (PGuard)MemberwiseClone();
	}
	
	//深拷贝当前对象
	public PGuard DeepCopy()
	{
		// The copy's refineList is a separate list, filled from the bytes PGuardRefine.writeLoop
		// produced.
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PGuard p = new PGuard();
		p.read(stream);
		return p;
	}
		
}


} // end of namespace PCustomDataType

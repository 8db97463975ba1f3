/*
 * Turns game records into bytes on a MemoryStream and back. Each class's write puts its fields out
 * through proto_util in a fixed order, and its read takes them back in that same order, so any
 * change to one must be made to the other. Lists go through the static readLoop and writeLoop,
 * which put a short count before the items. Nested records, such as an auction type's subtypes or
 * a battle info's attributes, are handled by calling the inner class's methods in line. PBaseAttr
 * alone puts a checksum before its block. DeepCopy builds a new object by writing to a fresh
 * stream and reading it back, while ShallowCopy shares lists and other referenced objects with the
 * source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
//这个文件不要修改
namespace PCustomDataType
{
/// <summary>
/// On the wire this is one unsigned byte for subtype, then the name string; PAuctionHouseType
/// carries a list of these.
/// </summary>
[Serializable] //拍卖行子类型
public class PAuctionHouseSubtype
{
	public byte subtype; //子类型
	public string name = string.Empty; //显示文字
	public PAuctionHouseSubtype(){}

	/// <summary>
	/// Fields are taken in the order write puts them; swapping the two calls would read the
	/// string's leading bytes as the subtype.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		subtype = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, subtype);
		proto_util.writeString(msdata, name);
	}

	///<summary>
	///读取 [拍卖行子类型] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PAuctionHouseSubtype> p)
	{
		// The count is read as a signed short, so a zero or negative count reads no items. Items
		// are appended, so entries already in p stay ahead of the new ones.
		int lenPAuctionHouseSubtype = proto_util.readShort(msdata);
		for (int i = 0; i < lenPAuctionHouseSubtype; i++)
		{
			var poAuctionHouseSubtype = new PAuctionHouseSubtype();
			poAuctionHouseSubtype.read(msdata);
			p.Add(poAuctionHouseSubtype);
		}
	}

	///<summary>
	///写入 [拍卖行子类型] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PAuctionHouseSubtype> p)
	{
		// Count is cast to short, so lists of up to 32767 items fit; a larger list wraps under the
		// default unchecked conversion, and the count no longer matches the items that follow.
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poAuctionHouseSubtype in p)
		{
			poAuctionHouseSubtype.write(msdata);
		}
	}

	/// <summary>
	/// MemberwiseClone copies the byte and the string reference; strings are immutable, so this
	/// copy already acts independently of the source.
	/// </summary>
	public PAuctionHouseSubtype ShallowCopy()
	{
		return (PAuctionHouseSubtype)this.MemberwiseClone();
	}

	/// <summary>
	/// Round trip through a fresh stream: write fills it, and Position = 0 rewinds it so read
	/// starts at the first byte instead of the end. Only fields that write puts on the stream reach
	/// the copy.
	/// </summary>
	public PAuctionHouseSubtype DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PAuctionHouseSubtype();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// On the wire this is the type byte, the name string, then the subtype list with its own short
/// count, so the whole nested list is part of each type record.
/// </summary>
[Serializable] //拍卖行物品类型
public class PAuctionHouseType
{
	public byte type; //物品类型
	public string name = string.Empty; //显示文字
	/// <summary>
	/// read appends to this list rather than replacing it, so reading twice into one instance
	/// doubles its subtypes.
	/// </summary>
	public List<PCustomDataType.PAuctionHouseSubtype> subtypes = new List<PCustomDataType.PAuctionHouseSubtype>(); //对应子类型
	public PAuctionHouseType(){}

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		PAuctionHouseSubtype.readLoop(msdata, subtypes);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, type);
		proto_util.writeString(msdata, name);
		PAuctionHouseSubtype.writeLoop(msdata, subtypes);
	}

	///<summary>
	///读取 [拍卖行物品类型] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PAuctionHouseType> p)
	{
		int lenPAuctionHouseType = proto_util.readShort(msdata);
		for (int i = 0; i < lenPAuctionHouseType; i++)
		{
			var poAuctionHouseType = new PAuctionHouseType();
			poAuctionHouseType.read(msdata);
			p.Add(poAuctionHouseType);
		}
	}

	///<summary>
	///写入 [拍卖行物品类型] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PAuctionHouseType> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poAuctionHouseType in p)
		{
			poAuctionHouseType.write(msdata);
		}
	}

	/// <summary>
	/// The clone holds the same subtypes list object as the source, so adding or removing a subtype
	/// on either changes both; DeepCopy gives a separate list.
	/// </summary>
	public PAuctionHouseType ShallowCopy()
	{
		return (PAuctionHouseType)this.MemberwiseClone();
	}

	/// <summary>
	/// The rebuilt object gets a new subtypes list filled with new PAuctionHouseSubtype objects,
	/// because readLoop creates each item.
	/// </summary>
	public PAuctionHouseType DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PAuctionHouseType();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// Fixed-size block of 19 ulongs, 37 uints and one byte, with a uint checksum written in front of
/// it by write.
/// </summary>
[Serializable] //属性
public class PBaseAttr
{
	public ulong hpCur; //当前HP
	public ulong hpFull; //HP上限
	public uint mpCur; //当前MP
	public uint mpFull; //MP上限
	public byte attType; //是否物理攻击
	public ulong attPMin; //最小物理攻击力
	public ulong attPMax; //最大物理攻击力
	public ulong attMMin; //最小魔法攻击力
	public ulong attMMax; //最大魔法攻击力
	public uint luck; //幸运
	public ulong defP; //物理防御力
	public ulong defM; //魔法防御力
	public uint defRe; //#反伤
	public uint hit; //#命中等级
	public uint dodge; //#闪避等级
	public uint crit; //#暴击等级
	public uint flex; //#韧性等级
	public uint hurtReP; //物理伤害减免
	public uint hurtReM; //魔法伤害减免
	public uint hurtRe; //伤害减免
	public ulong hurtP; //物理伤害加成
	public ulong hurtM; //魔法伤害加成
	public ulong hurt; //伤害加成
	public ulong hurtFinal; //最终伤害
	public uint speed; //移动速度
	public uint attSpeed; //#攻击速度
	public uint ratioFireWall; //转成火墙伤害的百分比
	public uint ratioThunder; //转成雷击伤害的百分比
	public uint ratioIceFrost; //转成冰霜伤害的百分比
	public ulong hurtFireWall; //火墙伤害
	public ulong hurtThunder; //雷击伤害
	public ulong hurtIceFrost; //冰霜伤害
	public uint skill1CdRe; //1号技能CD缩减
	public uint skill2CdRe; //2号技能CD缩减
	public uint skill3CdRe; //3号技能CD缩减
	public uint skill4CdRe; //4号技能CD缩减
	public uint defIgnore; //无视防御
	public uint mpRecover; //MP回复（每5秒）
	public uint mpBurn; //MP流失（每5秒）
	public uint revenge; //反击
	public uint combo; //连击
	public uint skillHurtRate; //技能伤害
	public uint critHurt; //暴击伤害
	public uint defVertigo; //眩晕减免
	public ulong defFireWall; //火墙减免
	public ulong defThunder; //雷击减免
	public ulong defIceFrost; //冰霜减免
	public uint hurtAddP; //物理伤害附加
	public uint hurtAddM; //魔法伤害附加
	public uint vertigo; //眩晕
	public uint silence; //沉默
	public uint defSilence; //沉默减免
	public uint charm; //魅惑
	public uint defCharm; //魅惑减免
	public uint freeze; //冰冻
	public uint defFreeze; //冰冻减免
	public ulong fightPoint; //战力
	public PBaseAttr(){}

	/// <summary>
	/// The checksum check comes first. If it fails, read steps over the block's 301 bytes (19
	/// ulongs, 37 uints and a byte) without assigning any field, so a new instance stays all zero,
	/// a reused one keeps its previous values, and the fields after the block are read in place.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		if (!proto_util.IsChecksumValid(msdata))
		{
			// 301 must equal the bytes that write emits after the checksum. Adding, removing or
			// widening a field in read and write needs this number changed too, or the skip lands
			// inside the next record.
			msdata.Seek(301, SeekOrigin.Current);
			return;
		}
		// The order below mirrors write field by field. 8-byte and 4-byte reads are interleaved,
		// so moving one line shifts the meaning of every later field.
		hpCur = proto_util.readULong(msdata);
		hpFull = proto_util.readULong(msdata);
		mpCur = proto_util.readUInt(msdata);
		mpFull = proto_util.readUInt(msdata);
		attType = proto_util.readUByte(msdata);
		attPMin = proto_util.readULong(msdata);
		attPMax = proto_util.readULong(msdata);
		attMMin = proto_util.readULong(msdata);
		attMMax = proto_util.readULong(msdata);
		luck = proto_util.readUInt(msdata);
		defP = proto_util.readULong(msdata);
		defM = proto_util.readULong(msdata);
		defRe = proto_util.readUInt(msdata);
		hit = proto_util.readUInt(msdata);
		dodge = proto_util.readUInt(msdata);
		crit = proto_util.readUInt(msdata);
		flex = proto_util.readUInt(msdata);
		hurtReP = proto_util.readUInt(msdata);
		hurtReM = proto_util.readUInt(msdata);
		hurtRe = proto_util.readUInt(msdata);
		hurtP = proto_util.readULong(msdata);
		hurtM = proto_util.readULong(msdata);
		hurt = proto_util.readULong(msdata);
		hurtFinal = proto_util.readULong(msdata);
		speed = proto_util.readUInt(msdata);
		attSpeed = proto_util.readUInt(msdata);
		ratioFireWall = proto_util.readUInt(msdata);
		ratioThunder = proto_util.readUInt(msdata);
		ratioIceFrost = proto_util.readUInt(msdata);
		hurtFireWall = proto_util.readULong(msdata);
		hurtThunder = proto_util.readULong(msdata);
		hurtIceFrost = proto_util.readULong(msdata);
		skill1CdRe = proto_util.readUInt(msdata);
		skill2CdRe = proto_util.readUInt(msdata);
		skill3CdRe = proto_util.readUInt(msdata);
		skill4CdRe = proto_util.readUInt(msdata);
		defIgnore = proto_util.readUInt(msdata);
		mpRecover = proto_util.readUInt(msdata);
		mpBurn = proto_util.readUInt(msdata);
		revenge = proto_util.readUInt(msdata);
		combo = proto_util.readUInt(msdata);
		skillHurtRate = proto_util.readUInt(msdata);
		critHurt = proto_util.readUInt(msdata);
		defVertigo = proto_util.readUInt(msdata);
		defFireWall = proto_util.readULong(msdata);
		defThunder = proto_util.readULong(msdata);
		defIceFrost = proto_util.readULong(msdata);
		hurtAddP = proto_util.readUInt(msdata);
		hurtAddM = proto_util.readUInt(msdata);
		vertigo = proto_util.readUInt(msdata);
		silence = proto_util.readUInt(msdata);
		defSilence = proto_util.readUInt(msdata);
		charm = proto_util.readUInt(msdata);
		defCharm = proto_util.readUInt(msdata);
		freeze = proto_util.readUInt(msdata);
		defFreeze = proto_util.readUInt(msdata);
		fightPoint = proto_util.readULong(msdata);
	}

	/// <summary>
	/// Leads the block with the checksum that read checks, of the bytes after it: the block's, as a
	/// block that ends a message carries it.
	/// </summary>
	public void write(MemoryStream msdata)
	{
		// Where the block starts, kept so the checksum can be written back there once the fields
		// are on the stream.
		long checksumAt = msdata.Position;
		// The zero placeholder reserves the checksum's room. The fields follow it, so checksumAt +
		// 4 is where the block's first field starts.
		proto_util.writeUInt(msdata, 0);
		proto_util.writeULong(msdata, hpCur);
		proto_util.writeULong(msdata, hpFull);
		proto_util.writeUInt(msdata, mpCur);
		proto_util.writeUInt(msdata, mpFull);
		proto_util.writeUByte(msdata, attType);
		proto_util.writeULong(msdata, attPMin);
		proto_util.writeULong(msdata, attPMax);
		proto_util.writeULong(msdata, attMMin);
		proto_util.writeULong(msdata, attMMax);
		proto_util.writeUInt(msdata, luck);
		proto_util.writeULong(msdata, defP);
		proto_util.writeULong(msdata, defM);
		proto_util.writeUInt(msdata, defRe);
		proto_util.writeUInt(msdata, hit);
		proto_util.writeUInt(msdata, dodge);
		proto_util.writeUInt(msdata, crit);
		proto_util.writeUInt(msdata, flex);
		proto_util.writeUInt(msdata, hurtReP);
		proto_util.writeUInt(msdata, hurtReM);
		proto_util.writeUInt(msdata, hurtRe);
		proto_util.writeULong(msdata, hurtP);
		proto_util.writeULong(msdata, hurtM);
		proto_util.writeULong(msdata, hurt);
		proto_util.writeULong(msdata, hurtFinal);
		proto_util.writeUInt(msdata, speed);
		proto_util.writeUInt(msdata, attSpeed);
		proto_util.writeUInt(msdata, ratioFireWall);
		proto_util.writeUInt(msdata, ratioThunder);
		proto_util.writeUInt(msdata, ratioIceFrost);
		proto_util.writeULong(msdata, hurtFireWall);
		proto_util.writeULong(msdata, hurtThunder);
		proto_util.writeULong(msdata, hurtIceFrost);
		proto_util.writeUInt(msdata, skill1CdRe);
		proto_util.writeUInt(msdata, skill2CdRe);
		proto_util.writeUInt(msdata, skill3CdRe);
		proto_util.writeUInt(msdata, skill4CdRe);
		proto_util.writeUInt(msdata, defIgnore);
		proto_util.writeUInt(msdata, mpRecover);
		proto_util.writeUInt(msdata, mpBurn);
		proto_util.writeUInt(msdata, revenge);
		proto_util.writeUInt(msdata, combo);
		proto_util.writeUInt(msdata, skillHurtRate);
		proto_util.writeUInt(msdata, critHurt);
		proto_util.writeUInt(msdata, defVertigo);
		proto_util.writeULong(msdata, defFireWall);
		proto_util.writeULong(msdata, defThunder);
		proto_util.writeULong(msdata, defIceFrost);
		proto_util.writeUInt(msdata, hurtAddP);
		proto_util.writeUInt(msdata, hurtAddM);
		proto_util.writeUInt(msdata, vertigo);
		proto_util.writeUInt(msdata, silence);
		proto_util.writeUInt(msdata, defSilence);
		proto_util.writeUInt(msdata, charm);
		proto_util.writeUInt(msdata, defCharm);
		proto_util.writeUInt(msdata, freeze);
		proto_util.writeUInt(msdata, defFreeze);
		proto_util.writeULong(msdata, fightPoint);
		// Rewinding to the placeholder makes the next writeUInt overwrite those four bytes in
		// place instead of appending.
		msdata.Position = checksumAt;
		// ToArray copies the stream's whole contents whatever the Position is, and the sum starts
		// at checksumAt + 4, past the checksum itself; for a block written at offset 10, it begins
		// at byte 14. The cast limits checksumAt to int range.
		proto_util.writeUInt(msdata, proto_util.CalcChecksum(msdata.ToArray(), (int)checksumAt + 4, 0));
		// Moving to the end, not to the byte after the block, is what lets the next write append.
		// When the stream already held bytes past this block, later writes go after those bytes.
		msdata.Seek(0, SeekOrigin.End);
	}

	///<summary>
	///读取 [属性] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBaseAttr> p)
	{
		// Each element is a new instance, so an element whose checksum fails keeps all-zero fields
		// rather than some earlier element's values.
		int lenPBaseAttr = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBaseAttr; i++)
		{
			var poBaseAttr = new PBaseAttr();
			poBaseAttr.read(msdata);
			p.Add(poBaseAttr);
		}
	}

	///<summary>
	///写入 [属性] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBaseAttr> p)
	{
		// Each element writes its own checksum. Because write leaves the position at the stream's
		// end, the elements follow one another when the stream is built from its start.
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBaseAttr in p)
		{
			poBaseAttr.write(msdata);
		}
	}

	/// <summary>
	/// Every field is a number, so the clone shares nothing with the source.
	/// </summary>
	public PBaseAttr ShallowCopy()
	{
		return (PBaseAttr)this.MemberwiseClone();
	}

	/// <summary>
	/// The round trip also runs the checksum: write computes it over the fresh stream, and read
	/// checks it from offset 0.
	/// </summary>
	public PBaseAttr DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PBaseAttr();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// On the wire this is an attribute block with its checksum, followed by the trump list with its
/// short count.
/// </summary>
[Serializable] //战斗信息
public class PBattleInfo
{
	/// <summary>
	/// Created with the object and filled in place by read rather than replaced, so a reference
	/// taken to it before a read sees the values that read brings.
	/// </summary>
	public PBaseAttr attr = new PBaseAttr(); //角色属性  角色的生命属于HP
	public List<PCustomDataType.PTrumpSetInfo> trumpList = new List<PCustomDataType.PTrumpSetInfo>(); //法宝列表
	public PBattleInfo(){}

	public void read(MemoryStream msdata)
	{
		// attr must come first because write emits it first and the trump list follows; trumpList
		// is appended to, so reading twice into one instance doubles it.
		attr.read(msdata);
		PTrumpSetInfo.readLoop(msdata, trumpList);
	}

	public void write(MemoryStream msdata)
	{
		attr.write(msdata);
		PTrumpSetInfo.writeLoop(msdata, trumpList);
	}

	///<summary>
	///读取 [战斗信息] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBattleInfo> p)
	{
		int lenPBattleInfo = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBattleInfo; i++)
		{
			var poBattleInfo = new PBattleInfo();
			poBattleInfo.read(msdata);
			p.Add(poBattleInfo);
		}
	}

	///<summary>
	///写入 [战斗信息] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBattleInfo> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBattleInfo in p)
		{
			poBattleInfo.write(msdata);
		}
	}

	/// <summary>
	/// The clone shares attr and trumpList with the source, so changing an attribute or a trump
	/// entry on one shows on the other.
	/// </summary>
	public PBattleInfo ShallowCopy()
	{
		return (PBattleInfo)this.MemberwiseClone();
	}

	/// <summary>
	/// Gives a new attr and a new trumpList; the attribute block passes through its checksum on the
	/// way.
	/// </summary>
	public PBattleInfo DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PBattleInfo();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// Fixed nine bytes on the wire: uint id, byte type, uint hp.
/// </summary>
[Serializable] //战斗对象信息
public class PBattleObj
{
	public uint id; //ID
	public byte type; //战斗对象类型
	public uint hp; //当前血量
	public PBattleObj(){}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		hp = proto_util.readUInt(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, type);
		proto_util.writeUInt(msdata, hp);
	}

	///<summary>
	///读取 [战斗对象信息] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBattleObj> p)
	{
		int lenPBattleObj = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBattleObj; i++)
		{
			var poBattleObj = new PBattleObj();
			poBattleObj.read(msdata);
			p.Add(poBattleObj);
		}
	}

	///<summary>
	///写入 [战斗对象信息] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBattleObj> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBattleObj in p)
		{
			poBattleObj.write(msdata);
		}
	}

	/// <summary>
	/// All fields are values, so this copy is already independent of the source.
	/// </summary>
	public PBattleObj ShallowCopy()
	{
		return (PBattleObj)this.MemberwiseClone();
	}
}

/// <summary>
/// On the wire this is ulong id, uint petHp, then a list of attribute blocks and a list of trumps,
/// each list led by its own short count.
/// </summary>
[Serializable] //战斗角色
public class PBattleRole
{
	public ulong id; //角色ID
	public uint petHp; //宠物血量
	/// <summary>
	/// Each element is a full PBaseAttr block with its own checksum, read into a new instance; a
	/// block that fails the check stays all zero but keeps its place in the list.
	/// </summary>
	public List<PCustomDataType.PBaseAttr> role = new List<PCustomDataType.PBaseAttr>(); //0玩家，1宠物，2第一个召唤物,3第二个召唤物
	public List<PCustomDataType.PTrump> trumpList = new List<PCustomDataType.PTrump>(); //法宝列表
	public PBattleRole(){}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		petHp = proto_util.readUInt(msdata);
		PBaseAttr.readLoop(msdata, role);
		PTrump.readLoop(msdata, trumpList);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeULong(msdata, id);
		proto_util.writeUInt(msdata, petHp);
		PBaseAttr.writeLoop(msdata, role);
		PTrump.writeLoop(msdata, trumpList);
	}

	///<summary>
	///读取 [战斗角色] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBattleRole> p)
	{
		int lenPBattleRole = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBattleRole; i++)
		{
			var poBattleRole = new PBattleRole();
			poBattleRole.read(msdata);
			p.Add(poBattleRole);
		}
	}

	///<summary>
	///写入 [战斗角色] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBattleRole> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBattleRole in p)
		{
			poBattleRole.write(msdata);
		}
	}

	/// <summary>
	/// The clone shares the role and trumpList lists with the source, and through them every
	/// attribute block.
	/// </summary>
	public PBattleRole ShallowCopy()
	{
		return (PBattleRole)this.MemberwiseClone();
	}

	/// <summary>
	/// Gives new role and trumpList lists with new elements, and each attribute block is rechecked
	/// as it is read back.
	/// </summary>
	public PBattleRole DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PBattleRole();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// Fixed 12 bytes on the wire: ushort id, uint goodsId, ushort num, uint price.
/// </summary>
[Serializable] //忘忧水特卖信息
public class PBetExchangeItem
{
	public ushort id; //编号，客户端需要的
	public uint goodsId; //物品ID
	public ushort num; //数量
	public uint price; //价格
	public PBetExchangeItem(){}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUShort(msdata);
		price = proto_util.readUInt(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUShort(msdata, id);
		proto_util.writeUInt(msdata, goodsId);
		proto_util.writeUShort(msdata, num);
		proto_util.writeUInt(msdata, price);
	}

	///<summary>
	///读取 [忘忧水特卖信息] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBetExchangeItem> p)
	{
		int lenPBetExchangeItem = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBetExchangeItem; i++)
		{
			var poBetExchangeItem = new PBetExchangeItem();
			poBetExchangeItem.read(msdata);
			p.Add(poBetExchangeItem);
		}
	}

	///<summary>
	///写入 [忘忧水特卖信息] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBetExchangeItem> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBetExchangeItem in p)
		{
			poBetExchangeItem.write(msdata);
		}
	}

	/// <summary>
	/// All fields are values, so this copy is already independent of the source.
	/// </summary>
	public PBetExchangeItem ShallowCopy()
	{
		return (PBetExchangeItem)this.MemberwiseClone();
	}

	public PBetExchangeItem DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PBetExchangeItem();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// On the wire this is byte pos, uint goodsId, ushort num, uint price, then canBuy through readBool
/// and writeBool.
/// </summary>
[Serializable] //黑市物品
public class PBlackMarket
{
	public byte pos; //位置
	public uint goodsId; //物品ID
	public ushort num; //数量
	public uint price; //价格
	public bool canBuy; //是否可以兑换
	public PBlackMarket(){}

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUShort(msdata);
		price = proto_util.readUInt(msdata);
		canBuy = proto_util.readBool(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUInt(msdata, goodsId);
		proto_util.writeUShort(msdata, num);
		proto_util.writeUInt(msdata, price);
		proto_util.writeBool(msdata, canBuy);
	}

	///<summary>
	///读取 [黑市物品] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBlackMarket> p)
	{
		int lenPBlackMarket = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBlackMarket; i++)
		{
			var poBlackMarket = new PBlackMarket();
			poBlackMarket.read(msdata);
			p.Add(poBlackMarket);
		}
	}

	///<summary>
	///写入 [黑市物品] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBlackMarket> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBlackMarket in p)
		{
			poBlackMarket.write(msdata);
		}
	}

	public PBlackMarket ShallowCopy()
	{
		return (PBlackMarket)this.MemberwiseClone();
	}

	public PBlackMarket DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PBlackMarket();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// The name string sits between fixed fields, so the record's length on the wire depends on the
/// name; data is the last field, a uint after servId.
/// </summary>
[Serializable] //勇者挑战赛跨服排名
public class PBraveDuelRank
{
	public byte section; //段位
	public ushort rank; //排名
    public ulong roleId; //角色ID
	public string name = string.Empty; //角色名
	public ushort servId; //服务器ID
	public uint data;
	public PBraveDuelRank(){}

	public void read(MemoryStream msdata)
	{
		section = proto_util.readUByte(msdata);
		rank = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		servId = proto_util.readUShort(msdata);
		data = proto_util.readUInt(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, section);
		proto_util.writeUShort(msdata, rank);
		proto_util.writeULong(msdata, roleId);
		proto_util.writeString(msdata, name);
		proto_util.writeUShort(msdata, servId);
		proto_util.writeUInt(msdata, data);
	}

	///<summary>
	///读取 [勇者挑战赛跨服排名] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBraveDuelRank> p)
	{
		int lenPBraveDuelRank = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBraveDuelRank; i++)
		{
			var poBraveDuelRank = new PBraveDuelRank();
			poBraveDuelRank.read(msdata);
			p.Add(poBraveDuelRank);
		}
	}

	///<summary>
	///写入 [勇者挑战赛跨服排名] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBraveDuelRank> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBraveDuelRank in p)
		{
			poBraveDuelRank.write(msdata);
		}
	}

	public PBraveDuelRank ShallowCopy()
	{
		return (PBraveDuelRank)this.MemberwiseClone();
	}

	public PBraveDuelRank DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PBraveDuelRank();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// On the wire this is uint silver, then canBuy; lists use the same short-count loop as the other
/// classes.
/// </summary>
public class PBuySilverType
{
	public uint silver; //银币数额
	public bool canBuy; //是否能购买
	public PBuySilverType(){}

	public void read(MemoryStream msdata)
	{
		silver = proto_util.readUInt(msdata);
		canBuy = proto_util.readBool(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, silver);
		proto_util.writeBool(msdata, canBuy);
	}

	///<summary>
	///读取 [] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PBuySilverType> p)
	{
		int lenPBuySilverType = proto_util.readShort(msdata);
		for (int i = 0; i < lenPBuySilverType; i++)
		{
			var poBuySilverType = new PBuySilverType();
			poBuySilverType.read(msdata);
			p.Add(poBuySilverType);
		}
	}

	///<summary>
	///写入 [] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PBuySilverType> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poBuySilverType in p)
		{
			poBuySilverType.write(msdata);
		}
	}
}

/// <summary>
/// On the wire this is uint id, then state and pos as one byte each.
/// </summary>
[Serializable] //卡牌
public class PCard
{
	public uint id; //卡牌ID
	public byte state; //卡牌 1：拥有，0：未拥有
	public byte pos; //位置（卡牌组内的位置）1~5
	public PCard(){}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		pos = proto_util.readUByte(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, state);
		proto_util.writeUByte(msdata, pos);
	}

	///<summary>
	///读取 [卡牌] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PCard> p)
	{
		int lenPCard = proto_util.readShort(msdata);
		for (int i = 0; i < lenPCard; i++)
		{
			var poCard = new PCard();
			poCard.read(msdata);
			p.Add(poCard);
		}
	}

	///<summary>
	///写入 [卡牌] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PCard> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poCard in p)
		{
			poCard.write(msdata);
		}
	}

	public PCard ShallowCopy()
	{
		return (PCard)this.MemberwiseClone();
	}

	public PCard DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PCard();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// The card id list goes through proto_util.readLoopUInt and writeLoopUInt instead of a class loop,
/// since its items are plain uints.
/// </summary>
[Serializable] //卡牌组
public class PCardGroup
{
	public uint id; //卡牌组ID
	public byte state; //卡牌组 1：激活，0：未激活
	public List<uint> list = new List<uint>(); //卡牌ID列表
	public PCardGroup(){}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, list);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, state);
		proto_util.writeLoopUInt(msdata, list);
	}

	///<summary>
	///读取 [卡牌组] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PCardGroup> p)
	{
		int lenPCardGroup = proto_util.readShort(msdata);
		for (int i = 0; i < lenPCardGroup; i++)
		{
			var poCardGroup = new PCardGroup();
			poCardGroup.read(msdata);
			p.Add(poCardGroup);
		}
	}

	///<summary>
	///写入 [卡牌组] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PCardGroup> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poCardGroup in p)
		{
			poCardGroup.write(msdata);
		}
	}

	/// <summary>
	/// The clone shares the same id list with the source, so adding an id on either changes both.
	/// </summary>
	public PCardGroup ShallowCopy()
	{
		return (PCardGroup)this.MemberwiseClone();
	}

	/// <summary>
	/// The round trip gives the copy a list object of its own, separate from the source's.
	/// </summary>
	public PCardGroup DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PCardGroup();
		obj.read(stream);
		return obj;
	}
}

/// <summary>
/// The wire order is name then grabIngot, the reverse of the field declarations; read and write
/// must keep to the wire order, not the declaration order.
/// </summary>
[Serializable] //连夺名单
public class PChainGrab
{
	public uint grabIngot; //连夺金额
	public string name = string.Empty; //连夺玩家
	public PChainGrab(){}

	public void read(MemoryStream msdata)
	{
		name = proto_util.readString(msdata);
		grabIngot = proto_util.readUInt(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeString(msdata, name);
		proto_util.writeUInt(msdata, grabIngot);
	}

	///<summary>
	///读取 [连夺名单] 容器列表
	///</summary>
	public static void readLoop(MemoryStream msdata, List<PChainGrab> p)
	{
		int lenPChainGrab = proto_util.readShort(msdata);
		for (int i = 0; i < lenPChainGrab; i++)
		{
			var poChainGrab = new PChainGrab();
			poChainGrab.read(msdata);
			p.Add(poChainGrab);
		}
	}

	///<summary>
	///写入 [连夺名单] 容器列表
	///</summary>
	public static void writeLoop(MemoryStream msdata, List<PChainGrab> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach(var poChainGrab in p)
		{
			poChainGrab.write(msdata);
		}
	}

	/// <summary>
	/// The name string is shared but immutable, so the copy acts independently.
	/// </summary>
	public PChainGrab ShallowCopy()
	{
		return (PChainGrab)this.MemberwiseClone();
	}

	/// <summary>
	/// Round trip through a fresh stream rewound to 0; only the fields that write emits reach the
	/// copy.
	/// </summary>
	public PChainGrab DeepCopy()
	{
		var stream = new System.IO.MemoryStream();
		write(stream);
		stream.Position = 0;

		var obj = new PChainGrab();
		obj.read(stream);
		return obj;
	}
}

}

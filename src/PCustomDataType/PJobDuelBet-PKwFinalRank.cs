/*
 * Defines serializable record types that convert to and from a MemoryStream through
 * Proto.proto_util. The records cover job-duel bets, ranks and match results, key/value pairs,
 * king-war roles, figures, enemies, reputation and vote rankings, and cross-server final actors
 * and ranks. In every type, write emits the fields in a fixed sequence and read consumes them in
 * that same sequence, so both ends of a stream must agree on that order. A list of records travels
 * as a signed 16-bit count followed by the records: writeLoop produces it and readLoop consumes
 * it. Composite types call the nested types' read and write inline, so a nested record's bytes sit
 * inside the parent's bytes. DeepCopy reuses this round trip through a scratch stream, while
 * ShallowCopy shares any reference-typed fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
	//龙女军团战斗下注信息
	[System.Serializable]
	public class PJobDuelBet
	{
		/// <summary>
		/// Written and read first, so it is the leading value of every PJobDuelBet record on the
		/// stream; as an unsigned byte it can only hold 0 to 255.
		/// </summary>
		public byte type;        //0按职业1综合
		public byte index;       //职业:0战士,1弓手,2魔导;综合,序号
		/// <summary>
		/// Carried as an unsigned 16-bit value, so a bet count above 65535 cannot be represented in
		/// this field.
		/// </summary>
		public ushort betTimes;    //下注数
		
		public PJobDuelBet()
		{
			
		}
		
		/// <summary>
		/// Consumes type, index and betTimes from the stream's current position and advances it
		/// past them; the sequence must match write exactly, or every later value in the stream is
		/// read from the wrong offset.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = Proto.proto_util.readUByte(msdata);
			index = Proto.proto_util.readUByte(msdata);
			betTimes = Proto.proto_util.readUShort(msdata);
		}
		
		/// <summary>
		/// Appends the three values at the stream's current position in the same sequence read
		/// expects; reordering any line here without the matching change in read breaks decoding.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUByte(msdata, index);
			Proto.proto_util.writeUShort(msdata, betTimes);
		}
		
		/// <summary>
		/// Reads a signed 16-bit count and then that many records, appending each to p without
		/// clearing it. p must not be null. A count of zero or below runs the loop zero times, and
		/// a count of 3 makes three read calls over consecutive records.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PJobDuelBet> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PJobDuelBet v = new PJobDuelBet();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		/// <summary>
		/// Writes the list's length and then each record, producing exactly the framing readLoop
		/// expects.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PJobDuelBet> p)
		{
			// The count is cast to short to match the readShort in readLoop, so the writer and the
			// reader stay at the same width.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// MemberwiseClone copies every field. All three fields here are value types, so the clone
		/// is fully independent of the original.
		/// </summary>
		public PJobDuelBet ShallowCopy()
        {
            return (PJobDuelBet)this.MemberwiseClone();
        }
		
		/// <summary>
		/// Copies by serializing this record into a scratch stream and reading it back into a new
		/// instance, so the copy holds exactly what write emits.
		/// </summary>
		public PJobDuelBet DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			// write leaves Position at the end of the data, so rewinding to 0 is required; without
			// it, read would start past the bytes just written.
			ms.Position = 0;
			PJobDuelBet __obj = new PJobDuelBet();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//龙女军团战1V1排名
	[System.Serializable]
	public class PJobDuelRank
	{
		public byte rank;         //名次
		public ulong roleId;       //角色ID
		/// <summary>
		/// Starts as an empty string, so a freshly constructed record has a non-null name before
		/// read replaces it.
		/// </summary>
		public string name = string.Empty;         //角色昵称
		public ushort serverId;       //区服
		public byte vip;          //vip等级
		public uint score;        //仓库总战斗力
		
		public PJobDuelRank()
		{
			
		}
		
		/// <summary>
		/// Sequence: rank, roleId, name, serverId, vip, score. rank is an unsigned byte here, so it
		/// only carries places 0 to 255.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			rank = Proto.proto_util.readUByte(msdata);
			roleId = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			serverId = Proto.proto_util.readUShort(msdata);
			vip = Proto.proto_util.readUByte(msdata);
			score = Proto.proto_util.readUInt(msdata);
		}
		
		/// <summary>
		/// Mirrors read field for field. name is the only string and sits between roleId and
		/// serverId, so its encoded length decides where serverId starts.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, rank);
			Proto.proto_util.writeULong(msdata, roleId);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUShort(msdata, serverId);
			Proto.proto_util.writeUByte(msdata, vip);
			Proto.proto_util.writeUInt(msdata, score);
		}
		
		/// <summary>
		/// Appends to p rather than replacing its contents, so a list reused across two reads ends
		/// up holding both batches, with the older entries first.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PJobDuelRank> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PJobDuelRank v = new PJobDuelRank();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PJobDuelRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the same name string. Strings are immutable in C#, so assigning a new
		/// name on either object leaves the other unchanged.
		/// </summary>
		public PJobDuelRank ShallowCopy()
        {
            return (PJobDuelRank)this.MemberwiseClone();
        }
		
		/// <summary>
		/// The new instance receives the name by reading it back from the scratch stream, rather
		/// than by copying the field reference.
		/// </summary>
		public PJobDuelRank DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PJobDuelRank __obj = new PJobDuelRank();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//龙女军团战本场胜负
	[System.Serializable]
	public class PJobDuelVs
	{
		public byte type;        //0按职业1综合
		public byte index;       //职业:0战士,1弓手,2魔导;综合,序号
		/// <summary>
		/// Read with readUByte and written with writeUByte, so this roleId only ranges 0 to 255,
		/// unlike the ulong roleId in PJobDuelRank.
		/// </summary>
		public byte roleId;		//角色ID
		public string name = string.Empty;         //角色昵称
		public ushort serverId;       //区服
		/// <summary>
		/// One unsigned byte.
		/// </summary>
		public byte state;        //角色是否活的
		
		public PJobDuelVs()
		{
			
		}
		
		/// <summary>
		/// Sequence: type, index, roleId, name, serverId, state. The first three values are single
		/// bytes, so the string begins after them.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = Proto.proto_util.readUByte(msdata);
			index = Proto.proto_util.readUByte(msdata);
			roleId = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			serverId = Proto.proto_util.readUShort(msdata);
			state = Proto.proto_util.readUByte(msdata);
		}
		
		/// <summary>
		/// Must keep the same sequence as read; state is the final value of each record.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUByte(msdata, index);
			Proto.proto_util.writeUByte(msdata, roleId);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUShort(msdata, serverId);
			Proto.proto_util.writeUByte(msdata, state);
		}
		
		/// <summary>
		/// Same framing as the other readLoop methods: a signed 16-bit count followed by that many
		/// records, each appended to p.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PJobDuelVs> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PJobDuelVs v = new PJobDuelVs();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PJobDuelVs> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		public PJobDuelVs ShallowCopy()
        {
            return (PJobDuelVs)this.MemberwiseClone();
        }
		
		/// <summary>
		/// Because all fields are either value types or an immutable string, this round trip gives
		/// the same practical result as ShallowCopy for this type.
		/// </summary>
		public PJobDuelVs DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PJobDuelVs __obj = new PJobDuelVs();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//关健Key的队列
	[System.Serializable]
	public class PKeyList
	{
		public uint key;          //关键配数
		/// <summary>
		/// Initialised here so read has a list to hand to readLoopUInt; read passes this same
		/// instance in rather than assigning a new one.
		/// </summary>
		public List<uint> list = new List<uint>();        //[i]值
		
		public PKeyList()
		{
			
		}
		
		/// <summary>
		/// Reads key first, then delegates the list body to proto_util.readLoopUInt.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			key = Proto.proto_util.readUInt(msdata);
			// The existing list object is passed in and is not replaced, so any other reference to
			// it sees what gets read.
			Proto.proto_util.readLoopUInt(msdata, list);
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, key);
			// The list is written after key, matching the order in read.
			Proto.proto_util.writeLoopUInt(msdata, list);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKeyList> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKeyList v = new PKeyList();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKeyList> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the same List&lt;uint&gt; object, so adding to or removing from list on
		/// either copy is visible through the other. Use DeepCopy when the two must diverge.
		/// </summary>
		public PKeyList ShallowCopy()
        {
            return (PKeyList)this.MemberwiseClone();
        }
		
		/// <summary>
		/// The new PKeyList builds its own empty list in its field initializer before read fills
		/// it, so the copy shares no list with this one.
		/// </summary>
		public PKeyList DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKeyList __obj = new PKeyList();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//关健Key和字符串
	[System.Serializable]
	public class PKeyString
	{
		public uint key;
		/// <summary>
		/// Empty rather than null on a fresh instance.
		/// </summary>
		public string val = string.Empty;
		
		public PKeyString()
		{
			
		}
		
		/// <summary>
		/// Sequence: the unsigned 32-bit key, then the string value.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			key = Proto.proto_util.readUInt(msdata);
			val = Proto.proto_util.readString(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, key);
			Proto.proto_util.writeString(msdata, val);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKeyString> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKeyString v = new PKeyString();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKeyString> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// Only key and the immutable val string are copied, so the two objects stay independent
		/// under assignment.
		/// </summary>
		public PKeyString ShallowCopy()
        {
            return (PKeyString)this.MemberwiseClone();
        }
		
		public PKeyString DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKeyString __obj = new PKeyString();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//关健Key的值
	[System.Serializable]
	public class PKeyValue
	{
		public uint key;
		/// <summary>
		/// Both key and val are unsigned 32-bit values, so this record holds only value-type data.
		/// </summary>
		public uint val;
		
		public PKeyValue()
		{
			
		}
		
		/// <summary>
		/// Reads key, then val, with the same width for both.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			key = Proto.proto_util.readUInt(msdata);
			val = Proto.proto_util.readUInt(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, key);
			Proto.proto_util.writeUInt(msdata, val);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKeyValue> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKeyValue v = new PKeyValue();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKeyValue> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// Both fields are value types, so this clone is fully independent.
		/// </summary>
		public PKeyValue ShallowCopy()
        {
            return (PKeyValue)this.MemberwiseClone();
        }
		
		public PKeyValue DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKeyValue __obj = new PKeyValue();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//关健Key的值
	[System.Serializable]
	public class PKeyValue64
	{
		public uint key;
		/// <summary>
		/// Read and written as an unsigned 64-bit value. That width is the only difference from
		/// PKeyValue, so the two record types cannot be read as one another.
		/// </summary>
		public ulong val;
		
		public PKeyValue64()
		{
			
		}
		
		/// <summary>
		/// key keeps the 32-bit width of PKeyValue; only the value that follows is wider.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			key = Proto.proto_util.readUInt(msdata);
			val = Proto.proto_util.readULong(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, key);
			Proto.proto_util.writeULong(msdata, val);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKeyValue64> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKeyValue64 v = new PKeyValue64();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKeyValue64> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		public PKeyValue64 ShallowCopy()
        {
            return (PKeyValue64)this.MemberwiseClone();
        }
		
		public PKeyValue64 DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKeyValue64 __obj = new PKeyValue64();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//王战杀手
	[System.Serializable]
	public class PKingEnemy
	{
		/// <summary>
		/// Unsigned 64-bit id, read and written first.
		/// </summary>
		public ulong id;           //杀手id
		public string name = string.Empty;            //杀手名字
		public ushort level;          //杀手等级
		public byte job;              //杀手职业
		public string customIcon = string.Empty;        //角色头像url
		public uint repu;            //剩余声望
		public ulong fightPoint;      //战力
		
		public PKingEnemy()
		{
			
		}
		
		/// <summary>
		/// Sequence: id, name, level, job, customIcon, repu, fightPoint. Two strings sit in the
		/// middle, so the offsets of level, job and everything after customIcon depend on the
		/// encoded string lengths.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			level = Proto.proto_util.readUShort(msdata);
			job = Proto.proto_util.readUByte(msdata);
			customIcon = Proto.proto_util.readString(msdata);
			repu = Proto.proto_util.readUInt(msdata);
			fightPoint = Proto.proto_util.readULong(msdata);
		}
		
		/// <summary>
		/// Mirrors read; fightPoint is written last with the same 64-bit width used to read it.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeULong(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeString(msdata, customIcon);
			Proto.proto_util.writeUInt(msdata, repu);
			Proto.proto_util.writeULong(msdata, fightPoint);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKingEnemy> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingEnemy v = new PKingEnemy();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingEnemy> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the name and customIcon strings, which cannot be modified in place, so
		/// later changes to one object do not reach the other.
		/// </summary>
		public PKingEnemy ShallowCopy()
        {
            return (PKingEnemy)this.MemberwiseClone();
        }
		
		public PKingEnemy DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingEnemy __obj = new PKingEnemy();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	/// <summary>
	/// Holds a subset of the values in PKingRole but in a different sequence, so the bytes of one
	/// type cannot be decoded as the other.
	/// </summary>
	[System.Serializable]
	public class PKingFigure
	{
		public string name = string.Empty;
		public byte job;
		public byte vip;
		public uint weapon;
		public byte weaponStar;
		public uint fashion;
		public uint wing;
		public byte wingStar;
		public byte suitRefine;
		
		public PKingFigure()
		{
			
		}
		
		/// <summary>
		/// Sequence: name, job, vip, weapon, weaponStar, fashion, wing, wingStar, suitRefine. There
		/// is no id, level or guild name, and name comes first.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			name = Proto.proto_util.readString(msdata);
			job = Proto.proto_util.readUByte(msdata);
			vip = Proto.proto_util.readUByte(msdata);
			weapon = Proto.proto_util.readUInt(msdata);
			weaponStar = Proto.proto_util.readUByte(msdata);
			fashion = Proto.proto_util.readUInt(msdata);
			wing = Proto.proto_util.readUInt(msdata);
			wingStar = Proto.proto_util.readUByte(msdata);
			suitRefine = Proto.proto_util.readUByte(msdata);
		}
		
		/// <summary>
		/// Must mirror read exactly; suitRefine closes the record.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeUByte(msdata, vip);
			Proto.proto_util.writeUInt(msdata, weapon);
			Proto.proto_util.writeUByte(msdata, weaponStar);
			Proto.proto_util.writeUInt(msdata, fashion);
			Proto.proto_util.writeUInt(msdata, wing);
			Proto.proto_util.writeUByte(msdata, wingStar);
			Proto.proto_util.writeUByte(msdata, suitRefine);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKingFigure> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingFigure v = new PKingFigure();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingFigure> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		public PKingFigure ShallowCopy()
        {
            return (PKingFigure)this.MemberwiseClone();
        }
		
		public PKingFigure DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingFigure __obj = new PKingFigure();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	[System.Serializable]
	public class PKingInfo
	{
		/// <summary>
		/// Created by the initializer so read can fill it in place; read calls role.read and never
		/// assigns a new PKingRole.
		/// </summary>
		public PKingRole role = new PKingRole();
		public PBaseAttr attr = new PBaseAttr();
		public List<PGoods> goodsList = new List<PGoods>();
		public List<PEquipPos> equipList = new List<PEquipPos>();
		
		public PKingInfo()
		{
			
		}
		
		/// <summary>
		/// Reads the nested role block, then the attribute block, then the goods list, then the
		/// equipment list. Each nested read starts where the previous one ended, so the parts must
		/// stay in this order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			role.read(msdata);
			attr.read(msdata);
			// goodsList and equipList are passed in rather than replaced, so an instance reused
			// for a second read keeps the same list objects.
			PGoods.readLoop(msdata, goodsList);
			PEquipPos.readLoop(msdata, equipList);
		}
		
		/// <summary>
		/// Writes the same four parts in the same order as read; moving any block shifts every
		/// later byte.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			role.write(msdata);
			attr.write(msdata);
			PGoods.writeLoop(msdata, goodsList);
			PEquipPos.writeLoop(msdata, equipList);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKingInfo> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingInfo v = new PKingInfo();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares role, attr, goodsList and equipList with the original, so changing a
		/// nested field or list through one object also changes it for the other.
		/// </summary>
		public PKingInfo ShallowCopy()
        {
            return (PKingInfo)this.MemberwiseClone();
        }
		
		/// <summary>
		/// The fresh PKingInfo builds its own role, attr and lists in its field initializers before
		/// read fills them, so the result shares none of those objects with this one.
		/// </summary>
		public PKingInfo DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingInfo __obj = new PKingInfo();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//每服声望排行
	[System.Serializable]
	public class PKingRepuRank
	{
		public ushort servId;         //服务器Id
		/// <summary>
		/// Filled by PKingRepuRankInfo.readLoop during read, so it starts as an empty list on a new
		/// instance.
		/// </summary>
		public List<PKingRepuRankInfo> list = new List<PKingRepuRankInfo>();        //玩家信息
		
		public PKingRepuRank()
		{
			
		}
		
		/// <summary>
		/// Reads servId, then the nested list of reputation entries with its own 16-bit count.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			servId = Proto.proto_util.readUShort(msdata);
			// PKingRepuRankInfo.readLoop appends without clearing, so reading into a reused
			// instance keeps the old entries ahead of the new ones.
			PKingRepuRankInfo.readLoop(msdata, list);
		}
		
		/// <summary>
		/// Writes servId, then the list's count and entries, which is the exact layout read
		/// expects.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, servId);
			PKingRepuRankInfo.writeLoop(msdata, list);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKingRepuRank> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingRepuRank v = new PKingRepuRank();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingRepuRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares list with the original, so adding an entry through either object is
		/// visible through both.
		/// </summary>
		public PKingRepuRank ShallowCopy()
        {
            return (PKingRepuRank)this.MemberwiseClone();
        }
		
		public PKingRepuRank DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingRepuRank __obj = new PKingRepuRank();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//每服声望排行
	[System.Serializable]
	public class PKingRepuRankInfo
	{
		/// <summary>
		/// An unsigned byte, so a position can only be 0 to 255.
		/// </summary>
		public byte pos;             //名次
		public string name = string.Empty;           //角色名字
		public uint repu;            //声望
		
		public PKingRepuRankInfo()
		{
			
		}
		
		/// <summary>
		/// Sequence: pos, name, repu.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			pos = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			repu = Proto.proto_util.readUInt(msdata);
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, repu);
		}
		
		/// <summary>
		/// Each entry is appended to p in stream order, so p ends in the order the writer used.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PKingRepuRankInfo> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingRepuRankInfo v = new PKingRepuRankInfo();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingRepuRankInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		public PKingRepuRankInfo ShallowCopy()
        {
            return (PKingRepuRankInfo)this.MemberwiseClone();
        }
		
		public PKingRepuRankInfo DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingRepuRankInfo __obj = new PKingRepuRankInfo();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	[System.Serializable]
	public class PKingRole
	{
		/// <summary>
		/// Unsigned 64-bit id, read and written first.
		/// </summary>
		public ulong id;
		public string name = string.Empty;
		public ushort level;
		public byte job;
		public byte vip;
		public string guildName = string.Empty;
		public uint weapon;
		public byte weaponStar;
		public uint fashion;
		public uint wing;
		public byte wingStar;
		public ulong charm;
		public byte loveState;
		public string loveName = string.Empty;
		public uint loveIntimate;
		public string customIcon = string.Empty;
		public ushort servId;
		public byte suitRefine;
		public ushort medal;
		
		public PKingRole()
		{
			
		}
		
		/// <summary>
		/// Reads nineteen values in a fixed sequence, four of them strings: name, guildName,
		/// loveName and customIcon. Because strings sit throughout the record, the position of each
		/// later value depends on those strings' encoded lengths.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			level = Proto.proto_util.readUShort(msdata);
			job = Proto.proto_util.readUByte(msdata);
			vip = Proto.proto_util.readUByte(msdata);
			guildName = Proto.proto_util.readString(msdata);
			weapon = Proto.proto_util.readUInt(msdata);
			weaponStar = Proto.proto_util.readUByte(msdata);
			fashion = Proto.proto_util.readUInt(msdata);
			wing = Proto.proto_util.readUInt(msdata);
			wingStar = Proto.proto_util.readUByte(msdata);
			charm = Proto.proto_util.readULong(msdata);
			loveState = Proto.proto_util.readUByte(msdata);
			loveName = Proto.proto_util.readString(msdata);
			loveIntimate = Proto.proto_util.readUInt(msdata);
			customIcon = Proto.proto_util.readString(msdata);
			servId = Proto.proto_util.readUShort(msdata);
			suitRefine = Proto.proto_util.readUByte(msdata);
			medal = Proto.proto_util.readUShort(msdata);
		}
		
		/// <summary>
		/// Must match read value for value. In both methods medal is the last value and id is the
		/// first.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeULong(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeUByte(msdata, vip);
			Proto.proto_util.writeString(msdata, guildName);
			Proto.proto_util.writeUInt(msdata, weapon);
			Proto.proto_util.writeUByte(msdata, weaponStar);
			Proto.proto_util.writeUInt(msdata, fashion);
			Proto.proto_util.writeUInt(msdata, wing);
			Proto.proto_util.writeUByte(msdata, wingStar);
			Proto.proto_util.writeULong(msdata, charm);
			Proto.proto_util.writeUByte(msdata, loveState);
			Proto.proto_util.writeString(msdata, loveName);
			Proto.proto_util.writeUInt(msdata, loveIntimate);
			Proto.proto_util.writeString(msdata, customIcon);
			Proto.proto_util.writeUShort(msdata, servId);
			Proto.proto_util.writeUByte(msdata, suitRefine);
			Proto.proto_util.writeUShort(msdata, medal);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKingRole> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingRole v = new PKingRole();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingRole> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the four string fields, which are immutable, and copies the value
		/// fields, so the two objects can be changed independently.
		/// </summary>
		public PKingRole ShallowCopy()
        {
            return (PKingRole)this.MemberwiseClone();
        }
		
		public PKingRole DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingRole __obj = new PKingRole();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//皇位点赞活动排行
	[System.Serializable]
	public class PKingVoteRank
	{
		/// <summary>
		/// An unsigned byte, so a position can only be 0 to 255.
		/// </summary>
		public byte pos;             //名次
		public string name = string.Empty;           //角色名字
		public uint repu;            //声望
		public uint voteNum;         //赞数
		
		public PKingVoteRank()
		{
			
		}
		
		/// <summary>
		/// Sequence: pos, name, repu, voteNum. The first three follow the same layout as
		/// PKingRepuRankInfo, and voteNum is added at the end.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			pos = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			repu = Proto.proto_util.readUInt(msdata);
			voteNum = Proto.proto_util.readUInt(msdata);
		}
		
		/// <summary>
		/// Keeps voteNum last, matching read.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, repu);
			Proto.proto_util.writeUInt(msdata, voteNum);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKingVoteRank> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingVoteRank v = new PKingVoteRank();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingVoteRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		public PKingVoteRank ShallowCopy()
        {
            return (PKingVoteRank)this.MemberwiseClone();
        }
		
		public PKingVoteRank DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingVoteRank __obj = new PKingVoteRank();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//皇位点赞活动选手
	[System.Serializable]
	public class PKingVoteRole
	{
		public ulong id;           //竞争者id
		public string name = string.Empty;            //竞争者名字
		public ushort level;          //竞争者等级
		public byte job;              //竞争者职业
		public string customIcon = string.Empty;        //角色头像url
		public uint voteNum;          //赞数
		/// <summary>
		/// Read and written as an unsigned byte, the final value of the record.
		/// </summary>
		public byte myVote;           //0:没赞过;1:已点赞
		
		public PKingVoteRole()
		{
			
		}
		
		/// <summary>
		/// Sequence: id, name, level, job, customIcon, voteNum, myVote. The first five values
		/// follow the same layout as PKingEnemy; the two after them differ.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			level = Proto.proto_util.readUShort(msdata);
			job = Proto.proto_util.readUByte(msdata);
			customIcon = Proto.proto_util.readString(msdata);
			voteNum = Proto.proto_util.readUInt(msdata);
			myVote = Proto.proto_util.readUByte(msdata);
		}
		
		/// <summary>
		/// Mirrors read; the one-byte myVote is written last.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeULong(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeString(msdata, customIcon);
			Proto.proto_util.writeUInt(msdata, voteNum);
			Proto.proto_util.writeUByte(msdata, myVote);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKingVoteRole> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKingVoteRole v = new PKingVoteRole();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKingVoteRole> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		public PKingVoteRole ShallowCopy()
        {
            return (PKingVoteRole)this.MemberwiseClone();
        }
		
		public PKingVoteRole DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKingVoteRole __obj = new PKingVoteRole();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//跨服皇陵决斗玩家场景
	[System.Serializable]
	public class PKwFinalActor
	{
		/// <summary>
		/// Created by the initializer, and filled in place by read through role.read.
		/// </summary>
		public PKwFinalRole role = new PKwFinalRole();
		public uint flower;         //烟花
		public ushort hurtAdd;        //伤害加成
		
		public PKwFinalActor()
		{
			
		}
		
		/// <summary>
		/// The nested role comes first, followed by flower and then hurtAdd, so the role's full
		/// encoded length decides where flower starts.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			role.read(msdata);
			flower = Proto.proto_util.readUInt(msdata);
			hurtAdd = Proto.proto_util.readUShort(msdata);
		}
		
		/// <summary>
		/// Writes the nested role, then flower, then hurtAdd, matching read.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			role.write(msdata);
			Proto.proto_util.writeUInt(msdata, flower);
			Proto.proto_util.writeUShort(msdata, hurtAdd);
		}
		
		public static void readLoop(MemoryStream msdata, List<PKwFinalActor> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKwFinalActor v = new PKwFinalActor();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PKwFinalActor> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the same PKwFinalRole object, so changing a field through either
		/// actor's role changes it for both.
		/// </summary>
		public PKwFinalActor ShallowCopy()
        {
            return (PKwFinalActor)this.MemberwiseClone();
        }
		
		/// <summary>
		/// The new actor builds its own PKwFinalRole in its field initializer before read fills it,
		/// so the copy shares no role object with this one.
		/// </summary>
		public PKwFinalActor DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKwFinalActor __obj = new PKwFinalActor();
		    __obj.read(ms);
			return __obj;
		}
	}
	
	//跨服皇陵决斗排行
	[System.Serializable]
	public class PKwFinalRank
	{
		/// <summary>
		/// Read and written as an unsigned 16-bit value, so it covers places 0 to 65535, unlike the
		/// byte-wide rank in PJobDuelRank.
		/// </summary>
		public ushort rank;           //第几名
		public ulong roleId;       //角色ID
		public string name = string.Empty;         //角色昵称
		public uint score;        //积分
		public uint kill;         //击杀数
		public ushort serverId;       //区服
		
		public PKwFinalRank()
		{
			
		}
		
		/// <summary>
		/// Sequence: rank, roleId, name, score, kill, serverId.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			rank = Proto.proto_util.readUShort(msdata);
			roleId = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			score = Proto.proto_util.readUInt(msdata);
			kill = Proto.proto_util.readUInt(msdata);
			serverId = Proto.proto_util.readUShort(msdata);
		}
		
		/// <summary>
		/// Must stay in the same sequence as read; serverId is the last value.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, rank);
			Proto.proto_util.writeULong(msdata, roleId);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, score);
			Proto.proto_util.writeUInt(msdata, kill);
			Proto.proto_util.writeUShort(msdata, serverId);
		}
		
		/// <summary>
		/// Reads the signed 16-bit count, then appends that many ranks to p. A stream holding a
		/// count of zero leaves p unchanged.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PKwFinalRank> p)
		{
			short vc = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < vc; ++i)
			{
				PKwFinalRank v = new PKwFinalRank();
			    v.read(msdata);
			    p.Add(v);
			}
		}
		
		/// <summary>
		/// Writes the list length as a short, then each rank in list order, so readLoop rebuilds
		/// the list in the same order.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PKwFinalRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
			{
				v.write(msdata);
			}
		}
		
		public PKwFinalRank ShallowCopy()
        {
            return (PKwFinalRank)this.MemberwiseClone();
        }
		
		/// <summary>
		/// Serializes into a scratch stream, rewinds it, and reads the bytes into a new
		/// PKwFinalRank; the copy holds only what write emits.
		/// </summary>
		public PKwFinalRank DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PKwFinalRank __obj = new PKwFinalRank();
		    __obj.read(ms);
			return __obj;
		}
	}
	
}

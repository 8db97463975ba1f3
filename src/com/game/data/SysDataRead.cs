/*
 * Decodes one binary blob of static game tables into nested dictionaries. Read copies the bytes
 * into a MemoryStream and consumes it strictly front to back through proto_util and DataRead_Ex
 * readers. The blob is a fixed sequence of tables. Each table is a name string, a ushort record
 * count, then that many records whose fields carry no tags, so every field must be read with the
 * writer's reader and in the writer's order. Each record becomes a value object stored as object
 * under its unikey, and each table's dictionary is stored under the name read from the data.
 */
using com.game.manager;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

#region 模块1
namespace com.game.data
{//DataRead
using Proto;
	/// <summary>
	/// Stateless holder for Read. It keeps no fields, so every call decodes its input from scratch
	/// and returns a newly built structure that shares nothing with earlier calls.
	/// </summary>
	public class SysDataRead {
		/// <summary>
		/// Walks the whole buffer once and returns table name to (unikey to record). The tables are
		/// read in the hard-coded order below with no seeking or lookahead. This method and the
		/// producer of the data must therefore agree on table order, field order and the reader
		/// used for each field. One extra, missing or differently read field in any record shifts
		/// every later read. There is no try/catch, so an exception from a reader or from a
		/// duplicate key ends the call and no partial result is returned.
		/// </summary>
		public static Dictionary<string,Dictionary<uint,object >>  Read(byte[] data){
			// The stream holds a private copy of the input, so decoding never touches the caller's
			// array, and the read position belongs to this method alone.
			MemoryStream stream;
			stream = new MemoryStream();
			// A null data throws here when Length is evaluated. An empty array gives an empty
			// stream, and the first table read below then has nothing to consume.
			stream.Write(data,0,data.Length);
			// Write leaves the position at the end of the copied bytes. Rewinding to 0 is
			// required; without it the first readString would start past all of the data.
			stream.Position = 0;	
			#region 划船玩法 数据表 SysConvoy
			// Outer result. Each table's inner dictionary is inserted as soon as its name is known
			// and filled afterwards through the same reference, so the records still appear in the
			// result.
			Dictionary<string,Dictionary<uint,object >> dic = new Dictionary<string, Dictionary<uint, object>>();
			// keyName, dicTemp and len are reused by every table section below. Each section
			// assigns all three before using them, so no value carries over from one table into
			// the next.
			string keyName = null;
			Dictionary<uint,object> dicTemp = null;
			ushort len = 0;
			// The table key comes from the data, not from the region label above it. Several
			// labels differ from the value type they hold, and callers must look tables up by the
			// string the blob carries.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			// Dictionary.Add throws ArgumentException if two tables in the blob carry the same
			// name, which aborts the whole read before anything is returned.
			dic.Add (keyName, dicTemp);
			// The record count is a ushort, so one table holds at most 65535 records. A count of 0
			// skips the loop, but the empty inner dictionary stays registered under its name.
			len = proto_util.readUShort(stream);
			// The ushort count widens to int for the comparison, so i can reach 65535 without
			// overflow. For a count of 3 the body runs for i = 0, 1 and 2, and then the next
			// table's name is read.
			for(int i=0;i<len;i++){
				// A fresh value object per record. Each is stored as object, so consumers must
				// cast entries of this table back to ConvoyVo.
				ConvoyVo vo = new ConvoyVo();
				// Every record in every table begins with an unsigned unikey read by readUInt, and
				// that value becomes the record's key in the inner dictionary.
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.color = proto_util.readUInt(stream);
				// cost is a repeated field decoded by DataRead_Ex.readLoopUInt. How far that
				// helper advances the stream decides where fame and every later field of this
				// record begin.
				vo.cost = DataRead_Ex.readLoopUInt(stream);
				vo.fame = proto_util.readUInt(stream);
				vo.gold = proto_util.readUInt(stream);
				vo.model = proto_util.readUInt(stream);
				vo.print = proto_util.readUInt(stream);
				vo.model_radio = proto_util.readUInt(stream);
				vo.hp = proto_util.readUInt(stream);
				vo.hurt = proto_util.readUInt(stream);
				// Add is used rather than the indexer, so a second record with the same unikey
				// throws instead of replacing the first. For unikeys 7, 9 and 7, the third record
				// aborts Read.
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysAchievementTitle
			// Title rows use the same key-then-fields pattern. Here color is read with readInt,
			// while the convoy table read its color with readUInt, so the reader for each field
			// follows this table's writer, not the field's name. att is the only looped field and
			// the last one, so readLoopUInt2 decides where the next record's unikey begins.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysAchievementTitleVo vo = new SysAchievementTitleVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.achievement = proto_util.readUInt(stream);
				vo.title_name = proto_util.readString(stream);
				vo.color = proto_util.readInt(stream);
				vo.res_id = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysAchievementType
			// Four plain fields and no loops. type is signed here, while later tables read fields
			// named type with readUInt or readUByte, so a reader choice can't be copied from one
			// table to another.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysAchievementTypeVo vo = new SysAchievementTypeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysAchievement
			// condition is read with readULong, one of the two readULong calls in this method; the
			// other is fight in the job-duel rank table. It must keep that reader or attr and
			// every field after it decode from the wrong position. attr sits between fixed fields,
			// so readLoopUInt's progress also places reward and dec.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysAchievementVo vo = new SysAchievementVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.condition = proto_util.readULong(stream);
				vo.attr = DataRead_Ex.readLoopUInt(stream);
				vo.reward = proto_util.readInt(stream);
				vo.dec = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Achieve
			// The region is labelled Achieve but fills SysAchieveVo objects, and the label is
			// never used at run time. describe, condition and reward stay raw strings; nothing in
			// this method splits or converts them.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysAchieveVo vo = new SysAchieveVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.describe = proto_util.readString(stream);
				vo.condition = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysAdventure
			// Adventure rows: map_id, gold_reward and expedition as signed ints, extra_reward as
			// an unparsed string, then a trailing signed level.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysAdventure vo = new SysAdventure();
				vo.unikey = proto_util.readUInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.expedition = proto_util.readInt(stream);
				vo.extra_reward = proto_util.readString(stream);
				vo.level = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysBossCard
			// Boss-card rows end with two different loop helpers: number through readLoopUInt,
			// then att through readLoopUInt3. They must run in this order, because each starts
			// where the previous one stopped.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysBossCard vo = new SysBossCard();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readUInt(stream);
				vo.color = proto_util.readUInt(stream);
				vo.fragment = proto_util.readUInt(stream);
				vo.number = DataRead_Ex.readLoopUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt3(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysBraveDuelItem
			// Three looped fields run back to back: effect via readLoopUInt2, then honor and diam
			// via readLoopUInt. They come before the fixed icon, so icon's position depends
			// entirely on how much those helpers consume.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysBraveDuelItemVo vo = new SysBraveDuelItemVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.use = proto_util.readString(stream);
				vo.effect = DataRead_Ex.readLoopUInt2(stream);
				vo.honor = DataRead_Ex.readLoopUInt(stream);
				vo.diam = DataRead_Ex.readLoopUInt(stream);
				vo.icon = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysBraveDuelRank
			// Rank rows read section, figure and rank_id unsigned, then rank and reward as loops,
			// and title last. The pet duel rank table further down repeats this layout without the
			// trailing title.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysBraveDuelRankVo vo = new SysBraveDuelRankVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.section = proto_util.readUInt(stream);
				vo.figure = proto_util.readUInt(stream);
				vo.rank_id = proto_util.readUInt(stream);
				vo.rank = DataRead_Ex.readLoopUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.title = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysBuff
			// Buff rows interleave readBool flags (is_debuff, dead_remove, show, can_turn) with
			// signed ints. valueArray comes through readLoopInt, the signed loop helper. Moving
			// any flag relative to its neighbouring ints changes which bytes each field receives.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysBuffVo vo = new SysBuffVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.is_debuff = proto_util.readBool(stream);
				vo.type = proto_util.readInt(stream);
				vo.valueArray = DataRead_Ex.readLoopInt(stream);
				vo.last_type = proto_util.readInt(stream);
				vo.last_val = proto_util.readInt(stream);
				vo.last_val_pet = proto_util.readInt(stream);
				vo.last_interval = proto_util.readInt(stream);
				vo.dead_remove = proto_util.readBool(stream);
				vo.res = proto_util.readInt(stream);
				vo.show = proto_util.readBool(stream);
				vo.effect = proto_util.readInt(stream);
				vo.eff_position = proto_util.readInt(stream);
				vo.can_turn = proto_util.readBool(stream);
				vo.target = proto_util.readInt(stream);
				vo.state_perform = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysCardCost
			// Card cost rows: unsigned type, looped cost, then unsigned num. num is read after the
			// loop, so it is correct only if readLoopUInt stops exactly where the writer ended the
			// list.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysCardCostVo vo = new SysCardCostVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.cost = DataRead_Ex.readLoopUInt(stream);
				vo.num = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysCardPart
			// Card parts carry three loops in a row: part through readLoopUInt, then attr and
			// attr_use through readLoopUInt3. No fixed field follows them, so the next record's
			// unikey starts where attr_use ends.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysCardPartVo vo = new SysCardPartVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.part = DataRead_Ex.readLoopUInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt3(stream);
				vo.attr_use = DataRead_Ex.readLoopUInt3(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysCardSmelt
			// Smelt rows are just an unsigned id and a readLoopUInt2 reward list. The later
			// SysSmelt table uses the same layout but is read into its own type under its own key.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysCardSmeltVo vo = new SysCardSmeltVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysChallengeGodReward
			// Challenge-god reward rows: a signed id and goods_reward kept as one unparsed string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysChallengeGodReward vo = new SysChallengeGodReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.goods_reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysChouJiangReward
			// Lottery reward rows: signed type, lvl and item, then special as a raw string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysChouJiangReward vo = new SysChouJiangReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.item = proto_util.readInt(stream);
				vo.special = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysCloset
			// Closet rows alternate signed ints and strings. number is read as a string here,
			// although the boss-card table reads a field of the same name through readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysClosetVo vo = new SysClosetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.skill = proto_util.readString(stream);
				vo.fragment = proto_util.readInt(stream);
				vo.number = proto_util.readString(stream);
				vo.resolve_soul = proto_util.readInt(stream);
				vo.ext_effect = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysColor
			// Colour rows: four signed ints after the key, with no strings or loops.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysColorVo vo = new SysColorVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.item = proto_util.readInt(stream);
				vo.number = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				vo.effect = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysConfig
			// Config rows pair a signed num and a name with value as a string. Nothing here
			// converts value, so its meaning is left to whoever reads the entry.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysConfigVo vo = new SysConfigVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.num = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.value = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysContract
			// Contract rows: two unsigned loops, att then goods, followed by number, diam and
			// vip_lvl. Those three fixed fields depend on both loops being consumed correctly.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysContractVo vo = new SysContractVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt(stream);
				vo.number = proto_util.readUInt(stream);
				vo.diam = proto_util.readUInt(stream);
				vo.vip_lvl = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysCopyPoint
			// Copy-point rows keep typeList and posList as two strings; any splitting into lists
			// happens outside this method.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysCopyPointVo vo = new SysCopyPointVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.typeList = proto_util.readString(stream);
				vo.posList = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysCrossServerBoss
			// Cross-server boss rows: unsigned id, monster and max_harm, then show_reward through
			// readLoopUInt2 as the final field.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysCrossServerBossVo vo = new SysCrossServerBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.monster = proto_util.readUInt(stream);
				vo.max_harm = proto_util.readUInt(stream);
				vo.show_reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDaemonisland
			// Island rows are three signed ints followed by nine strings in a row, from list to
			// remark. Swapping two adjacent string reads would store text under the wrong field
			// without raising any error.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDaemonislandVo vo = new SysDaemonislandVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.parentId = proto_util.readInt(stream);
				vo.list = proto_util.readString(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readString(stream);
				vo.monster_icon = proto_util.readString(stream);
				vo.boss_icon = proto_util.readString(stream);
				vo.award1 = proto_util.readString(stream);
				vo.award2 = proto_util.readString(stream);
				vo.award3 = proto_util.readString(stream);
				vo.remark = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDailyActivityDungeon
			// These rows hold only two loops: map_id through readLoopUInt and need_lvl through
			// readLoopByte. This is the only readLoopByte call in the method.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDailyActivityDungeonVo vo = new SysDailyActivityDungeonVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.map_id = DataRead_Ex.readLoopUInt(stream);
				vo.need_lvl = DataRead_Ex.readLoopByte(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDailyActivity
			// Activity rows: times, rewards, info, mode and des stay raw strings, while limit,
			// each and max are decoded as signed ints between them.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDailyActivityVo vo = new SysDailyActivityVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.times = proto_util.readString(stream);
				vo.limit = proto_util.readInt(stream);
				vo.each = proto_util.readInt(stream);
				vo.max = proto_util.readInt(stream);
				vo.rewards = proto_util.readString(stream);
				vo.info = proto_util.readString(stream);
				vo.mode = proto_util.readString(stream);
				vo.des = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDailyBuff
			// Daily buff rows: signed id and type, then name and desc. The SystemBuff table later
			// reads the identical layout into its own type.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDailyBuffVo vo = new SysDailyBuffVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDailyDesc
			// Description rows have seventeen fields after the key, mostly signed ints. item_index
			// is a string even though exp_index and silver_index beside it are ints, so a uniform
			// reader for the *_index columns would misread the record.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDailyDescVo vo = new SysDailyDescVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.output = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.times_min = proto_util.readInt(stream);
				vo.times_max = proto_util.readInt(stream);
				vo.count_down = proto_util.readInt(stream);
				vo.npc = proto_util.readString(stream);
				vo.entrust = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.exp_index = proto_util.readInt(stream);
				vo.silver_index = proto_util.readInt(stream);
				vo.item_index = proto_util.readString(stream);
				vo.show_box = proto_util.readInt(stream);
				vo.entrust_id = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDailyGoal
			// Daily goal rows: icon is a signed loop via readLoopInt. start_time and end_time are
			// strings, so no time parsing happens at load.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDailyGoalVo vo = new SysDailyGoalVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = DataRead_Ex.readLoopInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.item_reward = proto_util.readString(stream);
				vo.need_times = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				vo.start_time = proto_util.readString(stream);
				vo.end_time = proto_util.readString(stream);
				vo.res_id = proto_util.readInt(stream);
				vo.direction = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDailyNotice
			// Weekday notice rows: an unsigned id, then seven strings from monday to sunday.
			// WeekActivity near the end reads the same layout into its own type.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDailyNoticeVo vo = new SysDailyNoticeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.monday = proto_util.readString(stream);
				vo.tuesday = proto_util.readString(stream);
				vo.wednesday = proto_util.readString(stream);
				vo.thursday = proto_util.readString(stream);
				vo.friday = proto_util.readString(stream);
				vo.saturday = proto_util.readString(stream);
				vo.sunday = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDailyTask
			// Daily task rows: loop_type comes from readUByte and finish from readBool. Both sit
			// between other fields, so their readers fix where number and desc begin.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDailyTaskVo vo = new SysDailyTaskVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.loop_type = proto_util.readUByte(stream);
				vo.number = proto_util.readUInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.finish = proto_util.readBool(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDeed
			// Deed rows: eight signed ints around name and val. val is read as a string, not a
			// number.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDeedVo vo = new SysDeedVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.lvl_limit = proto_util.readInt(stream);
				vo.item_id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.val = proto_util.readString(stream);
				vo.vip_lvl = proto_util.readInt(stream);
				vo.money = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDigger
			// Digger rows: unsigned type and lvl, then a show list through readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDigger vo = new SysDigger();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.show = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDungeonHelp
			// Dungeon help rows: data_1 to data_3 are three strings in sequence, followed by goods
			// and help strings, and end with a signed dun_type.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDungeonHelpVo vo = new SysDungeonHelpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.target = proto_util.readString(stream);
				vo.time = proto_util.readInt(stream);
				vo.data_1 = proto_util.readString(stream);
				vo.data_2 = proto_util.readString(stream);
				vo.data_3 = proto_util.readString(stream);
				vo.goods = proto_util.readString(stream);
				vo.help = proto_util.readString(stream);
				vo.dun_type = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDungeonMon
			// Dungeon monster rows: a signed map_id and the monster list as one unparsed string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDungeonMon vo = new SysDungeonMon();
				vo.unikey = proto_util.readUInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.list = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDungeonReward
			// Dungeon reward rows: three goods_reward lists through readLoopUInt3, one per slot,
			// placed between is_draw and the show string. The three calls must stay in the order
			// 1, 2, 3 to match the stored lists.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDungeonRewardVo vo = new SysDungeonRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.role_exp = proto_util.readInt(stream);
				vo.trump_exp = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.first_goods = proto_util.readString(stream);
				vo.first_soul = proto_util.readInt(stream);
				vo.is_draw = proto_util.readInt(stream);
				vo.goods_reward1 = DataRead_Ex.readLoopUInt3(stream);
				vo.goods_reward2 = DataRead_Ex.readLoopUInt3(stream);
				vo.goods_reward3 = DataRead_Ex.readLoopUInt3(stream);
				vo.show = proto_util.readString(stream);
				vo.mon_info = proto_util.readString(stream);
				vo.ext_goods = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysDungeonTree
			// Dungeon tree rows open like the island rows (id, type, parentId, list, name, icon),
			// then read anim, remark and allstars as strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysDungeonTreeVo vo = new SysDungeonTreeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.parentId = proto_util.readInt(stream);
				vo.list = proto_util.readString(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readString(stream);
				vo.anim = proto_util.readString(stream);
				vo.remark = proto_util.readString(stream);
				vo.allstars = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEffect
			// Effect rows: three effect-phase strings, several signed ints, and mul_language as a
			// readBool between environ_eff_level and effect_type.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEffectVo vo = new SysEffectVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.effect_start = proto_util.readString(stream);
				vo.effect_keep = proto_util.readString(stream);
				vo.effect_end = proto_util.readString(stream);
				vo.skill_id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.width = proto_util.readInt(stream);
				vo.height = proto_util.readInt(stream);
				vo.environ_eff_level = proto_util.readInt(stream);
				vo.mul_language = proto_util.readBool(stream);
				vo.effect_type = proto_util.readInt(stream);
				vo.link = proto_util.readInt(stream);
				vo.frameCount = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEquipGrowTarget
			// Grow target rows: unsigned id, then att via readLoopUInt. The polish, strengthen,
			// transform and pet-equip target tables below use this same three-field layout.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEquipGrowTargetVo vo = new SysEquipGrowTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEquipmentGrow
			// Equipment grow rows: grow_cost is a signed loop via readLoopInt, placed between the
			// signed lvl and lvl_up_cost.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEquipmentGrowVo vo = new SysEquipmentGrowVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.grow_cost = DataRead_Ex.readLoopInt(stream);
				vo.lvl_up_cost = proto_util.readInt(stream);
				vo.grow_limit = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEquipPolishTarget
			// Same id-plus-att-loop layout as the grow target table, stored under its own key and
			// type.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEquipPolishTargetVo vo = new SysEquipPolishTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEquipStrTarget
			// Same id-plus-att-loop layout again, for strengthening targets.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEquipStrTargetVo vo = new SysEquipStrTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEquipTrans
			// Transform rows: exp is read unsigned but silver signed, so the two amounts use
			// different readers.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEquipTrans vo = new SysEquipTrans();
				vo.unikey = proto_util.readUInt(stream);
				vo.exp = proto_util.readUInt(stream);
				vo.silver = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEquipTransTarget
			// Same id-plus-att-loop layout as the other target tables.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEquipTransTarget vo = new SysEquipTransTarget();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysEquip
			// Equipment rows are among the longest records here. Dozens of fixed fields are mixed
			// with five loops: gem_type via readLoopInt, and extra_attr, grow_attr and destroy via
			// readLoopUInt2. readBool flags appear throughout, including can_sell, sell_prompt,
			// can_drop, destruct_prompt and can_market.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysEquipVo vo = new SysEquipVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.right_icon = proto_util.readInt(stream);
				vo.down_icon = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.shield_ratio = proto_util.readInt(stream);
				vo.can_sell = proto_util.readBool(stream);
				vo.sell_prompt = proto_util.readBool(stream);
				vo.price = proto_util.readInt(stream);
				vo.can_drop = proto_util.readBool(stream);
				vo.destruct_prompt = proto_util.readBool(stream);
				vo.use_tips = proto_util.readString(stream);
				vo.max_stack = proto_util.readInt(stream);
				vo.job = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pos = proto_util.readInt(stream);
				// gem_type is the first loop in the record. Every field from grade onward depends
				// on readLoopInt stopping where the writer ended the list.
				vo.gem_type = DataRead_Ex.readLoopInt(stream);
				vo.grade = proto_util.readInt(stream);
				vo.material = proto_util.readString(stream);
				vo.advanced_att = proto_util.readString(stream);
				vo.stren_att = proto_util.readString(stream);
				vo.refine_att = proto_util.readString(stream);
				vo.appraise = proto_util.readString(stream);
				vo.holy_appraise = proto_util.readString(stream);
				vo.equip_skill = proto_util.readInt(stream);
				vo.max_stren = proto_util.readInt(stream);
				vo.stren_type = proto_util.readString(stream);
				// hp through def_m are seven strings in a row holding attribute values; no numeric
				// conversion happens here.
				vo.hp = proto_util.readString(stream);
				vo.att_p_min = proto_util.readString(stream);
				vo.att_p_max = proto_util.readString(stream);
				vo.att_m_min = proto_util.readString(stream);
				vo.att_m_max = proto_util.readString(stream);
				vo.def_p = proto_util.readString(stream);
				vo.def_m = proto_util.readString(stream);
				// extra_attr and grow_attr are two readLoopUInt2 lists in a row. Reordering them
				// would swap their contents without any error.
				vo.extra_attr = DataRead_Ex.readLoopUInt2(stream);
				vo.grow_attr = DataRead_Ex.readLoopUInt2(stream);
				vo.goods_price = proto_util.readInt(stream);
				vo.resource_id = proto_util.readInt(stream);
				vo.print = proto_util.readInt(stream);
				vo.skin_effect = proto_util.readString(stream);
				vo.sex = proto_util.readInt(stream);
				vo.suit_id = proto_util.readInt(stream);
				vo.ava_book = proto_util.readInt(stream);
				vo.display = proto_util.readString(stream);
				vo.can_market = proto_util.readBool(stream);
				vo.color = proto_util.readInt(stream);
				vo.spend = proto_util.readInt(stream);
				vo.source = proto_util.readString(stream);
				vo.sort = proto_util.readInt(stream);
				// destroy is the last field, so its loop helper determines where the next
				// equipment record's unikey starts.
				vo.destroy = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysErrorCode
			// Error-code rows: a signed id and its desc text.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysErrorCodeVo vo = new SysErrorCodeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysExchange
			// Exchange rows: rewarditemid, higheritemid and needs are strings between the signed
			// type and limit.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysExchangeVo vo = new SysExchangeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.rewarditemid = proto_util.readString(stream);
				vo.higheritemid = proto_util.readString(stream);
				vo.needs = proto_util.readString(stream);
				vo.limit = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysExploration
			// Exploration rows: a field named ID in capitals follows type and star; name, desc and
			// reward_show are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysExploration vo = new SysExploration();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.ID = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.res_id = proto_util.readInt(stream);
				vo.reward_show = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysExtraction
			// Extraction rows: star, exp and effect as three signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysExtractionVo vo = new SysExtractionVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.effect = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Sysfame
			// Fame rows follow the achievement-title layout, with unsigned fame in place of
			// achievement and no color field.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysfameVo vo = new SysfameVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.fame = proto_util.readUInt(stream);
				vo.title_name = proto_util.readString(stream);
				vo.res_id = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysFightAwake
			// Fight-awake rows carry three readLoopUInt lists: skill, continuity_attack and price.
			// price is last, so the next record starts after its list.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysFightAwakeVo vo = new SysFightAwakeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.model = proto_util.readUInt(stream);
				vo.res = proto_util.readUInt(stream);
				vo.route = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readUInt(stream);
				vo.talent_skill = proto_util.readUInt(stream);
				vo.skill = DataRead_Ex.readLoopUInt(stream);
				vo.continuity_attack = DataRead_Ex.readLoopUInt(stream);
				vo.speed = proto_util.readUInt(stream);
				vo.model_radio = proto_util.readUInt(stream);
				vo.show_angle = proto_util.readUInt(stream);
				vo.condition = proto_util.readUInt(stream);
				vo.condition_desc = proto_util.readString(stream);
				vo.price = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysFightReward
			// Fight reward rows: three signed reward amounts and goods_reward as a string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysFightReward vo = new SysFightReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.diam_reward = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.arena_reward = proto_util.readInt(stream);
				vo.goods_reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysFindBack
			// Find-back rows: unsigned id and type around a name string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysFindBackVo vo = new SysFindBackVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysFishing
			// Fishing rows: signed type, model as a string, and signed probability.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysFishingVo vo = new SysFishingVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.model = proto_util.readString(stream);
				vo.probability = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysFlowerTarget
			// Flower target rows: att and att_sum as strings, then a signed charm. The intimate
			// target table has the same opening plus a relationship string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysFlowerTargetVo vo = new SysFlowerTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				vo.att_sum = proto_util.readString(stream);
				vo.charm = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysForest
			// Forest rows: seven signed or string fields and no loops.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysForest vo = new SysForest();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.pro = proto_util.readInt(stream);
				vo.repu = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysFunctionOpen
			// Function-open rows: signed id, level and hid around a desc string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysFunctionOpen vo = new SysFunctionOpen();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.hid = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGemCarve
			// Gem carve rows: an unsigned id and a goods list via readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGemCarve vo = new SysGemCarve();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGemReward
			// Gem reward rows: unsigned type and value, then reward via readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGemRewardVo vo = new SysGemRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.value = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGift
			// Gift rows: signed id and type, then goods via readLoopUInt3.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGiftVo vo = new SysGiftVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt3(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGoldRushReward
			// Gold-rush reward rows place the reward loop in the middle, so tips, icon, name and
			// color are read only after readLoopUInt2 returns.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGoldRushRewardVo vo = new SysGoldRushRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.time = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.tips = proto_util.readString(stream);
				vo.icon = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.color = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGoldRush
			// Gold-rush rows: the reward loop sits between hp and time, so time depends on it.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGoldRushVo vo = new SysGoldRushVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.hp = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.time = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGrowTask
			// Grow task rows: icon via readLoopInt, next as a signed int, and condition and reward
			// as strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGrowTaskVo vo = new SysGrowTaskVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = DataRead_Ex.readLoopInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.dec = proto_util.readString(stream);
				vo.jump_ui = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuardStar
			// Guard star rows: five signed ints and no strings or loops.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuardStarVo vo = new SysGuardStarVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.attr = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.probability = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuardSublimate
			// Guard sublimate rows: goods via readLoopUInt3, then chance via readLoopUInt, then a
			// signed is_close read after both loops.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuardSublimateVo vo = new SysGuardSublimateVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.skill = proto_util.readInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt3(stream);
				vo.chance = DataRead_Ex.readLoopUInt(stream);
				vo.is_close = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuardTarget
			// Guard target rows: unsigned id but signed type and need, then attr via
			// readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuardTargetVo vo = new SysGuardTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.need = proto_util.readInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuard
			// Guard rows: money_type is the only fixed field read with readUInt among signed ints.
			// Three loops then run back to back (lvlup_cost, lvlup_cost_gold, lvlup_attr) using
			// readLoopUInt2, readLoopUInt and readLoopUInt2. classify and model_radio follow them.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuardVo vo = new SysGuardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.model = proto_util.readInt(stream);
				vo.print = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.effect = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.previous = proto_util.readInt(stream);
				vo.attr = proto_util.readString(stream);
				vo.equiped_attr = proto_util.readString(stream);
				vo.money_type = proto_util.readUInt(stream);
				vo.price = proto_util.readInt(stream);
				vo.height = proto_util.readInt(stream);
				vo.lvlup_cost = DataRead_Ex.readLoopUInt2(stream);
				vo.lvlup_cost_gold = DataRead_Ex.readLoopUInt(stream);
				vo.lvlup_attr = DataRead_Ex.readLoopUInt2(stream);
				vo.classify = proto_util.readInt(stream);
				vo.model_radio = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuideLimitVo
			// Guide-limit rows: a capitalised ID, an unsigned start_npc, and rules as a string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuideLimitVo vo = new SysGuideLimitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.ID = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.start_npc = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.rules = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuideProduct
			// Guide-product rows: a signed guide_type and a guide_to string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuideProduct vo = new SysGuideProduct();
				vo.unikey = proto_util.readUInt(stream);
				vo.guide_type = proto_util.readInt(stream);
				vo.guide_to = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuide
			// Guide rows: condition, guide_describe and talk strings interleaved with signed type
			// fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuideVo vo = new SysGuideVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.guideID = proto_util.readInt(stream);
				vo.trigger_type = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.guide_type = proto_util.readInt(stream);
				vo.guide_describe = proto_util.readString(stream);
				vo.talk = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildActivityReward
			// Guild activity reward rows: a signed id and goods via readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildActivityRewardVo vo = new SysGuildActivityRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildAnimal
			// Guild animal rows: four loops in a row (bless, contribut and exp_add via
			// readLoopUInt, then cost via readLoopUInt2), followed by four unsigned fixed fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildAnimalVo vo = new SysGuildAnimalVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.bless = DataRead_Ex.readLoopUInt(stream);
				vo.contribut = DataRead_Ex.readLoopUInt(stream);
				vo.exp_add = DataRead_Ex.readLoopUInt(stream);
				vo.cost = DataRead_Ex.readLoopUInt2(stream);
				vo.exp = proto_util.readUInt(stream);
				vo.mount_id = proto_util.readUInt(stream);
				vo.mount_stage = proto_util.readUInt(stream);
				vo.model_radio = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildBossReward
			// Guild boss reward rows: five element-named reward strings in a fixed order.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildBossRewardVo vo = new SysGuildBossRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readString(stream);
				vo.wood_reward = proto_util.readString(stream);
				vo.water_reward = proto_util.readString(stream);
				vo.fire_reward = proto_util.readString(stream);
				vo.earth_reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildBoss
			// Guild boss rows: a show_reward string between active_value and level.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildBossVo vo = new SysGuildBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.boss = proto_util.readInt(stream);
				vo.map = proto_util.readInt(stream);
				vo.active_value = proto_util.readInt(stream);
				vo.show_reward = proto_util.readString(stream);
				vo.level = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildGoalReward
			// Guild goal reward rows: a signed id and reward via readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildGoalReward vo = new SysGuildGoalReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildLevel
			// Guild level rows: max_member and max_elite use readUShort and consume_fund uses
			// readUInt, so three different readers follow the signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildLevelVo vo = new SysGuildLevelVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.need_fund = proto_util.readInt(stream);
				vo.need_gold = proto_util.readInt(stream);
				vo.max_member = proto_util.readUShort(stream);
				vo.max_elite = proto_util.readUShort(stream);
				vo.consume_fund = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildList
			// Guild list rows: icon via readLoopInt, and lvl and time as strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildListVo vo = new SysGuildListVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.reorder = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = DataRead_Ex.readLoopInt(stream);
				vo.goods = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.lvl = proto_util.readString(stream);
				vo.time = proto_util.readString(stream);
				vo.direction = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildRankReward
			// Guild rank reward rows: goods_extra is read before goods, and both are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildRankRewardVo vo = new SysGuildRankRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.goods_extra = proto_util.readString(stream);
				vo.goods = proto_util.readString(stream);
				vo.level = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildRiftPoint
			// Rift point rows: two unsigned fields, point and multi.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildRiftPointVo vo = new SysGuildRiftPointVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.point = proto_util.readUInt(stream);
				vo.multi = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildRiftRank
			// Rift rank rows: an unsigned rank, then reward via readLoopUInt2. The rift reward
			// table below has the same layout under its own type and key.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildRiftRank vo = new SysGuildRiftRank();
				vo.unikey = proto_util.readUInt(stream);
				vo.rank = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildRiftReward
			// Same rank-plus-reward-loop layout as the rift rank table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildRiftRewardVo vo = new SysGuildRiftRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.rank = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildSlayElem
			// Slay element rows: unsigned id, icon and hurt, then number via readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildSlayElemVo vo = new SysGuildSlayElemVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.icon = proto_util.readUInt(stream);
				vo.hurt = proto_util.readUInt(stream);
				vo.number = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildSlayRankReward
			// Slay rank reward rows: rank via readLoopUInt and goods via readLoopUInt2 at the end.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildSlayRankRewardVo vo = new SysGuildSlayRankRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.rank = DataRead_Ex.readLoopUInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildSlayReward
			// Slay reward rows: the goods loop comes before hurt, so hurt is read only after
			// readLoopUInt returns.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildSlayRewardVo vo = new SysGuildSlayRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt(stream);
				vo.hurt = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildTreasureRefresh
			// Treasure refresh rows: four unsigned fields. The resource-domain refresh table reads
			// only the first two of these names.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildTreasureRefreshVo vo = new SysGuildTreasureRefreshVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.add = proto_util.readUInt(stream);
				vo.cost_time = proto_util.readUInt(stream);
				vo.accelerate = proto_util.readUInt(stream);
				vo.price = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildTreasure
			// Guild treasure rows: id and type each come from readUByte, then goods_reward via
			// readLoopUInt2, then name.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildTreasureVo vo = new SysGuildTreasureVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUByte(stream);
				vo.type = proto_util.readUByte(stream);
				vo.goods_reward = DataRead_Ex.readLoopUInt2(stream);
				vo.name = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGuildWarReward
			// Guild war reward rows: a signed id and a goods string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysGuildWarRewardVo vo = new SysGuildWarRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysIntimateTarget
			// Intimate target rows: the flower target layout, with intimate in place of charm and
			// a relationship string at the end.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysIntimateTargetVo vo = new SysIntimateTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				vo.att_sum = proto_util.readString(stream);
				vo.intimate = proto_util.readInt(stream);
				vo.relationship = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysInvestment
			// Investment rows: price via readLoopInt2 sits between vip_limit and four trailing
			// strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysInvestmentVo vo = new SysInvestmentVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.group = proto_util.readInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.need = proto_util.readString(stream);
				vo.goods = proto_util.readString(stream);
				vo.vip_limit = proto_util.readInt(stream);
				vo.price = DataRead_Ex.readLoopInt2(stream);
				vo.title = proto_util.readString(stream);
				vo.remark = proto_util.readString(stream);
				vo.desc_a = proto_util.readString(stream);
				vo.desc_b = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysInviteCodeReward
			// Invite reward rows: reward via readLoopUInt2, then condition via readLoopUInt, then
			// desc.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysInviteCodeReward vo = new SysInviteCodeReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.condition = DataRead_Ex.readLoopUInt(stream);
				vo.desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysItem
			// Item rows have forty fields after the key and none looped. readBool flags (can_use,
			// can_sell, sell_prompt, can_drop, destruct_prompt, can_market) sit among signed ints.
			// min_price, smelting_value and max_use are the fields read with readUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysItemVo vo = new SysItemVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.big_icon = proto_util.readInt(stream);
				vo.right_icon = proto_util.readInt(stream);
				vo.down_icon = proto_util.readInt(stream);
				vo.use_tips = proto_util.readString(stream);
				vo.source = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.color = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.need_goods = proto_util.readString(stream);
				// can_use is a readBool placed between a string and the signed direction; it must
				// keep that reader and position.
				vo.can_use = proto_util.readBool(stream);
				vo.direction = proto_util.readInt(stream);
				vo.type_tips = proto_util.readString(stream);
				vo.job = proto_util.readInt(stream);
				vo.max_stack = proto_util.readInt(stream);
				vo.price = proto_util.readInt(stream);
				vo.can_sell = proto_util.readBool(stream);
				vo.sell_prompt = proto_util.readBool(stream);
				vo.can_drop = proto_util.readBool(stream);
				vo.destruct_prompt = proto_util.readBool(stream);
				vo.time_type = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				vo.value = proto_util.readString(stream);
				vo.attr = proto_util.readString(stream);
				vo.goods_price = proto_util.readInt(stream);
				vo.cost = proto_util.readInt(stream);
				vo.display = proto_util.readString(stream);
				vo.formula = proto_util.readString(stream);
				vo.other = proto_util.readString(stream);
				vo.show = proto_util.readString(stream);
				vo.min_price = proto_util.readUInt(stream);
				vo.feed_exp = proto_util.readInt(stream);
				vo.can_market = proto_util.readBool(stream);
				vo.smelting_value = proto_util.readUInt(stream);
				vo.max_use = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysJobDamageRatioVo
			// Job damage ratio rows: a single signed ratio after the key.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysJobDamageRatioVo vo = new SysJobDamageRatioVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.ratio = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysJobDuelFinalVo
			// Job duel final rows: three readLoopUInt2 reward lists interleaved with unsigned mail
			// ids; bet_lose_reward is the last loop, before bet_lose_mail.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysJobDuelFinalVo vo = new SysJobDuelFinalVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.section = proto_util.readUInt(stream);
				vo.pk_type = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.final_reward = DataRead_Ex.readLoopUInt2(stream);
				vo.mail = proto_util.readUInt(stream);
				vo.final_mail = proto_util.readUInt(stream);
				vo.bet_win_mail = proto_util.readUInt(stream);
				vo.bet_lose_reward = DataRead_Ex.readLoopUInt2(stream);
				vo.bet_lose_mail = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysJobDuelRankVo
			// Job duel rank rows: fight is read with readULong, the second readULong call in this
			// method, between rank and the reward loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysJobDuelRankVo vo = new SysJobDuelRankVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.section = proto_util.readUInt(stream);
				vo.rank = proto_util.readUInt(stream);
				vo.fight = proto_util.readULong(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysKingRankReward
			// King rank reward rows: id, type and rank unsigned, then goods via readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysKingRankRewardVo vo = new SysKingRankRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.rank = proto_util.readUInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysKingwarFinal
			// The region is labelled SysKingwarFinal, but the rows are SysKingwarFinals objects.
			// awards and server_awards use readLoopInt2 around the signed title.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysKingwarFinals vo = new SysKingwarFinals();
				vo.unikey = proto_util.readUInt(stream);
				vo.ranking = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.awards = DataRead_Ex.readLoopInt2(stream);
				vo.title = proto_util.readInt(stream);
				vo.server_awards = DataRead_Ex.readLoopInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysKingwarRank
			// Kingwar rank rows: two signed loops via readLoopInt, then two via readLoopInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysKingwarRank vo = new SysKingwarRank();
				vo.unikey = proto_util.readUInt(stream);
				vo.rank = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.credits_change = DataRead_Ex.readLoopInt(stream);
				vo.credits = DataRead_Ex.readLoopInt(stream);
				vo.single_awards = DataRead_Ex.readLoopInt2(stream);
				vo.rank_awards = DataRead_Ex.readLoopInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLevel
			// Level rows read five int amounts, then five award strings in the same order (spirit,
			// equipment, medicine, trump, equip). The pairing between each amount and its award
			// string relies on that order.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLevelVo vo = new SysLevelVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl_name = proto_util.readString(stream);
				vo.reward_title = proto_util.readInt(stream);
				vo.reward_item = proto_util.readString(stream);
				vo.spirit = proto_util.readInt(stream);
				vo.equipment = proto_util.readInt(stream);
				vo.medicine = proto_util.readInt(stream);
				vo.trump = proto_util.readInt(stream);
				vo.equip = proto_util.readInt(stream);
				vo.spirit_award = proto_util.readString(stream);
				vo.equipment_award = proto_util.readString(stream);
				vo.medicine_award = proto_util.readString(stream);
				vo.trump_award = proto_util.readString(stream);
				vo.equip_award = proto_util.readString(stream);
				vo.map = proto_util.readInt(stream);
				vo.res_id = proto_util.readInt(stream);
				vo.attr = proto_util.readString(stream);
				vo.capacity = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysListActivity
			// List-activity rows: activity_end via readLoopUInt as the last field.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysListActivityVo vo = new SysListActivityVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.rank = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.activity_end = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLiveness
			// Liveness rows: just a reward string after the key.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLivenessVo vo = new SysLivenessVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLoginGift
			// Login gift rows: reward via readLoopUInt2 and model via readLoopUInt. The VIP gift
			// table reads reward with readLoopUInt instead, so the two layouts differ despite
			// similar fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLoginGiftVo vo = new SysLoginGiftVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.model = DataRead_Ex.readLoopUInt(stream);
				vo.model_type = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLoveBabyLvl
			// Love-baby level rows: unsigned lvl and exp, then a reward loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLoveBabyLvlVo vo = new SysLoveBabyLvlVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.exp = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLoveBabyRrain
			// Love-baby rain rows: four unsigned fields, then a reward loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLoveBabyRrainVo vo = new SysLoveBabyRrainVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.price = proto_util.readUInt(stream);
				vo.exp = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLoveFirst
			// Love-first rows: an unsigned id and desc.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLoveFirstVo vo = new SysLoveFirstVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLoveReward
			// Love reward rows: type via readUByte between desc and the reward loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLoveRewardVo vo = new SysLoveRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.type = proto_util.readUByte(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.intimate = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLoveTask
			// Love task rows: reward is a signed int here, while add_reward is a readLoopUInt2
			// list at the end.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLoveTaskVo vo = new SysLoveTaskVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.parameter = proto_util.readUInt(stream);
				vo.reward = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.add_reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLuandouGoalReward
			// Luandou goal reward rows: a signed id and a reward string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLuandouGoalRewardVo vo = new SysLuandouGoalRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLuandouRankReward
			// Luandou rank reward rows: desc and goods_reward strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLuandouRankRewardVo vo = new SysLuandouRankRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.goods_reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysLuckyExp
			// Lucky exp rows: an unsigned id and exp.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysLuckyExpVo vo = new SysLuckyExpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.exp = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMagicLoopList
			// Magic-loop list rows: four loops alternate readLoopUInt and readLoopUInt2 (unlock,
			// attr, cost, unlock_attr), with no fixed field between them.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMagicLoopListVo vo = new SysMagicLoopListVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.patern = proto_util.readString(stream);
				vo.name = proto_util.readString(stream);
				vo.unlock = DataRead_Ex.readLoopUInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt2(stream);
				vo.cost = DataRead_Ex.readLoopUInt(stream);
				vo.unlock_attr = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMagicLoop
			// Magic-loop rows: five loops back to back (next, attr, cost via readLoopUInt3,
			// awake_attr, awake_cost) before the unsigned awake_possibility.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMagicLoopVo vo = new SysMagicLoopVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.node = proto_util.readUInt(stream);
				vo.next = DataRead_Ex.readLoopUInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt2(stream);
				vo.cost = DataRead_Ex.readLoopUInt3(stream);
				vo.awake_attr = DataRead_Ex.readLoopUInt(stream);
				vo.awake_cost = DataRead_Ex.readLoopUInt(stream);
				vo.awake_possibility = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMapVo
			// Map rows are long. They are mostly signed ints and strings, with readBool flags
			// (need_synchronization, skill_limited, adapt, free_revive, use_revive, with_trump,
			// can_ride, talk_button). There are three readLoopUInt loops (revive_cost, transfer,
			// money). choice_pk is read with readUInt last.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMapVo vo = new SysMapVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.resource = proto_util.readString(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.fight_capacity = proto_util.readInt(stream);
				vo.formula = proto_util.readInt(stream);
				vo.elements_formula = proto_util.readInt(stream);
				vo.monster_ai = proto_util.readInt(stream);
				vo.bgMusic = proto_util.readString(stream);
				vo.bg_sound_effect = proto_util.readString(stream);
				vo.zoom = proto_util.readInt(stream);
				vo.npcList = proto_util.readString(stream);
				vo.trapList = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pre_mapid = proto_util.readString(stream);
				vo.pre_taskid = proto_util.readInt(stream);
				vo.team_num_min = proto_util.readInt(stream);
				vo.group = proto_util.readInt(stream);
				vo.pk_mode = proto_util.readInt(stream);
				vo.need_synchronization = proto_util.readBool(stream);
				vo.skill_limited = proto_util.readBool(stream);
				vo.adapt = proto_util.readBool(stream);
				vo.ai = proto_util.readString(stream);
				vo.withhold_vigour = proto_util.readInt(stream);
				vo.vigour = proto_util.readInt(stream);
				vo.enter_count = proto_util.readInt(stream);
				vo.open_condition = proto_util.readString(stream);
				vo.duration = proto_util.readInt(stream);
				vo.through_con = proto_util.readInt(stream);
				vo.through_data = proto_util.readString(stream);
				vo.through_desc = proto_util.readString(stream);
				vo.evaluation = proto_util.readString(stream);
				vo.enter_condition = proto_util.readString(stream);
				vo.icon_id = proto_util.readInt(stream);
				vo.scene_pos = proto_util.readString(stream);
				vo.can_revive = proto_util.readInt(stream);
				// revive_cost sits between can_revive and free_revive, so every field after it
				// depends on how far readLoopUInt advances.
				vo.revive_cost = DataRead_Ex.readLoopUInt(stream);
				vo.free_revive = proto_util.readBool(stream);
				vo.use_revive = proto_util.readBool(stream);
				vo.revive = proto_util.readInt(stream);
				vo.pet_revive = proto_util.readInt(stream);
				vo.embrave = proto_util.readString(stream);
				vo.trans_pos = proto_util.readString(stream);
				vo.world_trans_pos = proto_util.readString(stream);
				vo.monster_words = proto_util.readString(stream);
				vo.with_trump = proto_util.readBool(stream);
				vo.add_hp = proto_util.readString(stream);
				vo.can_ride = proto_util.readBool(stream);
				vo.talk_button = proto_util.readBool(stream);
				// transfer and money are consecutive readLoopUInt lists; swapping them would
				// exchange their contents silently.
				vo.transfer = DataRead_Ex.readLoopUInt(stream);
				vo.money = DataRead_Ex.readLoopUInt(stream);
				vo.memo = proto_util.readString(stream);
				vo.choice_pk = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMarkGrowUp
			// Mark grow rows: level and four quality columns as signed ints. The trump mark grow
			// table uses the same layout.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMarkGrowUpVo vo = new SysMarkGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.quality_1 = proto_util.readInt(stream);
				vo.quality_2 = proto_util.readInt(stream);
				vo.quality_3 = proto_util.readInt(stream);
				vo.quality_4 = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMark
			// Mark rows: value is a string between name and lvl_limit. The trump mark table
			// repeats this layout.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMarkVo vo = new SysMarkVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.attr = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.value = proto_util.readString(stream);
				vo.lvl_limit = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.power = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMedal
			// Medal rows of the SysMedal type, kept apart from the SysMedalVo table below: attr
			// via readLoopUInt2 mid-record, and mini_icon as a string last.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMedal vo = new SysMedal();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.star = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt2(stream);
				vo.through = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.color = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.mini_icon = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMedalVo
			// Rows of the SysMedalVo table: attrs is a string here rather than a loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMedalVo vo = new SysMedalVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.image = proto_util.readInt(stream);
				vo.attrs = proto_util.readString(stream);
				vo.repu = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMedicineGrowUp
			// Medicine grow rows: a signed exp, then five attribute strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMedicineGrowUpVo vo = new SysMedicineGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.hurt = proto_util.readString(stream);
				vo.att_max = proto_util.readString(stream);
				vo.hp = proto_util.readString(stream);
				vo.def_p = proto_util.readString(stream);
				vo.def_m = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMedicinePurify
			// Purify rows: six unsigned fields around a name string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMedicinePurifyVo vo = new SysMedicinePurifyVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.exp = proto_util.readUInt(stream);
				vo.addition = proto_util.readUInt(stream);
				vo.goods = proto_util.readUInt(stream);
				vo.gold = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMedicine
			// Medicine rows: activation via readLoopUInt2 at the end.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMedicineVo vo = new SysMedicineVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.silver = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				vo.activation = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMinesweeper
			// Minesweeper rows: size via readLoopUInt, then four readLoopUInt2 reward loops.
			// reward_count is read between the second and third loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMinesweeperVo vo = new SysMinesweeperVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.size = DataRead_Ex.readLoopUInt(stream);
				vo.num_mine = proto_util.readUInt(stream);
				vo.flag = proto_util.readUInt(stream);
				vo.reward_personal = DataRead_Ex.readLoopUInt2(stream);
				vo.reward_guild = DataRead_Ex.readLoopUInt2(stream);
				vo.reward_count = proto_util.readUInt(stream);
				vo.reward_click = DataRead_Ex.readLoopUInt2(stream);
				vo.reward_diam = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMonsterAdaptRule
			// Adapt-rule rows: fourteen signed ints and no strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMonsterAdaptRuleVo vo = new SysMonsterAdaptRuleVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.fight_capacity = proto_util.readInt(stream);
				vo.hp = proto_util.readInt(stream);
				vo.att_p_min = proto_util.readInt(stream);
				vo.att_p_max = proto_util.readInt(stream);
				vo.att_m_min = proto_util.readInt(stream);
				vo.att_m_max = proto_util.readInt(stream);
				vo.def_p = proto_util.readInt(stream);
				vo.def_m = proto_util.readInt(stream);
				vo.hurt_p = proto_util.readInt(stream);
				vo.hurt_m = proto_util.readInt(stream);
				vo.hurt_final = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMonsterAi
			// Monster AI rows: seven signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMonsterAiVo vo = new SysMonsterAiVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.walk_time = proto_util.readInt(stream);
				vo.stand_time = proto_util.readInt(stream);
				vo.attack_interval = proto_util.readInt(stream);
				vo.fight_capacity_influence = proto_util.readInt(stream);
				vo.move_speed_add = proto_util.readInt(stream);
				vo.attack_speed_reduce = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMonster
			// Monster rows are the longest record here, with eighty-five fields after the key,
			// mostly signed ints. ai_list via readLoopUInt2 and speed via readLoopInt are the two
			// loops. Several readBool flags are mixed in. expire, towards and fixed_injury use
			// readUInt. Many adjacent stat columns share one reader, so misordering them stores
			// wrong stats without any error.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMonsterVo vo = new SysMonsterVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.res = proto_util.readInt(stream);
				vo.print = proto_util.readInt(stream);
				vo.weapon = proto_util.readInt(stream);
				vo.is_action_replace = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.element = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.must_kill = proto_util.readBool(stream);
				vo.type = proto_util.readInt(stream);
				vo.attack_long = proto_util.readBool(stream);
				vo.damage_cal = proto_util.readInt(stream);
				vo.camp = proto_util.readInt(stream);
				vo.sex = proto_util.readInt(stream);
				// ai_list is the first loop; hp and every stat after it are positioned by how far
				// readLoopUInt2 advances.
				vo.ai_list = DataRead_Ex.readLoopUInt2(stream);
				vo.hp = proto_util.readInt(stream);
				vo.att_p_min = proto_util.readInt(stream);
				vo.att_p_max = proto_util.readInt(stream);
				vo.att_m_min = proto_util.readInt(stream);
				vo.att_m_max = proto_util.readInt(stream);
				vo.def_p = proto_util.readInt(stream);
				vo.def_m = proto_util.readInt(stream);
				vo.def_re = proto_util.readInt(stream);
				vo.hit = proto_util.readInt(stream);
				vo.dodge = proto_util.readInt(stream);
				vo.crit = proto_util.readInt(stream);
				vo.flex = proto_util.readInt(stream);
				vo.hurt_re_p = proto_util.readInt(stream);
				vo.hurt_re_m = proto_util.readInt(stream);
				vo.hurt_p = proto_util.readInt(stream);
				vo.hurt_m = proto_util.readInt(stream);
				vo.hurt_final = proto_util.readInt(stream);
				vo.def_fire_wall = proto_util.readInt(stream);
				vo.def_thunder = proto_util.readInt(stream);
				vo.def_ice_frost = proto_util.readInt(stream);
				vo.hurt_add_p = proto_util.readInt(stream);
				vo.hurt_add_m = proto_util.readInt(stream);
				vo.def_vertigo = proto_util.readInt(stream);
				vo.def_silence = proto_util.readInt(stream);
				vo.def_charm = proto_util.readInt(stream);
				vo.def_freeze = proto_util.readInt(stream);
				vo.stiff_opp = proto_util.readInt(stream);
				vo.stiff_time = proto_util.readInt(stream);
				// speed is a signed loop in the middle of the record, followed by angry_speed and
				// angry_last.
				vo.speed = DataRead_Ex.readLoopInt(stream);
				vo.angry_speed = proto_util.readInt(stream);
				vo.angry_last = proto_util.readInt(stream);
				vo.active = proto_util.readBool(stream);
				vo.searchLength = proto_util.readInt(stream);
				vo.searchStop = proto_util.readInt(stream);
				vo.attackAccuracy = proto_util.readInt(stream);
				vo.attackMovePro = proto_util.readInt(stream);
				vo.cruise_range = proto_util.readInt(stream);
				vo.sight_range = proto_util.readInt(stream);
				vo.track_range = proto_util.readInt(stream);
				vo.ai = proto_util.readInt(stream);
				vo.skill_ids = proto_util.readString(stream);
				vo.unconvent_skill = proto_util.readInt(stream);
				vo.drop = proto_util.readString(stream);
				vo.goods_normal = proto_util.readString(stream);
				vo.sound_dead = proto_util.readInt(stream);
				vo.expire = proto_util.readUInt(stream);
				vo.born_effect = proto_util.readInt(stream);
				vo.born_show = proto_util.readInt(stream);
				vo.shake_screen = proto_util.readString(stream);
				vo.born_type = proto_util.readInt(stream);
				vo.death_type = proto_util.readInt(stream);
				vo.born_show_time = proto_util.readInt(stream);
				vo.hp_count = proto_util.readInt(stream);
				vo.hurt_resist = proto_util.readInt(stream);
				vo.idle_speak = proto_util.readString(stream);
				vo.fight_speak = proto_util.readString(stream);
				vo.death_speak = proto_util.readString(stream);
				vo.hurt_down_resist = proto_util.readInt(stream);
				vo.Floating_Resist = proto_util.readInt(stream);
				vo.move_ratio = proto_util.readInt(stream);
				vo.buff_resist = proto_util.readString(stream);
				vo.shield_def = proto_util.readInt(stream);
				vo.blood_effect = proto_util.readBool(stream);
				vo.boom = proto_util.readString(stream);
				vo.model_radio = proto_util.readInt(stream);
				vo.towards = proto_util.readUInt(stream);
				vo.fixed_injury = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMount
			// Mount rows carry nine loops mixing readLoopUInt, readLoopInt and readLoopUInt2.
			// type, compound_soul and resolve_soul are single values via readUByte.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMount vo = new SysMount();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.model = proto_util.readUInt(stream);
				vo.mount_res = DataRead_Ex.readLoopUInt(stream);
				vo.head_pic = DataRead_Ex.readLoopUInt(stream);
				vo.model_ratio = DataRead_Ex.readLoopInt(stream);
				vo.type = proto_util.readUByte(stream);
				vo.name = proto_util.readString(stream);
				vo.soul_id = proto_util.readUInt(stream);
				vo.compound_soul = proto_util.readUByte(stream);
				vo.resolve_soul = proto_util.readUByte(stream);
				vo.att = DataRead_Ex.readLoopUInt2(stream);
				vo.speed = DataRead_Ex.readLoopInt(stream);
				vo.bone_path = proto_util.readString(stream);
				vo.bone_path1 = proto_util.readString(stream);
				vo.effect = DataRead_Ex.readLoopUInt(stream);
				vo.isDouble = proto_util.readBool(stream);
				vo.price = proto_util.readUInt(stream);
				vo.is_wing = proto_util.readBool(stream);
				vo.fixed_att = DataRead_Ex.readLoopUInt2(stream);
				vo.rebirth_cost = DataRead_Ex.readLoopUInt(stream);
				vo.rebirth_limit = DataRead_Ex.readLoopUInt2(stream);
				vo.image_size = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMountGrow
			// Mount grow rows: signed level and exp. The power grow table has the same layout.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMountGrow vo = new SysMountGrow();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMountStar
			// Mount star rows: goods via readLoopInt between pro and grade.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMountStar vo = new SysMountStar();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pro = proto_util.readInt(stream);
				vo.goods = DataRead_Ex.readLoopInt(stream);
				vo.grade = proto_util.readInt(stream);
				vo.plus = proto_util.readInt(stream);
				vo.plus_every = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysMultiDuelRankRewardVo
			// Multi-duel rank reward rows: an unsigned rank, then reward via readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysMultiDuelRankRewardVo vo = new SysMultiDuelRankRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.rank = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Sysmystery
			// Mystery rows: three unsigned fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysmysteryVo vo = new SysmysteryVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.map = proto_util.readUInt(stream);
				vo.num_max = proto_util.readUInt(stream);
				vo.boss_id = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Npc
			// The Npc region fills SysNpcVo: model_url via readUByte, is_job via readBool and
			// change via readLoopInt. mapid is unsigned while npcId is signed.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysNpcVo vo = new SysNpcVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.npcId = proto_util.readInt(stream);
				vo.mapid = proto_util.readUInt(stream);
				vo.halfImgAtlas = proto_util.readInt(stream);
				vo.halfImgSprite = proto_util.readString(stream);
				vo.model = proto_util.readInt(stream);
				vo.print = proto_util.readInt(stream);
				vo.is_job = proto_util.readBool(stream);
				vo.model_url = proto_util.readUByte(stream);
				vo.change = DataRead_Ex.readLoopInt(stream);
				vo.towards = proto_util.readInt(stream);
				vo.function = proto_util.readString(stream);
				vo.enter_num = proto_util.readInt(stream);
				vo.title = proto_util.readInt(stream);
				vo.fixspeak = proto_util.readString(stream);
				vo.function_name = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysOnlineBoxOpen
			// Online box rows: three signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysOnlineBoxOpen vo = new SysOnlineBoxOpen();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysOpenHole
			// Open-hole rows: five signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysOpenHoleVo vo = new SysOpenHoleVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.hole = proto_util.readInt(stream);
				vo.rate = proto_util.readInt(stream);
				vo.use_item = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				vo.cost = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPartnerSkillVo
			// Partner skill rows: four signed ints, then goods via readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPartnerSkillVo vo = new SysPartnerSkillVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.skill = proto_util.readInt(stream);
				vo.qinmi = proto_util.readInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPay
			// Pay rows: a signed type, a name string, then seven signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPay vo = new SysPay();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.money = proto_util.readInt(stream);
				vo.diamond = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.hot = proto_util.readInt(stream);
				vo.doublebonus = proto_util.readInt(stream);
				vo.bonus = proto_util.readInt(stream);
				vo.pay_mode = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPetBookVo
			// Pet book rows: an unsigned id, then type and lvl, each followed by its descriptive
			// string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPetBookVo vo = new SysPetBookVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.type_desc = proto_util.readString(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.lvl_desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPetDuelRank
			// Pet duel rank rows: the brave duel rank layout without the trailing title.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPetDuelRankVo vo = new SysPetDuelRankVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.section = proto_util.readUInt(stream);
				vo.figure = proto_util.readUInt(stream);
				vo.rank_id = proto_util.readUInt(stream);
				vo.rank = DataRead_Ex.readLoopUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPetEquipTarget
			// Pet equip target rows: the shared target layout of an id and an att loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPetEquipTargetVo vo = new SysPetEquipTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPolishControl
			// Polish control rows: unsigned id and lvl, then goods via readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPolishControlVo vo = new SysPolishControlVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.goods = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPolish
			// Polish rows: six unsigned fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPolishVo vo = new SysPolishVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.attr = proto_util.readUInt(stream);
				vo.star = proto_util.readUInt(stream);
				vo.color = proto_util.readUInt(stream);
				vo.value = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPower
			// Power rows: attr and formula are strings; exp_ratio and suit are signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPower vo = new SysPower();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.big_icon = proto_util.readInt(stream);
				vo.down_icon = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.color = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.attr = proto_util.readString(stream);
				vo.self_exp = proto_util.readInt(stream);
				vo.exp_ratio = proto_util.readInt(stream);
				vo.suit = proto_util.readInt(stream);
				vo.formula = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPowerGrowUp
			// Power grow rows: same layout as the mount grow table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPowerGrowUp vo = new SysPowerGrowUp();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPowerOrder
			// Power order rows: order, reward and desc as strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPowerOrderVo vo = new SysPowerOrderVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.order = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPowerStar
			// Power star rows: cost and reward are strings here, not loops.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPowerStarVo vo = new SysPowerStarVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.rate = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.info = proto_util.readString(stream);
				vo.res = proto_util.readInt(stream);
				vo.cost = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPowerSuit
			// Power suit rows: group and effect strings and a signed fight_point. The SysGodSuit
			// region reads the same layout.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPowerSuit vo = new SysPowerSuit();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.group = proto_util.readString(stream);
				vo.effect = proto_util.readString(stream);
				vo.fight_point = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPriceVo
			// Price rows: a signed money, then diam and gold loops via readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPriceVo vo = new SysPriceVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.money = proto_util.readInt(stream);
				vo.diam = DataRead_Ex.readLoopUInt(stream);
				vo.gold = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysPurify
			// Purify rows: the goods_re loop sits between chance and effect.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysPurify vo = new SysPurify();
				vo.unikey = proto_util.readUInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.chance = proto_util.readInt(stream);
				vo.goods_re = DataRead_Ex.readLoopUInt(stream);
				vo.effect = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysQuizVo
			// Quiz rows: question, two answers, and a signed bingo.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysQuizVo vo = new SysQuizVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.question = proto_util.readString(stream);
				vo.answer_1 = proto_util.readString(stream);
				vo.answer_2 = proto_util.readString(stream);
				vo.bingo = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysReadyLoadVo
			// Ready-load rows: mainid and subid strings between the type ints and priority.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysReadyLoadVo vo = new SysReadyLoadVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.maintype = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.mainid = proto_util.readString(stream);
				vo.subid = proto_util.readString(stream);
				vo.priority = proto_util.readInt(stream);
				vo.job = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRefineryAtt
			// Refinery attribute rows: a signed id and a refinery string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRefineryAttVo vo = new SysRefineryAttVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.refinery = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRefinery
			// Refinery rows: goods_re and goods_up strings, each followed by a signed gold amount.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRefineryVo vo = new SysRefineryVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.section = proto_util.readString(stream);
				vo.goods_re = proto_util.readString(stream);
				vo.gold_re = proto_util.readInt(stream);
				vo.goods_up = proto_util.readString(stream);
				vo.gold_up = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRefineVo
			// Refine rows: four signed ints, then a goods string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRefineVo vo = new SysRefineVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				vo.fake_pro = proto_util.readInt(stream);
				vo.money = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysResourceDomainLvlVo
			// Resource-domain level rows: a single unsigned exp.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysResourceDomainLvlVo vo = new SysResourceDomainLvlVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.exp = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysResourceDomainRefreshVo
			// Resource-domain refresh rows: add and cost_time only.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysResourceDomainRefreshVo vo = new SysResourceDomainRefreshVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.add = proto_util.readUInt(stream);
				vo.cost_time = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysResourceDomainReward
			// Resource-domain reward rows: the key and one reward loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysResourceDomainReward vo = new SysResourceDomainReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysResourceDomainVo
			// Resource-domain rows share the guild treasure opening (readUByte id and type,
			// goods_reward loop). They then add a build_exp loop and start_lvl before name.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysResourceDomainVo vo = new SysResourceDomainVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUByte(stream);
				vo.type = proto_util.readUByte(stream);
				vo.goods_reward = DataRead_Ex.readLoopUInt2(stream);
				vo.build_exp = DataRead_Ex.readLoopUInt(stream);
				vo.start_lvl = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRewardTerritoryWar
			// Territory reward rows: reward_daily via readLoopInt2 and daily_gift via
			// readLoopUInt2, with fail_id between them.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRewardTerritoryWarVo vo = new SysRewardTerritoryWarVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.deposit = proto_util.readInt(stream);
				vo.reward_daily_id = proto_util.readInt(stream);
				vo.reward_daily = DataRead_Ex.readLoopInt2(stream);
				vo.fail_id = proto_util.readInt(stream);
				vo.daily_gift = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRoleBaseInfoVo
			// Role base rows use capitalised fields JobId, Name, Model and SkillList; Model and
			// SkillList are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRoleBaseInfoVo vo = new SysRoleBaseInfoVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.JobId = proto_util.readInt(stream);
				vo.Name = proto_util.readString(stream);
				vo.Model = proto_util.readString(stream);
				vo.print = proto_util.readInt(stream);
				vo.SkillList = proto_util.readString(stream);
				vo.weapon = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRoleRebirth
			// Rebirth rows: three unsigned fields and attr via readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRoleRebirthVo vo = new SysRoleRebirthVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.gold = proto_util.readUInt(stream);
				vo.level = proto_util.readUInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRuinItem
			// Ruin item rows: icon and param are strings here.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRuinItemVo vo = new SysRuinItemVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.pop_prompt = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.sub_type = proto_util.readInt(stream);
				vo.param = proto_util.readString(stream);
				vo.price = proto_util.readInt(stream);
				vo.use_type = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRuinMonster
			// Ruin monster rows: param via readLoopUInt after the signed type; res_id is a string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRuinMonsterVo vo = new SysRuinMonsterVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.explain = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.param = DataRead_Ex.readLoopUInt(stream);
				vo.hp = proto_util.readUInt(stream);
				vo.hp_add_rate = proto_util.readUInt(stream);
				vo.power = proto_util.readUInt(stream);
				vo.power_add_rate = proto_util.readUInt(stream);
				vo.drop = proto_util.readUInt(stream);
				vo.res_id = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRuin
			// Ruin rows: three readLoopUInt2 loops interleaved with item_number (unsigned) and
			// monster_number and key_param (signed).
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRuinVo vo = new SysRuinVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.next = proto_util.readUInt(stream);
				vo.item_param = DataRead_Ex.readLoopUInt2(stream);
				vo.item_number = proto_util.readUInt(stream);
				vo.monster_param = DataRead_Ex.readLoopUInt2(stream);
				vo.monster_number = proto_util.readInt(stream);
				vo.key_param = proto_util.readInt(stream);
				vo.pass_reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysRumor
			// Rumor rows: title and format strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysRumor vo = new SysRumor();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.title = proto_util.readString(stream);
				vo.format = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSeedMallVo
			// Seed mall rows: a name, then five signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSeedMallVo vo = new SysSeedMallVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.money = proto_util.readInt(stream);
				vo.price = proto_util.readInt(stream);
				vo.buy_max = proto_util.readInt(stream);
				vo.queue = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Seed
			// The Seed region holds SysSeedVo: normal_gains and rate_gains are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSeedVo vo = new SysSeedVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.normal_gains = proto_util.readString(stream);
				vo.rate_gains = proto_util.readString(stream);
				vo.exp_reward = proto_util.readInt(stream);
				vo.mature_time = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSign
			// Sign rows: signed day, time and vip, then a goods string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSignVo vo = new SysSignVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.day = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSkillAction
			// Skill action rows have six loops (movement, use_eff, warn_eff, process_eff,
			// call_monster, tar_eff) using readLoopInt, readLoopUInt and readLoopInt2, plus
			// readBool flags. The bullet geometry fields follow as signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSkillActionVo vo = new SysSkillActionVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.penetrate = proto_util.readBool(stream);
				vo.immune_control = proto_util.readBool(stream);
				vo.name = proto_util.readString(stream);
				vo.action_id = proto_util.readInt(stream);
				vo.movement = DataRead_Ex.readLoopInt(stream);
				vo.use_eff = DataRead_Ex.readLoopUInt(stream);
				vo.use_eff_can_switch = proto_util.readBool(stream);
				vo.use_eff_need_follow = proto_util.readBool(stream);
				vo.environ_eff = proto_util.readInt(stream);
				vo.warn_eff = DataRead_Ex.readLoopInt(stream);
				// process_eff and call_monster are consecutive readLoopInt2 lists; their order
				// must match the stored data.
				vo.process_eff = DataRead_Ex.readLoopInt2(stream);
				vo.call_monster = DataRead_Ex.readLoopInt2(stream);
				vo.tar_eff = DataRead_Ex.readLoopUInt(stream);
				vo.buff_eff = proto_util.readInt(stream);
				vo.bullet_x = proto_util.readInt(stream);
				vo.bullet_y = proto_util.readInt(stream);
				vo.impact_style = proto_util.readInt(stream);
				vo.is_att = proto_util.readBool(stream);
				vo.shake = proto_util.readString(stream);
				vo.bullet_speed = proto_util.readInt(stream);
				vo.IsBullet = proto_util.readBool(stream);
				vo.BulletType = proto_util.readInt(stream);
				vo.check_delay = proto_util.readInt(stream);
				vo.check_time = proto_util.readInt(stream);
				vo.CheckInterval = proto_util.readInt(stream);
				vo.bullet_centre = proto_util.readInt(stream);
				vo.BulletWidth = proto_util.readInt(stream);
				vo.BulletHeight = proto_util.readInt(stream);
				vo.bullet_last = proto_util.readInt(stream);
				vo.BulletTravelDistance = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSkillBase
			// Skill base rows are very long. The loops are special_data, extra_fight_point,
			// spcArg, buff_id, sound_id and sound_hit. skill_group, continue_use_times, shake and
			// left_icon are read with readUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSkillBaseVo vo = new SysSkillBaseVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.position = proto_util.readInt(stream);
				vo.skill_group = proto_util.readUInt(stream);
				vo.change_towards = proto_util.readInt(stream);
				vo.can_follow = proto_util.readBool(stream);
				vo.can_move = proto_util.readBool(stream);
				vo.continue_use_times = proto_util.readUInt(stream);
				vo.color = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.job = proto_util.readInt(stream);
				vo.active = proto_util.readBool(stream);
				vo.reset_skillid = proto_util.readInt(stream);
				vo.pre = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.evolve = proto_util.readInt(stream);
				vo.evo_relation = proto_util.readString(stream);
				vo.point = proto_util.readInt(stream);
				vo.beiley = proto_util.readInt(stream);
				vo.skill_lvl = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				// special_data uses readLoopUShort, the only readLoopUShort call in this method.
				vo.special_data = DataRead_Ex.readLoopUShort(stream);
				vo.damage_times = proto_util.readInt(stream);
				vo.target_type = proto_util.readInt(stream);
				vo.harm_ratio = proto_util.readInt(stream);
				vo.target_dir = proto_util.readInt(stream);
				vo.cover_width = proto_util.readInt(stream);
				vo.cover_height = proto_util.readInt(stream);
				vo.Floating_Value = proto_util.readInt(stream);
				vo.stiff_pro = proto_util.readInt(stream);
				vo.destroy_shield = proto_util.readInt(stream);
				vo.back_dis = proto_util.readInt(stream);
				vo.mon_spacing = proto_util.readInt(stream);
				vo.target_num = proto_util.readInt(stream);
				vo.need_type = proto_util.readInt(stream);
				vo.need_value = proto_util.readInt(stream);
				vo.att_type = proto_util.readInt(stream);
				vo.key = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				vo.data_per = proto_util.readInt(stream);
				vo.blood_per = proto_util.readInt(stream);
				vo.data_fixed = proto_util.readInt(stream);
				vo.extra_fight_point = DataRead_Ex.readLoopUInt(stream);
				vo.cd_public = proto_util.readInt(stream);
				vo.cd = proto_util.readInt(stream);
				vo.pet_reduce_cd = proto_util.readInt(stream);
				vo.need_slow_speed = proto_util.readBool(stream);
				vo.warn_time = proto_util.readInt(stream);
				vo.can_break = proto_util.readBool(stream);
				vo.warn_prolong_time = proto_util.readInt(stream);
				vo.warn_eff = proto_util.readInt(stream);
				vo.release_delay = proto_util.readInt(stream);
				vo.spcID = proto_util.readInt(stream);
				vo.spcArg = DataRead_Ex.readLoopInt(stream);
				vo.buff_condition = proto_util.readInt(stream);
				vo.buff_target = proto_util.readInt(stream);
				vo.buff_id = DataRead_Ex.readLoopInt(stream);
				vo.sound_id = DataRead_Ex.readLoopUInt2(stream);
				vo.sound_hit = DataRead_Ex.readLoopUInt(stream);
				vo.hit_type = proto_util.readInt(stream);
				vo.shake = proto_util.readUInt(stream);
				vo.need_keep = proto_util.readBool(stream);
				vo.scale = proto_util.readInt(stream);
				vo.shield_ratio = proto_util.readInt(stream);
				vo.left_icon = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSkillRefine
			// Skill refine rows mix readUShort (skill_group, lvl, skill_lvl), readUByte (job,
			// type) and readUInt, then end with att and extra_fight_point loops.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSkillRefineVo vo = new SysSkillRefineVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.icon = proto_util.readUInt(stream);
				vo.skill_group = proto_util.readUShort(stream);
				vo.lvl = proto_util.readUShort(stream);
				vo.job = proto_util.readUByte(stream);
				vo.next = proto_util.readUInt(stream);
				vo.refine_point = proto_util.readUInt(stream);
				vo.skill_lvl = proto_util.readUShort(stream);
				vo.type = proto_util.readUByte(stream);
				vo.data_per = proto_util.readUInt(stream);
				vo.data_fixed = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				vo.extra_fight_point = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSmelt
			// Smelt rows: same layout as the card smelt table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSmeltVo vo = new SysSmeltVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSoul
			// Soul rows: grow via readLoopUInt3 before swallow_exp.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSoul vo = new SysSoul();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readUInt(stream);
				vo.effect = proto_util.readUInt(stream);
				vo.color = proto_util.readUInt(stream);
				vo.grow = DataRead_Ex.readLoopUInt3(stream);
				vo.swallow_exp = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSoulBoss
			// Soul boss rows: five unsigned fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSoulBossVo vo = new SysSoulBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.monster = proto_util.readUInt(stream);
				vo.map = proto_util.readUInt(stream);
				vo.drop = proto_util.readUInt(stream);
				vo.drop_assist = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSoulChest
			// Soul chest rows: start_time and end_time strings, a signed week_hot, and a today_hot
			// string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSoulChest vo = new SysSoulChest();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.start_time = proto_util.readString(stream);
				vo.end_time = proto_util.readString(stream);
				vo.special = proto_util.readString(stream);
				vo.week_hot = proto_util.readInt(stream);
				vo.today_hot = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSoulColor
			// Soul colour rows: three unsigned fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSoulColor vo = new SysSoulColor();
				vo.unikey = proto_util.readUInt(stream);
				vo.color = proto_util.readUInt(stream);
				vo.cost = proto_util.readUInt(stream);
				vo.icon = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSoulExchange
			// Soul exchange rows: three unsigned fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSoulExchange vo = new SysSoulExchange();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.material = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSoulExp
			// Soul exp rows: unsigned color, lvl and exp.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSoulExp vo = new SysSoulExp();
				vo.unikey = proto_util.readUInt(stream);
				vo.color = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.exp = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSpirit
			// Spirit rows: level_name and step_name each follow their number, and attr is a string
			// last.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSpiritVo vo = new SysSpiritVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.level_name = proto_util.readString(stream);
				vo.step = proto_util.readInt(stream);
				vo.step_name = proto_util.readString(stream);
				vo.att_name = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.spirit_point = proto_util.readInt(stream);
				vo.need_item = proto_util.readString(stream);
				vo.lvl_need = proto_util.readInt(stream);
				vo.attr = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Carve
			// The Carve region holds SysStarCarveVo: a quality_name string, then three unsigned
			// values.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStarCarveVo vo = new SysStarCarveVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.quality_name = proto_util.readString(stream);
				vo.probability = proto_util.readUInt(stream);
				vo.attr_percent = proto_util.readUInt(stream);
				vo.effect_id = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysStarSoulChange
			// Star-soul change rows: pro and pro_add are unsigned. The refine table below reads
			// the same names signed.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStarSoulChangeVo vo = new SysStarSoulChangeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.pro = proto_util.readUInt(stream);
				vo.pro_add = proto_util.readUInt(stream);
				vo.goods_re = DataRead_Ex.readLoopUInt(stream);
				vo.gold = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysStarSoulExp
			// Star-soul exp rows: an unsigned exp between a signed level and percent.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStarSoulExpVo vo = new SysStarSoulExpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readUInt(stream);
				vo.percent = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysStarSoulRefine
			// Star-soul refine rows: signed pro and pro_add, and gold unsigned after the goods_re
			// loop.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStarSoulRefineVo vo = new SysStarSoulRefineVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pro = proto_util.readInt(stream);
				vo.pro_add = proto_util.readInt(stream);
				vo.goods_re = DataRead_Ex.readLoopUInt(stream);
				vo.gold = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysStarWar
			// Star war rows: id via readUByte, target via readLoopInt, reward via readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStarWarVo vo = new SysStarWarVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUByte(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.target = DataRead_Ex.readLoopInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysStores
			// Store rows read twelve readLoopUInt3 cell lists, cell_1 to cell_12, every time.
			// cell_number is stored but doesn't limit how many cells are read.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStoresVo vo = new SysStoresVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.cell_number = proto_util.readInt(stream);
				vo.talk = proto_util.readString(stream);
				vo.cell_1 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_2 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_3 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_4 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_5 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_6 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_7 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_8 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_9 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_10 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_11 = DataRead_Ex.readLoopUInt3(stream);
				vo.cell_12 = DataRead_Ex.readLoopUInt3(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysStrenth
			// Strengthen rows: silver and solid are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStrenthVo vo = new SysStrenthVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.strenlvl = proto_util.readInt(stream);
				vo.silver = proto_util.readString(stream);
				vo.solid = proto_util.readString(stream);
				vo.success = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Stronger
			// The Stronger region holds SysStrongerVo: icon via readLoopInt before star.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysStrongerVo vo = new SysStrongerVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.number = proto_util.readInt(stream);
				vo.icon = DataRead_Ex.readLoopInt(stream);
				vo.star = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SuitAttr
			// The SuitAttr region holds SysSuitAttrVo: an attr loop via readLoopUInt between need
			// and skill.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSuitAttrVo vo = new SysSuitAttrVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.suit_id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.need = proto_util.readInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt(stream);
				vo.skill = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysSummonBoss
			// Summon boss rows carry three reward strings: summon_reward, first_reward and
			// drop_debris.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysSummonBossVo vo = new SysSummonBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.monster = proto_util.readInt(stream);
				vo.map = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.summon_price = proto_util.readInt(stream);
				vo.summon_reward = proto_util.readString(stream);
				vo.first_reward = proto_util.readString(stream);
				vo.summon_time = proto_util.readInt(stream);
				vo.live_time = proto_util.readInt(stream);
				vo.drop_debris = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Task
			// The Task region holds SysTask rows. npcStart and npcEnd are unsigned, but npcMid is
			// a string. pre_task, next_task, give_goods and talk use readUInt, processShow and
			// ir_pro_limit use readBool, and level is a string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTask vo = new SysTask();
				vo.unikey = proto_util.readUInt(stream);
				vo.taskId = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.npcStart = proto_util.readUInt(stream);
				vo.npcMid = proto_util.readString(stream);
				vo.npcEnd = proto_util.readUInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.change = proto_util.readString(stream);
				vo.trace_accept = proto_util.readString(stream);
				vo.trace_uncom = proto_util.readString(stream);
				vo.trace_com = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subType = proto_util.readInt(stream);
				vo.ins_req = proto_util.readString(stream);
				vo.processShow = proto_util.readBool(stream);
				vo.talk_accept_1 = proto_util.readString(stream);
				vo.talk_accept_2 = proto_util.readString(stream);
				vo.talk_accept_3 = proto_util.readString(stream);
				vo.talk_com_1 = proto_util.readString(stream);
				vo.talk_com_2 = proto_util.readString(stream);
				vo.talk_com_3 = proto_util.readString(stream);
				vo.talk_mid = proto_util.readString(stream);
				vo.pre_task = proto_util.readUInt(stream);
				vo.next_task = proto_util.readUInt(stream);
				vo.give_goods = proto_util.readUInt(stream);
				vo.talk_uncom = proto_util.readString(stream);
				vo.level = proto_util.readString(stream);
				vo.accept_icon = proto_util.readInt(stream);
				vo.uncom_icon = proto_util.readInt(stream);
				vo.com_icon = proto_util.readInt(stream);
				vo.times = proto_util.readInt(stream);
				vo.kill_monster = proto_util.readString(stream);
				vo.talk = proto_util.readUInt(stream);
				vo.req = proto_util.readString(stream);
				vo.exp = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.diam = proto_util.readInt(stream);
				vo.spirit = proto_util.readInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.ir_pro_limit = proto_util.readBool(stream);
				vo.item_reward = proto_util.readString(stream);
				vo.guild_exp = proto_util.readInt(stream);
				vo.guild_con = proto_util.readInt(stream);
				vo.guild_mon_exp = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Team
			// The Team region holds SysTeamDungeonVo rows: mon, reward_show, first_reward and
			// group_name are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTeamDungeonVo vo = new SysTeamDungeonVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.mon = proto_util.readString(stream);
				vo.reward_show = proto_util.readString(stream);
				vo.first_reward = proto_util.readString(stream);
				vo.group = proto_util.readInt(stream);
				vo.group_name = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SystemBuff
			// SystemBuff rows: same layout as the daily buff table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SystemBuffVo vo = new SystemBuffVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTerritoryWarMap
			// Territory map rows: three signed ints, then button_id as a string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTerritoryWarMapVo vo = new SysTerritoryWarMapVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.war_map_id = proto_util.readInt(stream);
				vo.title_id = proto_util.readInt(stream);
				vo.button_id = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysAdvice
			// The region is labelled SysAdvice, but the rows are SysThroughVo. goods is a string
			// among signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysThroughVo vo = new SysThroughVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.show = proto_util.readInt(stream);
				vo.stage = proto_util.readInt(stream);
				vo.layer = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				vo.spirit_point = proto_util.readInt(stream);
				vo.soul_point = proto_util.readInt(stream);
				vo.rec_ability = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGodGrowUp
			// The SysGodGrowUp region holds SysTianGongGrowUpVo: signed level, exp and ratio.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTianGongGrowUpVo vo = new SysTianGongGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.ratio = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGodSuit
			// Same layout as the power suit table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTianGongSuitVo vo = new SysTianGongSuitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.group = proto_util.readString(stream);
				vo.effect = proto_util.readString(stream);
				vo.fight_point = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysGod
			// SysTianGongVo rows: a signed id, a name, and a signed lvl.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTianGongVo vo = new SysTianGongVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTips
			// Tips rows: interval, content and tips as strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTipsVo vo = new SysTipsVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.interval = proto_util.readString(stream);
				vo.content = proto_util.readString(stream);
				vo.tips = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Title
			// Title rows: border_color, attr and condition are strings; last_time is signed.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTitleVo vo = new SysTitleVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.intro = proto_util.readString(stream);
				vo.res_id = proto_util.readInt(stream);
				vo.border_color = proto_util.readString(stream);
				vo.attr = proto_util.readString(stream);
				vo.capacity = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.last_time = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTopFightReward
			// Top-fight reward rows: name is read before id.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTopFightRewardVo vo = new SysTopFightRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.id = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.goods_reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTransPos
			// Transfer position rows: show via readBool as the last field.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTransPosVo vo = new SysTransPosVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.sub_type = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.show = proto_util.readBool(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Trap
			// Trap rows: print, model_radio and collect_time use readUInt; recycle and show_name
			// use readBool.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrapVo vo = new SysTrapVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subType = proto_util.readInt(stream);
				vo.delay = proto_util.readInt(stream);
				vo.interval = proto_util.readInt(stream);
				vo.range = proto_util.readInt(stream);
				vo.data = proto_util.readString(stream);
				vo.res = proto_util.readInt(stream);
				vo.print = proto_util.readUInt(stream);
				vo.recycle = proto_util.readBool(stream);
				vo.show_name = proto_util.readBool(stream);
				vo.model_radio = proto_util.readUInt(stream);
				vo.collect_time = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTreasure
			// Treasure rows: four strings after the signed id.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTreasure vo = new SysTreasure();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.place = proto_util.readString(stream);
				vo.award = proto_util.readString(stream);
				vo.order = proto_util.readString(stream);
				vo.other_award = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTreasurePreview
			// Treasure preview rows: type and subtype via readUByte.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTreasurePreview vo = new SysTreasurePreview();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUByte(stream);
				vo.subtype = proto_util.readUByte(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTrumpFetter
			// Trump fetter rows: three loops in a row, each with a different helper.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrumpFetter vo = new SysTrumpFetter();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.fetter_trump = DataRead_Ex.readLoopUInt(stream);
				vo.evolution = DataRead_Ex.readLoopUInt2(stream);
				vo.fetter_add = DataRead_Ex.readLoopUInt3(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTrumpGropUp
			// Trump grow rows: signed level and golds.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrumpGropUp vo = new SysTrumpGropUp();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.golds = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTrumpMarkGrowUp
			// Same layout as the mark grow table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrumpMarkGrowUpVo vo = new SysTrumpMarkGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.quality_1 = proto_util.readInt(stream);
				vo.quality_2 = proto_util.readInt(stream);
				vo.quality_3 = proto_util.readInt(stream);
				vo.quality_4 = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTrumpMark
			// Same layout as the mark table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrumpMarkVo vo = new SysTrumpMarkVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.attr = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.value = proto_util.readString(stream);
				vo.lvl_limit = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.power = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTrumpSuit
			// Trump suit rows have no id: name comes first after the key.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrumpSuit vo = new SysTrumpSuit();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.intro = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.contents = proto_util.readString(stream);
				vo.effect_skill = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTrumpTrain
			// Trump train rows: five unsigned stats, then eight readLoopUInt loops in a row.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrumpTrainVo vo = new SysTrumpTrainVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readUInt(stream);
				vo.hp = proto_util.readUInt(stream);
				vo.damage = proto_util.readUInt(stream);
				vo.elem_dmg = proto_util.readUInt(stream);
				vo.elem_def = proto_util.readUInt(stream);
				vo.final = proto_util.readUInt(stream);
				vo.cost = DataRead_Ex.readLoopUInt(stream);
				vo.upgrade = DataRead_Ex.readLoopUInt(stream);
				vo.upgrade_attr = DataRead_Ex.readLoopUInt(stream);
				vo.hp_add = DataRead_Ex.readLoopUInt(stream);
				vo.damage_add = DataRead_Ex.readLoopUInt(stream);
				vo.elem_dmg_add = DataRead_Ex.readLoopUInt(stream);
				vo.elem_def_add = DataRead_Ex.readLoopUInt(stream);
				vo.final_add = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysTrump
			// Trump rows: title and type via readUByte and call_lvl via readUShort. compound_soul
			// uses readLoopInt, evolve, advance_needs and advance use readLoopUInt3, and
			// reborn_skill uses readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysTrumpVo vo = new SysTrumpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.model = proto_util.readInt(stream);
				vo.trump_res = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.talent_skill = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.title = proto_util.readUByte(stream);
				vo.call_lvl = proto_util.readUShort(stream);
				vo.desc = proto_util.readString(stream);
				vo.type = proto_util.readUByte(stream);
				vo.soul_id = proto_util.readInt(stream);
				vo.compound_soul = DataRead_Ex.readLoopInt(stream);
				vo.evolve = DataRead_Ex.readLoopUInt3(stream);
				vo.evolve_desc = proto_util.readString(stream);
				vo.normal_skill = proto_util.readString(stream);
				vo.speed = proto_util.readInt(stream);
				vo.hp = proto_util.readString(stream);
				vo.hurt_p = proto_util.readString(stream);
				vo.hurt_m = proto_util.readString(stream);
				vo.advance_needs = DataRead_Ex.readLoopUInt3(stream);
				vo.advance = DataRead_Ex.readLoopUInt3(stream);
				vo.reborn_cost = proto_util.readUInt(stream);
				vo.reborn_skill = DataRead_Ex.readLoopUInt(stream);
				vo.model_radio = proto_util.readInt(stream);
				vo.show_angle = proto_util.readInt(stream);
				vo.image_size = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysVipDroit
			// VIP-right rows: signed type and vip, and a value string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysVipDroitVo vo = new SysVipDroitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.value = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysVipGift
			// VIP gift rows: reward via readLoopUInt, unlike the login gift table's readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysVipGiftVo vo = new SysVipGiftVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readUInt(stream);
				vo.reward = DataRead_Ex.readLoopUInt(stream);
				vo.model = DataRead_Ex.readLoopUInt(stream);
				vo.model_type = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysVipInfo
			// VIP info rows: describe and reward are strings among signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysVipInfoVo vo = new SysVipInfoVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.describe = proto_util.readString(stream);
				vo.exp = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				vo.diam_bonus = proto_util.readInt(stream);
				vo.vip_level = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysVipMallLimit
			// VIP mall limit rows: four strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysVipMallLimitVo vo = new SysVipMallLimitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.pos1 = proto_util.readString(stream);
				vo.pos2 = proto_util.readString(stream);
				vo.pos3 = proto_util.readString(stream);
				vo.alternate = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysVipMall
			// VIP mall rows: avatar, buy_group and show_time are strings at the end.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysVipMallVo vo = new SysVipMallVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon_big = proto_util.readInt(stream);
				vo.money = proto_util.readInt(stream);
				vo.former_price = proto_util.readInt(stream);
				vo.curr_price = proto_util.readInt(stream);
				vo.mark = proto_util.readInt(stream);
				vo.buy_max = proto_util.readInt(stream);
				vo.queue = proto_util.readInt(stream);
				vo.giving = proto_util.readInt(stream);
				vo.small_type = proto_util.readInt(stream);
				vo.avatar = proto_util.readString(stream);
				vo.buy_group = proto_util.readString(stream);
				vo.show_time = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWand
			// Wand rows: signed lvl and wand_count, and a prize string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWandVo vo = new SysWandVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.wand_count = proto_util.readInt(stream);
				vo.prize = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWardrobeRecast
			// Wardrobe recast rows: three signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWardrobeRecastVo vo = new SysWardrobeRecastVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.attr_percent = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWardrobeStr
			// Wardrobe strengthen rows: three goods_re loops in a row before gold_re.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWardrobeStr vo = new SysWardrobeStr();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.exp = proto_util.readUInt(stream);
				vo.goods_re1 = DataRead_Ex.readLoopUInt(stream);
				vo.goods_re2 = DataRead_Ex.readLoopUInt(stream);
				vo.goods_re3 = DataRead_Ex.readLoopUInt(stream);
				vo.gold_re = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWardrobeSuit
			// Wardrobe suit rows: form and effect loops via readLoopUInt.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWardrobeSuit vo = new SysWardrobeSuit();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.job = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.form = DataRead_Ex.readLoopUInt(stream);
				vo.effect = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 Wardrobe
			// Wardrobe rows: att and str loops, then enchant, dye_cost and recast loops, with a
			// readBool is_show_anyway before recast.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWardrobeVo vo = new SysWardrobeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.job = proto_util.readUInt(stream);
				vo.icon = proto_util.readUInt(stream);
				vo.resource_id = proto_util.readUInt(stream);
				vo.print = proto_util.readUInt(stream);
				vo.soul_id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				vo.str = DataRead_Ex.readLoopUInt(stream);
				vo.renew = proto_util.readUInt(stream);
				vo.enchant = DataRead_Ex.readLoopUInt2(stream);
				vo.skin_effect = proto_util.readUInt(stream);
				vo.dye_source = proto_util.readUInt(stream);
				vo.dye_cost = DataRead_Ex.readLoopUInt2(stream);
				vo.is_show_anyway = proto_util.readBool(stream);
				vo.recast = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWeaponChange
			// Weapon change rows: att, str, str_add, soul_goods and soul_att loops, each at a
			// fixed position between unsigned fields.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWeaponChangeVo vo = new SysWeaponChangeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.job = proto_util.readUInt(stream);
				vo.icon = proto_util.readUInt(stream);
				vo.resource_id = proto_util.readUInt(stream);
				vo.print = proto_util.readUInt(stream);
				vo.att = DataRead_Ex.readLoopUInt(stream);
				vo.soul_id = proto_util.readUInt(stream);
				vo.compound_soul = proto_util.readUInt(stream);
				vo.str = DataRead_Ex.readLoopUInt(stream);
				vo.str_add = DataRead_Ex.readLoopUInt2(stream);
				vo.pro = proto_util.readUInt(stream);
				vo.soul_goods = DataRead_Ex.readLoopUInt3(stream);
				vo.soul_att = DataRead_Ex.readLoopUInt2(stream);
				vo.skin_effect = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWeaponEat
			// Weapon eat rows: goods_list and attr loops.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWeaponEat vo = new SysWeaponEat();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.goods_list = DataRead_Ex.readLoopUInt(stream);
				vo.attr = DataRead_Ex.readLoopUInt2(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWeaponForge
			// Weapon forge rows: need_goods loop last.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWeaponForgeVo vo = new SysWeaponForgeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.need_exp = proto_util.readUInt(stream);
				vo.need_soul = proto_util.readUInt(stream);
				vo.add_exp = proto_util.readUInt(stream);
				vo.need_goods = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 WeekActivity
			// Same weekday layout as the daily notice table.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWeekActivityVo vo = new SysWeekActivityVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.monday = proto_util.readString(stream);
				vo.tuesday = proto_util.readString(stream);
				vo.wednesday = proto_util.readString(stream);
				vo.thursday = proto_util.readString(stream);
				vo.friday = proto_util.readString(stream);
				vo.saturday = proto_util.readString(stream);
				vo.sunday = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWildBoss
			// Wild boss rows: time via readLoopInt and show_reward via readLoopUInt at the end.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWildBossVo vo = new SysWildBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.map = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.hard = proto_util.readInt(stream);
				vo.max_harm = proto_util.readInt(stream);
				vo.monster = proto_util.readInt(stream);
				vo.time = DataRead_Ex.readLoopInt(stream);
				vo.show_reward = DataRead_Ex.readLoopUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWingAwake
			// Wing awake rows: goods, fail_add and att via readLoopInt between signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWingAwakeVo vo = new SysWingAwakeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pro = proto_util.readInt(stream);
				vo.goods = DataRead_Ex.readLoopInt(stream);
				vo.length = proto_util.readInt(stream);
				vo.fail_add = DataRead_Ex.readLoopInt(stream);
				vo.add = proto_util.readInt(stream);
				vo.att = DataRead_Ex.readLoopInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWingChange
			// Wing change rows: att, desc and resolve are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWingChangeVo vo = new SysWingChangeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.direction = proto_util.readInt(stream);
				vo.resolve = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWingGrow
			// Wing grow rows: goods and grow are strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWingGrowVo vo = new SysWingGrowVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.att_max = proto_util.readInt(stream);
				vo.def_p = proto_util.readInt(stream);
				vo.def_m = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				vo.wing = proto_util.readInt(stream);
				vo.grow = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWingLines
			// Wing lines rows: goods via readLoopUInt and grow via readLoopUInt2.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWingLines vo = new SysWingLines();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.goods = DataRead_Ex.readLoopUInt(stream);
				vo.gold = proto_util.readUInt(stream);
				vo.grow = DataRead_Ex.readLoopUInt2(stream);
				vo.max = proto_util.readUInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWingSend
			// Wing send rows: reward via readLoopUInt2 among strings.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWingSendVo vo = new SysWingSendVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.title = proto_util.readString(stream);
				vo.reward_explain = proto_util.readString(stream);
				vo.receive_explain = proto_util.readString(stream);
				vo.show_id = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysWorldbossReward
			// World boss reward rows: a signed id and a reward string.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysWorldbossRewardVo vo = new SysWorldbossRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysZifuGrowUp
			// Zifu grow rows: five signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysZifuGrowUpVo vo = new SysZifuGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.exp_reward = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.cost = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysZifuLimit
			// Zifu limit rows: three signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysZifuLimitVo vo = new SysZifuLimitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.num = proto_util.readInt(stream);
				vo.attack_limit = proto_util.readInt(stream);
				vo.loss_limit = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 ZifuRobbery
			// Zifu robbery rows: three signed ints.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysZifuRobberyVo vo = new SysZifuRobberyVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl_gap = proto_util.readInt(stream);
				vo.exp_ratio = proto_util.readInt(stream);
				vo.gold_ratio = proto_util.readInt(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion
			#region 数据表 SysZifuUnlock
			// Last table in the sequence. After it, the stream position isn't checked, so any
			// trailing bytes are ignored.
			keyName = proto_util.readString (stream);
			dicTemp = new Dictionary<uint, object>();
			dic.Add (keyName, dicTemp);
			len = proto_util.readUShort(stream);
			for(int i=0;i<len;i++){
				SysZifuUnlockVo vo = new SysZifuUnlockVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				vo.prompt = proto_util.readString(stream);
				dicTemp.Add(vo.unikey, vo);
			}
			#endregion

			// Returned only after every table has been read without an exception; nothing verifies
			// that all bytes were consumed.
			return dic;
		}
	}
}//DataRead

#endregion

/*
 * Defines plain message records that each turn their public fields into bytes on a MemoryStream
 * through proto_util, and rebuild them from those bytes in the same fixed order. Every class pairs
 * read with write so that both handle the same fields with the same types in the same sequence.
 * Collections of records are framed by readLoop and writeLoop: a signed 16-bit count comes first,
 * then that many records back to back. A record that holds other records, as PMagicLoop does,
 * calls the inner class's loop helpers, so the inner bytes sit inline inside the outer record.
 * DeepCopy, where present, reuses the same pairing by writing into a fresh stream, rewinding it
 * and reading the bytes into a new instance.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType {

/// <summary>
/// One entry of a prize list: an item id, an amount and a name, kept as three independent
/// value-or-string fields.
/// </summary>
[System.Serializable]
public class PLuckyRouletteLog {
  public uint goodsId;                                 //道具ID
  public uint num;                                     //数量
  public string name = string.Empty;                   //名字

  public PLuckyRouletteLog()
  {
  }
  /// <summary>
  /// The byte order is name, goodsId, num, which differs from the order the fields are declared in;
  /// write uses the same order, and any change must be made to both methods together.
  /// </summary>
  public void read(MemoryStream msdata) {
    name = proto_util.readString(msdata);
    goodsId = proto_util.readUInt(msdata);
    num = proto_util.readUInt(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeString(msdata, name);
    proto_util.writeUInt(msdata, goodsId);
    proto_util.writeUInt(msdata, num);
  }
  /// <summary>
  /// Reads a signed 16-bit count and then that many records, appending each one to p without
  /// clearing it first. For example, a count of 2 reads two records in a row and adds two items. A
  /// count of zero or below leaves the loop without reading anything further.
  /// </summary>
  public static void readLoop(MemoryStream msdata, List<PLuckyRouletteLog> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PLuckyRouletteLog item = new PLuckyRouletteLog();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PLuckyRouletteLog> p)
  {
    // The count is cast to short, so the list must hold no more than 32767 items for the prefix to
    // match the records that follow.
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PLuckyRouletteLog ShallowCopy()
  {
    // Every field here is a number or a string, so this member-by-member copy already behaves like
    // an independent copy.
    return (PLuckyRouletteLog)MemberwiseClone();
  }
  public PLuckyRouletteLog DeepCopy()
  {
    // The copy is made by a round trip through the wire format. The stream must be rewound after
    // writing; otherwise read would start at the end of the bytes just written.
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PLuckyRouletteLog copy = new PLuckyRouletteLog();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// Counter snapshot made of four unsigned 32-bit values, written and read in declaration order.
/// </summary>
[System.Serializable]
public class PLuckyRouletteUpdate {
  public uint id;                                      //位置
  public uint count;                                   //抽奖次数
  public uint sum;                                     //抽奖总次数
  public uint free;                                    //免费抽奖次数

  public PLuckyRouletteUpdate()
  {
  }
  /// <summary>
  /// The order id, count, sum, free must match write exactly, because no field carries a tag and
  /// each value is found only by its position.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readUInt(msdata);
    count = proto_util.readUInt(msdata);
    sum = proto_util.readUInt(msdata);
    free = proto_util.readUInt(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUInt(msdata, id);
    proto_util.writeUInt(msdata, count);
    proto_util.writeUInt(msdata, sum);
    proto_util.writeUInt(msdata, free);
  }
  public static void readLoop(MemoryStream msdata, List<PLuckyRouletteUpdate> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PLuckyRouletteUpdate item = new PLuckyRouletteUpdate();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PLuckyRouletteUpdate> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  /// <summary>
  /// All four fields are value types, so this shallow copy is independent of the original.
  /// </summary>
  public PLuckyRouletteUpdate ShallowCopy()
  {
    return (PLuckyRouletteUpdate)MemberwiseClone();
  }
  public PLuckyRouletteUpdate DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PLuckyRouletteUpdate copy = new PLuckyRouletteUpdate();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// A magic circle record: a 16-bit id followed by a counted list of PMagicPoint records embedded in
/// the same stream.
/// </summary>
[System.Serializable]
public class PMagicLoop {
  public ushort id;                                    //六阶魔法阵ID
  /// <summary>
  /// Created empty so that read can append the points without allocating a list first.
  /// </summary>
  public List<PMagicPoint> pointList = new List<PMagicPoint>();

  public PMagicLoop()
  {
  }
  public void read(MemoryStream msdata) {
    id = proto_util.readUShort(msdata);
    // PMagicPoint.readLoop appends to pointList, so calling read twice on the same instance adds
    // the second set of points after the first.
    PMagicPoint.readLoop(msdata, pointList);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUShort(msdata, id);
    // Writes the short count and then each point, which is the layout that the nested readLoop
    // call in read expects.
    PMagicPoint.writeLoop(msdata, pointList);
  }
  public static void readLoop(MemoryStream msdata, List<PMagicLoop> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMagicLoop item = new PMagicLoop();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMagicLoop> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMagicLoop ShallowCopy()
  {
    // MemberwiseClone copies the reference to pointList, so the copy and the original share one
    // list and its point objects.
    return (PMagicLoop)MemberwiseClone();
  }
  public PMagicLoop DeepCopy()
  {
    // Unlike ShallowCopy, the round trip builds a new list with new PMagicPoint objects, so the
    // copy can be changed without affecting this loop.
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMagicLoop copy = new PMagicLoop();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// One point inside a magic circle, encoded as an unsigned byte, an unsigned 16-bit value and a
/// boolean.
/// </summary>
[System.Serializable]
public class PMagicPoint {
  public byte id;                                      //点ID
  public ushort lvl;                                   //魔法阵阶数
  public bool isAwake;                                 //是否已觉醒（是否已解锁下一点）

  public PMagicPoint()
  {
  }
  /// <summary>
  /// Field widths here must match write: one byte for id, two for lvl, then the boolean.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readUByte(msdata);
    lvl = proto_util.readUShort(msdata);
    isAwake = proto_util.readBool(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUByte(msdata, id);
    proto_util.writeUShort(msdata, lvl);
    proto_util.writeBool(msdata, isAwake);
  }
  public static void readLoop(MemoryStream msdata, List<PMagicPoint> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMagicPoint item = new PMagicPoint();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMagicPoint> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMagicPoint ShallowCopy()
  {
    return (PMagicPoint)MemberwiseClone();
  }
  public PMagicPoint DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMagicPoint copy = new PMagicPoint();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// A mail attachment entry made of two unsigned 32-bit values, id first and count second.
/// </summary>
[System.Serializable]
public class PMailAttach {
  public uint id;                                      //道具ID
  public uint count;                                   //道具数量

  public PMailAttach()
  {
  }
  /// <summary>
  /// Reads id and then count; the two have the same type, so swapping them would not fail but would
  /// silently exchange the values.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readUInt(msdata);
    count = proto_util.readUInt(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUInt(msdata, id);
    proto_util.writeUInt(msdata, count);
  }
  public static void readLoop(MemoryStream msdata, List<PMailAttach> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMailAttach item = new PMailAttach();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMailAttach> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMailAttach ShallowCopy()
  {
    return (PMailAttach)MemberwiseClone();
  }
  public PMailAttach DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMailAttach copy = new PMailAttach();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// A notice made of a numeric id followed by two strings, in the order id, title, link.
/// </summary>
[System.Serializable]
public class PMailNotice {
  public uint id;                                      //系统公告ID
  public string title = string.Empty;                  //公告标题
  public string link = string.Empty;                   //超级链接（配置表中的一组经过编码的超级链接）

  public PMailNotice()
  {
  }
  /// <summary>
  /// The two strings are read one after another, so title must always be written before link for
  /// each value to land in the right field.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readUInt(msdata);
    title = proto_util.readString(msdata);
    link = proto_util.readString(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUInt(msdata, id);
    proto_util.writeString(msdata, title);
    proto_util.writeString(msdata, link);
  }
  public static void readLoop(MemoryStream msdata, List<PMailNotice> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMailNotice item = new PMailNotice();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMailNotice> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMailNotice ShallowCopy()
  {
    return (PMailNotice)MemberwiseClone();
  }
  public PMailNotice DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMailNotice copy = new PMailNotice();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// A typed extra payload: a one-byte type code followed by a string body whose meaning depends on
/// that code.
/// </summary>
[System.Serializable]
public class PMailOther {
  public byte type;                                    //其他附属数据类型（目前村只有宠物）
  public string data = string.Empty;                   //其他附属数据

  public PMailOther()
  {
  }
  /// <summary>
  /// Reads the type byte first so that code handling the record can decide how to read data once it
  /// has arrived.
  /// </summary>
  public void read(MemoryStream msdata) {
    type = proto_util.readUByte(msdata);
    data = proto_util.readString(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUByte(msdata, type);
    proto_util.writeString(msdata, data);
  }
  public static void readLoop(MemoryStream msdata, List<PMailOther> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMailOther item = new PMailOther();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMailOther> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMailOther ShallowCopy()
  {
    return (PMailOther)MemberwiseClone();
  }
  public PMailOther DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMailOther copy = new PMailOther();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// A role entry with an id, a name, a one-byte sex code and a 16-bit day count. This class has no
/// Serializable attribute and no copy helpers, so a copy has to be built by hand or by a write and
/// read round trip.
/// </summary>
public class PManageInfo {
  public uint roleId;                                  //角色ID
  public string name = string.Empty;                   //角色名
  public byte sex;                                     //性别：0无性别，1男，2女
  public ushort day;                                   //还有几天到期（没租赁则为0）

  public PManageInfo()
  {
  }
  /// <summary>
  /// Wire order is roleId, name, sex, day, the same as the declaration order, and write must keep
  /// it that way.
  /// </summary>
  public void read(MemoryStream msdata) {
    roleId = proto_util.readUInt(msdata);
    name = proto_util.readString(msdata);
    sex = proto_util.readUByte(msdata);
    day = proto_util.readUShort(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUInt(msdata, roleId);
    proto_util.writeString(msdata, name);
    proto_util.writeUByte(msdata, sex);
    proto_util.writeUShort(msdata, day);
  }
  /// <summary>
  /// Appends the decoded entries to p in the order they appear in the stream.
  /// </summary>
  public static void readLoop(MemoryStream msdata, List<PManageInfo> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PManageInfo item = new PManageInfo();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PManageInfo> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
}
/// <summary>
/// Manor state record combining owner data, a status byte, timing and price values, a list of ids
/// and two further ids.
/// </summary>
[System.Serializable]
public class PManor {
  // status values the manor views compare with: 3 and 6 end the two wars (see ManorMap).
  public const byte STATUS_SIDE = 4;
  /// <summary>
  /// These constants are byte values that the status field is compared against; they must stay in
  /// step with the values written into status.
  /// </summary>
  public const byte STATUS_WAR_OPEN = 5;
  public const byte STATUS_WAR_FINISH = 6;
  public uint mapId;                                   //已开启庄园地图ID
  public byte star;                                    //关联地图星级
  public uint guildId;                                 //领主公会ID
  public string guildName = string.Empty;              //领主公会名
  /// <summary>
  /// Holds one of the STATUS_ constants or another status code; the class itself never checks the
  /// value.
  /// </summary>
  public byte status;                                  //状态：EManorState
  public uint time;                                    //是否争夺中，或下一个状态时间戳
  public uint auctionPrice;                            //争夺报名费价格（按这个（亮）价格扣费，因为竞拍时会额外扣1W铜）
  public List<uint> vsList = new List<uint>();         //对战区：第1-6个公会（均有则对战中）
  public uint buffWarWinId;                            //上一场据点战的胜者公会ID
  public uint attackId;                                //上次攻城战公会ID

  public PManor()
  {
  }
  public void read(MemoryStream msdata) {
    mapId = proto_util.readUInt(msdata);
    star = proto_util.readUByte(msdata);
    guildId = proto_util.readUInt(msdata);
    guildName = proto_util.readString(msdata);
    status = proto_util.readUByte(msdata);
    time = proto_util.readUInt(msdata);
    auctionPrice = proto_util.readUInt(msdata);
    // vsList sits between auctionPrice and buffWarWinId in the byte stream, so its list encoding
    // must be consumed fully before the two trailing ids can be read.
    proto_util.readLoopUInt(msdata, vsList);
    buffWarWinId = proto_util.readUInt(msdata);
    attackId = proto_util.readUInt(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUInt(msdata, mapId);
    proto_util.writeUByte(msdata, star);
    proto_util.writeUInt(msdata, guildId);
    proto_util.writeString(msdata, guildName);
    proto_util.writeUByte(msdata, status);
    proto_util.writeUInt(msdata, time);
    proto_util.writeUInt(msdata, auctionPrice);
    // Must be written at the same place that read consumes it, after auctionPrice and before
    // buffWarWinId.
    proto_util.writeLoopUInt(msdata, vsList);
    proto_util.writeUInt(msdata, buffWarWinId);
    proto_util.writeUInt(msdata, attackId);
  }
  public static void readLoop(MemoryStream msdata, List<PManor> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PManor item = new PManor();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PManor> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PManor ShallowCopy()
  {
    // The clone shares vsList with the original; adding to or removing from either list changes
    // both.
    return (PManor)MemberwiseClone();
  }
  public PManor DeepCopy()
  {
    // The round trip gives the copy its own vsList, because read fills the new instance's list.
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PManor copy = new PManor();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// A placed map element: two unsigned 32-bit ids followed by 16-bit x and y coordinates.
/// </summary>
[System.Serializable]
public class PMapElem {
  public uint id;                                      //ID
  public uint elemId;                                  //元件ID
  public ushort x;                                     //当前x坐标
  public ushort y;                                     //当前y坐标

  public PMapElem()
  {
  }
  /// <summary>
  /// Coordinates are unsigned 16-bit, so x and y range from 0 to 65535.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readUInt(msdata);
    elemId = proto_util.readUInt(msdata);
    x = proto_util.readUShort(msdata);
    y = proto_util.readUShort(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUInt(msdata, id);
    proto_util.writeUInt(msdata, elemId);
    proto_util.writeUShort(msdata, x);
    proto_util.writeUShort(msdata, y);
  }
  public static void readLoop(MemoryStream msdata, List<PMapElem> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMapElem item = new PMapElem();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMapElem> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMapElem ShallowCopy()
  {
    return (PMapElem)MemberwiseClone();
  }
  public PMapElem DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMapElem copy = new PMapElem();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// State of a map object with an owner, a name, a position, a count of how many times it has been
/// robbed, the ids of those who robbed it and 64-bit-free hit point values.
/// </summary>
[System.Serializable]
public class PMapFairy {
  public ulong roleId;                                 //角色ID（有角色ID时是玩家召唤的小宝而不是系统生成的）
  public uint guildId;                                 //角色的公会ID
  public string name = string.Empty;                   //角色名
  public byte fairyId;                                 //小宝模型ID
  public ushort x;                                     //x坐标
  public ushort y;                                     //y坐标
  public byte robbedTimes;                             //被抢次数
  public List<ulong> robRoles = new List<ulong>();     //已抢过的玩家ID
  public uint hp;                                      //角色的血量
  public uint hpFull;                                  //角色的总血量

  public PMapFairy()
  {
  }
  /// <summary>
  /// The byte order differs from the declaration order: hp and hpFull come before robRoles, which
  /// is read last. write follows the same order.
  /// </summary>
  public void read(MemoryStream msdata) {
    roleId = proto_util.readULong(msdata);
    guildId = proto_util.readUInt(msdata);
    name = proto_util.readString(msdata);
    fairyId = proto_util.readUByte(msdata);
    x = proto_util.readUShort(msdata);
    y = proto_util.readUShort(msdata);
    robbedTimes = proto_util.readUByte(msdata);
    hp = proto_util.readUInt(msdata);
    hpFull = proto_util.readUInt(msdata);
    // robRoles is read last, so every fixed-size field before it has already been consumed when
    // the list is decoded.
    proto_util.readLoopULong(msdata, robRoles);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeULong(msdata, roleId);
    proto_util.writeUInt(msdata, guildId);
    proto_util.writeString(msdata, name);
    proto_util.writeUByte(msdata, fairyId);
    proto_util.writeUShort(msdata, x);
    proto_util.writeUShort(msdata, y);
    proto_util.writeUByte(msdata, robbedTimes);
    proto_util.writeUInt(msdata, hp);
    proto_util.writeUInt(msdata, hpFull);
    // Keeping the list last in write matches read; moving it in only one of the two methods would
    // shift every later field.
    proto_util.writeLoopULong(msdata, robRoles);
  }
  public static void readLoop(MemoryStream msdata, List<PMapFairy> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMapFairy item = new PMapFairy();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMapFairy> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMapFairy ShallowCopy()
  {
    // The clone shares the robRoles list with the original.
    return (PMapFairy)MemberwiseClone();
  }
  public PMapFairy DeepCopy()
  {
    // The round trip yields a separate robRoles list, so changes to the copy's list do not reach
    // the original.
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMapFairy copy;
    copy = new PMapFairy();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// Appearance and identity data for a role: a 64-bit id, a name, several small codes, a list of
/// title ids, three 32-bit look ids and guild details.
/// </summary>
[System.Serializable]
public class PMapLove {
  public ulong id;                                     //角色ID
  public string name = string.Empty;                   //名字
  public byte vip;                                     //VIP等级
  public byte job;                                     //职业
  public List<uint> titleList = new List<uint>();      //称号列表
  public uint weapon;                                  //武器造型ID
  public uint fashion;                                 //时装造型ID
  public uint wing;                                    //翅膀造型ID
  public byte wingAwakeLevel;                          //翅膀觉醒阶数
  public byte guard;                                   //守护模型ID（0则不显示）
  public string guildName = string.Empty;              //公会名
  public byte guildPosition;                           //公会职位：0普通，1长老，2公会长
  public ushort medal;                                 //勋章ID
  public byte nameBeautify;                            //名字装饰

  public PMapLove()
  {
  }
  /// <summary>
  /// titleList is decoded right after job and before weapon; its count-framed list encoding must be
  /// consumed fully before the fixed-size fields that follow it.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readULong(msdata);
    name = proto_util.readString(msdata);
    vip = proto_util.readUByte(msdata);
    job = proto_util.readUByte(msdata);
    proto_util.readLoopUInt(msdata, titleList);
    weapon = proto_util.readUInt(msdata);
    fashion = proto_util.readUInt(msdata);
    wing = proto_util.readUInt(msdata);
    wingAwakeLevel = proto_util.readUByte(msdata);
    guard = proto_util.readUByte(msdata);
    guildName = proto_util.readString(msdata);
    guildPosition = proto_util.readUByte(msdata);
    medal = proto_util.readUShort(msdata);
    // nameBeautify is the last byte, so any new field would have to be added at the end in both
    // read and write to keep older layouts readable in the same order.
    nameBeautify = proto_util.readUByte(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeULong(msdata, id);
    proto_util.writeString(msdata, name);
    proto_util.writeUByte(msdata, vip);
    proto_util.writeUByte(msdata, job);
    // Written at the same place read consumes it, between job and weapon.
    proto_util.writeLoopUInt(msdata, titleList);
    proto_util.writeUInt(msdata, weapon);
    proto_util.writeUInt(msdata, fashion);
    proto_util.writeUInt(msdata, wing);
    proto_util.writeUByte(msdata, wingAwakeLevel);
    proto_util.writeUByte(msdata, guard);
    proto_util.writeString(msdata, guildName);
    proto_util.writeUByte(msdata, guildPosition);
    proto_util.writeUShort(msdata, medal);
    proto_util.writeUByte(msdata, nameBeautify);
  }
  public static void readLoop(MemoryStream msdata, List<PMapLove> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMapLove item = new PMapLove();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMapLove> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMapLove ShallowCopy()
  {
    // The clone shares titleList with the original, while every other field is copied on its own.
    return (PMapLove)MemberwiseClone();
  }
  public PMapLove DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMapLove copy;
    copy = new PMapLove();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// An NPC placement: two unsigned 32-bit ids, 16-bit coordinates and a one-byte counter.
/// </summary>
[System.Serializable]
public class PMapNpc {
  public uint id;                                      //NPC的元表ID
  public uint npcId;                                   //NPC ID（可能会不同）
  public ushort x;                                     //当前所在x坐标
  public ushort y;                                     //当前所在y坐标
  public byte enterNum;                                //进入触发剧情次数（0为未进入过）

  public PMapNpc()
  {
  }
  /// <summary>
  /// enterNum is a single unsigned byte, so it holds values from 0 to 255.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readUInt(msdata);
    npcId = proto_util.readUInt(msdata);
    x = proto_util.readUShort(msdata);
    y = proto_util.readUShort(msdata);
    enterNum = proto_util.readUByte(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeUInt(msdata, id);
    proto_util.writeUInt(msdata, npcId);
    proto_util.writeUShort(msdata, x);
    proto_util.writeUShort(msdata, y);
    proto_util.writeUByte(msdata, enterNum);
  }
  public static void readLoop(MemoryStream msdata, List<PMapNpc> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMapNpc item = new PMapNpc();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMapNpc> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMapNpc ShallowCopy()
  {
    return (PMapNpc)MemberwiseClone();
  }
  public PMapNpc DeepCopy()
  {
    // All fields are value types, so ShallowCopy would also give an independent copy; this path
    // serializes and reads back all the same.
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMapNpc copy = new PMapNpc();
    copy.read(ms);
    return copy;
  }
}
/// <summary>
/// Hit point update for one map object: a 64-bit id, a type byte, a pet id, 64-bit current and full
/// hit points and a direction flag.
/// </summary>
[System.Serializable]
public class PMapObjHp {
  public ulong id;                                     //角色ID、或怪物唯一ID
  public byte type;                                    //类型：0桔车27031，1玩家飙车状态下的宠物
  public uint petId;                                   //宠物ID
  /// <summary>
  /// hp and hpFull are 64-bit unsigned values, wider than the 32-bit values used by PMapFairy, and
  /// are read and written with readULong and writeULong.
  /// </summary>
  public ulong hp;                                     //当前血量
  public ulong hpFull;                                 //总血量
  public bool isInc;                                   //是否加血（当hp变化时，是增加还是减少）

  public PMapObjHp()
  {
  }
  /// <summary>
  /// The order id, type, petId, hp, hpFull, isInc must match write, because each value is found
  /// only by its position and width.
  /// </summary>
  public void read(MemoryStream msdata) {
    id = proto_util.readULong(msdata);
    type = proto_util.readUByte(msdata);
    petId = proto_util.readUInt(msdata);
    hp = proto_util.readULong(msdata);
    hpFull = proto_util.readULong(msdata);
    // The flag comes last and is read as a boolean after both 64-bit hit point values.
    isInc = proto_util.readBool(msdata);
  }
  public void write(MemoryStream msdata) {
    proto_util.writeULong(msdata, id);
    proto_util.writeUByte(msdata, type);
    proto_util.writeUInt(msdata, petId);
    proto_util.writeULong(msdata, hp);
    proto_util.writeULong(msdata, hpFull);
    proto_util.writeBool(msdata, isInc);
  }
  public static void readLoop(MemoryStream msdata, List<PMapObjHp> p)
  {
    short count;
    count = proto_util.readShort(msdata);
    var i = 0;
    for (; i < count; i++) {
      PMapObjHp item = new PMapObjHp();
      item.read(msdata);
      p.Add(item);
    }
  }
  public static void writeLoop(MemoryStream msdata, List<PMapObjHp> p)
  {
    proto_util.writeShort(msdata, (short)p.Count);
    var enumerator = p.GetEnumerator();
    while (enumerator.MoveNext()) {
      enumerator.Current.write(msdata);
    }
  }
  public PMapObjHp ShallowCopy()
  {
    // Every field is a value type, so this clone is independent of the original.
    return (PMapObjHp)MemberwiseClone();
  }
  public PMapObjHp DeepCopy()
  {
    MemoryStream ms = new MemoryStream();
    write(ms);
    ms.Position = 0;
    PMapObjHp copy = new PMapObjHp();
    copy.read(ms);
    return copy;
  }
}
}

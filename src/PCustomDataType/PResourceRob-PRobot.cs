/*
 * Defines serializable records that copy themselves field by field to and from a MemoryStream
 * through Proto.proto_util helpers. Each class pairs read and write for one instance with static
 * readLoop and writeLoop, which frame a list behind a 16-bit count. Each class also has
 * ShallowCopy and DeepCopy. A record that holds other records or lists calls their readLoop or
 * writeLoop, so a whole tree is written depth-first into one stream. The stream carries no field
 * names, so read and write must visit fields in exactly the same order. DeepCopy relies on this:
 * it writes into a fresh stream, rewinds it and reads the bytes back into a new instance.
 */
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {
    /// <summary>
    /// Wire layout: id and count as single unsigned bytes, then a counted list of PResourceRobItem,
    /// then a counted list of PKeyValue. A new field must be added at the same position in both
    /// read and write, or every field after it is misread.
    /// </summary>
    [System.Serializable]
    public class PResourceRob {
        public byte id;
        public byte count;
        /// <summary>
        /// Both lists start empty, and read appends to them rather than replacing them, so calling
        /// read twice on one instance collects the entries from both streams.
        /// </summary>
        public List<PResourceRobItem> needResource = new List<PResourceRobItem>();
        public List<PKeyValue> reward = new List<PKeyValue>();
        public PResourceRob() { }
        /// <summary>
        /// Consumes bytes from the stream's current position and leaves it just past this record,
        /// which is what lets readLoop read records back to back with no separator.
        /// </summary>
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUByte(msdata);
            count = Proto.proto_util.readUByte(msdata);
            PResourceRobItem.readLoop(msdata, needResource);
            PKeyValue.readLoop(msdata, reward);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, id);
            Proto.proto_util.writeUByte(msdata, count);
            PResourceRobItem.writeLoop(msdata, needResource);
            PKeyValue.writeLoop(msdata, reward);
        }
        /// <summary>
        /// Reads a signed 16-bit count, then reads that many records and appends each to p without
        /// clearing it; a count of zero or a negative count reads nothing more. Example: a stream
        /// whose count is 2 yields two PResourceRob objects, and each one's item and reward lists
        /// are read in full before the next record begins.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PResourceRob> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PResourceRob t = new PResourceRob();
                t.read(msdata);
                p.Add(t);
            }
        }
        /// <summary>
        /// Writes p.Count as a short, then each item in list order, so readLoop on the same bytes
        /// rebuilds the items in the same order; a short holds at most 32767.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PResourceRob> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// MemberwiseClone copies the byte fields but only the references to needResource and
        /// reward, so adding to a list on the copy also changes the original.
        /// </summary>
        public PResourceRob ShallowCopy() {
            return (PResourceRob)this.MemberwiseClone();
        }
        /// <summary>
        /// The copy holds exactly what write emits, so a field added to the class but left out of
        /// write and read comes back at its default value. The clone's lists start empty, so they
        /// are not shared with this object.
        /// </summary>
        public PResourceRob DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Writing leaves Position at the end of the stream; without this reset, read would
            // find no data left.
            ms.Position = 0;
            PResourceRob clone = new PResourceRob();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// Element type of PResourceRob.needResource: a uint id, a one-byte num, and a list of uints
    /// framed by readLoopUInt and writeLoopUInt rather than by a class of its own.
    /// </summary>
    [System.Serializable]
    public class PResourceRobItem {
        public uint id;
        public byte num;
        /// <summary>
        /// read appends to this list, so it must start empty for a faithful copy; DeepCopy ensures
        /// this by reading into a new instance.
        /// </summary>
        public List<uint> list = new List<uint>();
        public PResourceRobItem() { }
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUInt(msdata);
            num = Proto.proto_util.readUByte(msdata);
            Proto.proto_util.readLoopUInt(msdata, list);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeUByte(msdata, num);
            Proto.proto_util.writeLoopUInt(msdata, list);
        }
        public static void readLoop(MemoryStream msdata, List<PResourceRobItem> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PResourceRobItem t = new PResourceRobItem();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PResourceRobItem> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// The copy shares list with the original; only id and num are independent.
        /// </summary>
        public PResourceRobItem ShallowCopy() {
            return (PResourceRobItem)this.MemberwiseClone();
        }
        public PResourceRobItem DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PResourceRobItem clone = new PResourceRobItem();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// Two single-byte fields, id and type, followed by a counted list of
    /// PResourceRobItemStateInfo, read and written in that order. No other class here embeds it, so
    /// it is handled through its own read and readLoop.
    /// </summary>
    [System.Serializable]
    public class PResourceRobItemState {
        public byte id;
        public byte type;
        public List<PResourceRobItemStateInfo> state = new List<PResourceRobItemStateInfo>();
        public PResourceRobItemState() { }
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUByte(msdata);
            type = Proto.proto_util.readUByte(msdata);
            PResourceRobItemStateInfo.readLoop(msdata, state);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, id);
            Proto.proto_util.writeUByte(msdata, type);
            PResourceRobItemStateInfo.writeLoop(msdata, state);
        }
        public static void readLoop(MemoryStream msdata, List<PResourceRobItemState> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PResourceRobItemState t = new PResourceRobItemState();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PResourceRobItemState> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PResourceRobItemState ShallowCopy() {
            return (PResourceRobItemState)this.MemberwiseClone();
        }
        public PResourceRobItemState DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PResourceRobItemState clone = new PResourceRobItemState();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// A flat record: a uint id followed by the single-byte values cur and sum. It has no reference
    /// fields, so ShallowCopy already gives a fully independent copy, just as DeepCopy does.
    /// </summary>
    [System.Serializable]
    public class PResourceRobItemStateInfo {
        public uint id;
        /// <summary>
        /// cur and sum are bytes, so each is limited to 0–255 both on the wire and in memory.
        /// </summary>
        public byte cur;
        public byte sum;
        public PResourceRobItemStateInfo() { }
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUInt(msdata);
            cur = Proto.proto_util.readUByte(msdata);
            sum = Proto.proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeUByte(msdata, cur);
            Proto.proto_util.writeUByte(msdata, sum);
        }
        public static void readLoop(MemoryStream msdata, List<PResourceRobItemStateInfo> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PResourceRobItemStateInfo t = new PResourceRobItemStateInfo();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PResourceRobItemStateInfo> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PResourceRobItemStateInfo ShallowCopy() {
            return (PResourceRobItemStateInfo)this.MemberwiseClone();
        }
        public PResourceRobItemStateInfo DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PResourceRobItemStateInfo clone = new PResourceRobItemStateInfo();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// Two unsigned bytes, type then star. Example: writeLoop on a two-item list emits the count 2,
    /// then the first item's type and star, then the second item's type and star; readLoop on those
    /// bytes returns two items with the same values.
    /// </summary>
    [System.Serializable]
    public class PResourceStar {
        public byte type;
        public byte star;
        public PResourceStar() { }
        public void read(MemoryStream msdata) {
            type = Proto.proto_util.readUByte(msdata);
            star = Proto.proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, type);
            Proto.proto_util.writeUByte(msdata, star);
        }
        public static void readLoop(MemoryStream msdata, List<PResourceStar> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PResourceStar t = new PResourceStar();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PResourceStar> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PResourceStar ShallowCopy() {
            return (PResourceStar)this.MemberwiseClone();
        }
        public PResourceStar DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PResourceStar clone = new PResourceStar();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// Wire order differs from declaration order: id, title, desc, startTime, endTime, leaveTime,
    /// leaveLvl, then the reward list. Only the order of calls in read and write matters, and the
    /// two must match.
    /// </summary>
    [System.Serializable]
    public class PReturnLandingActivity {
        public uint id;
        public uint startTime;
        public uint endTime;
        public uint leaveTime;
        public ushort leaveLvl;
        /// <summary>
        /// title and desc start as empty strings rather than null, so write passes non-null strings
        /// unless a caller assigns null.
        /// </summary>
        public string title = string.Empty;
        public string desc = string.Empty;
        /// <summary>
        /// Filled by PReturnLandingActivityReward.readLoop, which appends after any existing
        /// entries.
        /// </summary>
        public List<PReturnLandingActivityReward> list = new List<PReturnLandingActivityReward>();
        public PReturnLandingActivity() { }
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUInt(msdata);
            title = Proto.proto_util.readString(msdata);
            desc = Proto.proto_util.readString(msdata);
            startTime = Proto.proto_util.readUInt(msdata);
            endTime = Proto.proto_util.readUInt(msdata);
            leaveTime = Proto.proto_util.readUInt(msdata);
            leaveLvl = Proto.proto_util.readUShort(msdata);
            PReturnLandingActivityReward.readLoop(msdata, list);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeString(msdata, title);
            Proto.proto_util.writeString(msdata, desc);
            Proto.proto_util.writeUInt(msdata, startTime);
            Proto.proto_util.writeUInt(msdata, endTime);
            Proto.proto_util.writeUInt(msdata, leaveTime);
            Proto.proto_util.writeUShort(msdata, leaveLvl);
            PReturnLandingActivityReward.writeLoop(msdata, list);
        }
        public static void readLoop(MemoryStream msdata, List<PReturnLandingActivity> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PReturnLandingActivity t = new PReturnLandingActivity();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PReturnLandingActivity> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PReturnLandingActivity ShallowCopy() {
            return (PReturnLandingActivity)this.MemberwiseClone();
        }
        public PReturnLandingActivity DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PReturnLandingActivity clone = new PReturnLandingActivity();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// Fields are interleaved on the wire: day, landStatus, the landingReward list, payStatus, then
    /// the payReward list. Both lists have the same element type, so swapping the two loop calls in
    /// only one of read or write would still parse but exchange the contents of the two lists.
    /// </summary>
    [System.Serializable]
    public class PReturnLandingActivityReward {
        public byte day;
        public byte landStatus;
        public byte payStatus;
        public List<PKeyValue> landingReward = new List<PKeyValue>();
        public List<PKeyValue> payReward = new List<PKeyValue>();
        public PReturnLandingActivityReward() { }
        public void read(MemoryStream msdata) {
            day = Proto.proto_util.readUByte(msdata);
            landStatus = Proto.proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, landingReward);
            // payStatus follows the landingReward list, so where it sits in the stream depends on
            // how many entries that list has.
            payStatus = Proto.proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, payReward);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, day);
            Proto.proto_util.writeUByte(msdata, landStatus);
            PKeyValue.writeLoop(msdata, landingReward);
            Proto.proto_util.writeUByte(msdata, payStatus);
            PKeyValue.writeLoop(msdata, payReward);
        }
        public static void readLoop(MemoryStream msdata, List<PReturnLandingActivityReward> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PReturnLandingActivityReward t = new PReturnLandingActivityReward();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PReturnLandingActivityReward> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PReturnLandingActivityReward ShallowCopy() {
            return (PReturnLandingActivityReward)this.MemberwiseClone();
        }
        public PReturnLandingActivityReward DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PReturnLandingActivityReward clone = new PReturnLandingActivityReward();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// A fixed-size record with no lists: a 16-bit id followed by the bytes day, landStatus and
    /// payStatus. Its id is a ushort, while PReturnLandingActivity.id is a uint, so the two
    /// encodings are not interchangeable.
    /// </summary>
    [System.Serializable]
    public class PReturnLandingActivityUpdate {
        public ushort id;
        public byte day;
        public byte landStatus;
        public byte payStatus;
        public PReturnLandingActivityUpdate() { }
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUShort(msdata);
            day = Proto.proto_util.readUByte(msdata);
            landStatus = Proto.proto_util.readUByte(msdata);
            payStatus = Proto.proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUShort(msdata, id);
            Proto.proto_util.writeUByte(msdata, day);
            Proto.proto_util.writeUByte(msdata, landStatus);
            Proto.proto_util.writeUByte(msdata, payStatus);
        }
        public static void readLoop(MemoryStream msdata, List<PReturnLandingActivityUpdate> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PReturnLandingActivityUpdate t = new PReturnLandingActivityUpdate();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PReturnLandingActivityUpdate> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PReturnLandingActivityUpdate ShallowCopy() {
            return (PReturnLandingActivityUpdate)this.MemberwiseClone();
        }
        public PReturnLandingActivityUpdate DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PReturnLandingActivityUpdate clone = new PReturnLandingActivityUpdate();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// id and count bytes, then the uints gold, diamBind and diam in that order, then a counted
    /// PKeyValue list. The three uints encode identically, so reordering them in only read or only
    /// write would not fail but would silently move values between fields.
    /// </summary>
    [System.Serializable]
    public class PRewardFind {
        public byte id;
        public byte count;
        public uint gold;
        public uint diamBind;
        public uint diam;
        public List<PKeyValue> reward = new List<PKeyValue>();
        public PRewardFind() { }
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUByte(msdata);
            count = Proto.proto_util.readUByte(msdata);
            gold = Proto.proto_util.readUInt(msdata);
            diamBind = Proto.proto_util.readUInt(msdata);
            diam = Proto.proto_util.readUInt(msdata);
            // The reward list comes last, so the stream position after read depends on its count.
            PKeyValue.readLoop(msdata, reward);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, id);
            Proto.proto_util.writeUByte(msdata, count);
            Proto.proto_util.writeUInt(msdata, gold);
            Proto.proto_util.writeUInt(msdata, diamBind);
            Proto.proto_util.writeUInt(msdata, diam);
            PKeyValue.writeLoop(msdata, reward);
        }
        public static void readLoop(MemoryStream msdata, List<PRewardFind> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PRewardFind t = new PRewardFind();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PRewardFind> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PRewardFind ShallowCopy() {
            return (PRewardFind)this.MemberwiseClone();
        }
        public PRewardFind DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PRewardFind clone = new PRewardFind();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// A flat record: the type byte, then percVal and fixedVal as uints; it has no lists, so both
    /// copy methods give independent objects.
    /// </summary>
    [System.Serializable]
    public class PRingAttr {
        public byte type;
        public uint percVal;
        public uint fixedVal;
        public PRingAttr() { }
        public void read(MemoryStream msdata) {
            type = Proto.proto_util.readUByte(msdata);
            percVal = Proto.proto_util.readUInt(msdata);
            fixedVal = Proto.proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, type);
            Proto.proto_util.writeUInt(msdata, percVal);
            Proto.proto_util.writeUInt(msdata, fixedVal);
        }
        public static void readLoop(MemoryStream msdata, List<PRingAttr> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PRingAttr t = new PRingAttr();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PRingAttr> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PRingAttr ShallowCopy() {
            return (PRingAttr)this.MemberwiseClone();
        }
        public PRingAttr DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PRingAttr clone = new PRingAttr();
            clone.read(ms);
            return clone;
        }
    };
    /// <summary>
    /// The largest record here: identity and display values, position, gear values, an embedded
    /// PBaseAttr, two uint lists, and counted lists of PTrumpSetInfo and PWorkFightSpirit. On the
    /// wire, name comes right after userid and before job, unlike in the declaration order.
    /// </summary>
    [System.Serializable]
    public class PRobot {
        public ulong userid;
        public byte job;
        public ushort lvl;
        public byte vip;
        public byte sex;
        /// <summary>
        /// x and y are ushorts, so each coordinate ranges from 0 to 65535.
        /// </summary>
        public ushort x;
        public ushort y;
        public ulong fightpoint;
        public uint weapon;
        public uint fashion;
        public uint wing;
        public byte weaponStar;
        public byte suitRefine;
        public string name = string.Empty;
        /// <summary>
        /// attr is created up front because read and write call attr.read and attr.write directly,
        /// and setting it to null makes either call throw NullReferenceException. read fills this
        /// existing object in place rather than creating a new one.
        /// </summary>
        public PBaseAttr attr = new PBaseAttr();
        public List<uint> skills = new List<uint>();
        public List<uint> skillRefine = new List<uint>();
        public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();
        public List<PWorkFightSpirit> fightSpirit = new List<PWorkFightSpirit>();
        public PRobot() { }
        public void read(MemoryStream msdata) {
            userid = Proto.proto_util.readULong(msdata);
            name = Proto.proto_util.readString(msdata);
            job = Proto.proto_util.readUByte(msdata);
            lvl = Proto.proto_util.readUShort(msdata);
            vip = Proto.proto_util.readUByte(msdata);
            sex = Proto.proto_util.readUByte(msdata);
            x = Proto.proto_util.readUShort(msdata);
            y = Proto.proto_util.readUShort(msdata);
            fightpoint = Proto.proto_util.readULong(msdata);
            weapon = Proto.proto_util.readUInt(msdata);
            fashion = Proto.proto_util.readUInt(msdata);
            wing = Proto.proto_util.readUInt(msdata);
            weaponStar = Proto.proto_util.readUByte(msdata);
            suitRefine = Proto.proto_util.readUByte(msdata);
            // The bytes here are whatever PBaseAttr emits, so any change to PBaseAttr's layout
            // shifts every field after it in this record.
            attr.read(msdata);
            // skills and skillRefine are two separate counted uint lists, each appended to by read
            // and written in this same order.
            Proto.proto_util.readLoopUInt(msdata, skills);
            Proto.proto_util.readLoopUInt(msdata, skillRefine);
            PTrumpSetInfo.readLoop(msdata, trumpList);
            PWorkFightSpirit.readLoop(msdata, fightSpirit);
        }
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeULong(msdata, userid);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUByte(msdata, job);
            Proto.proto_util.writeUShort(msdata, lvl);
            Proto.proto_util.writeUByte(msdata, vip);
            Proto.proto_util.writeUByte(msdata, sex);
            Proto.proto_util.writeUShort(msdata, x);
            Proto.proto_util.writeUShort(msdata, y);
            Proto.proto_util.writeULong(msdata, fightpoint);
            Proto.proto_util.writeUInt(msdata, weapon);
            Proto.proto_util.writeUInt(msdata, fashion);
            Proto.proto_util.writeUInt(msdata, wing);
            Proto.proto_util.writeUByte(msdata, weaponStar);
            Proto.proto_util.writeUByte(msdata, suitRefine);
            attr.write(msdata);
            Proto.proto_util.writeLoopUInt(msdata, skills);
            Proto.proto_util.writeLoopUInt(msdata, skillRefine);
            PTrumpSetInfo.writeLoop(msdata, trumpList);
            PWorkFightSpirit.writeLoop(msdata, fightSpirit);
        }
        public static void readLoop(MemoryStream msdata, List<PRobot> p) {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++) {
                PRobot t = new PRobot();
                t.read(msdata);
                p.Add(t);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PRobot> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// Copies the value fields and the name reference, but attr, skills, skillRefine, trumpList
        /// and fightSpirit stay shared with the original.
        /// </summary>
        public PRobot ShallowCopy() {
            return (PRobot)this.MemberwiseClone();
        }
        /// <summary>
        /// Serializes the whole nested tree, including PBaseAttr and every trump and fight-spirit
        /// entry, so the clone owns its own attr and lists, and the cost grows with their size.
        /// </summary>
        public PRobot DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PRobot clone = new PRobot();
            clone.read(ms);
            return clone;
        }
    };
}

/*
 * Decodes incoming messages into plain field holders. Each class pairs a static getCode with a
 * read method that fills its public fields, in declaration order, from a MemoryStream through
 * proto_util helpers. The classes share no state, and none of them writes. Each read call advances
 * the stream one field at a time, so the order of reads inside every method must match the
 * sender's byte layout exactly. Every getCode equals the first number of its class-name suffix
 * times 256 plus the second, for example 37*256+10 = 9482.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace Proto {
    // 移除成就点
    public class AchievePointMsg_37_10
    {
        public uint point;
        /// <summary>
        /// Static, so it can be called without an instance. 9482 is 37*256+10, matching the _37_10
        /// suffix, and changing either number alone breaks that correspondence.
        /// </summary>
        public static int getCode()
        {
            return 9482;
        }
        /// <summary>
        /// Consumes only what proto_util.readUInt takes for point. Any bytes after it stay in the
        /// stream for the next reader.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            point = proto_util.readUInt(msdata);
        }
    

    } 
    // 发送成就对应的类型最大值
    public class AchieveUpdateMsg_37_3
    {
        public byte type;
        public byte subtype;
        public uint n;
        /// <summary>
        /// Created empty at construction, so it is non-null even if read is never called. Read
        /// passes this same list to proto_util.readLoopUInt to be filled and never assigns a new
        /// list.
        /// </summary>
        public List<uint> doList= new List<uint>();
        public static int getCode()
        {
            return 9475;
        }
        public void read(MemoryStream msdata)
        {
            // The two byte fields come first, then n, then the list. Swapping any two reads shifts
            // every later field.
            type = proto_util.readUByte(msdata);
            subtype = proto_util.readUByte(msdata);
            n = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, doList);
        }
    

    } 
    // 成就称号同步
    public class AchieveUpdateTitleMsg_37_12
    {
        public ulong roleId;
        public byte lvl;
        public static int getCode()
        {
            return 9484;
        }
        public void read(MemoryStream msdata)
        {
            // roleId is read as an unsigned long before lvl. Here lvl is a byte, while
            // TrumpShowMsg_38_21 reads its lvl as a ushort, so each must keep its own sender's
            // width.
            roleId = proto_util.readULong(msdata);
            lvl = proto_util.readUByte(msdata);
        }
    

    } 
    // 成就称号升级
    public class AchieveUpgradeTitleMsg_37_11
    {
        public ushort code;
        public static int getCode()
        {
            return 9483;
        }
        public void read(MemoryStream msdata)
        {
            // The whole message body is this single ushort code.
            code = proto_util.readUShort(msdata);
        }
    

    } 
    // 主将技能触发
    public class TrumpAssistOffMsg_38_51
    {
        public ushort code;
        public uint id;
        public static int getCode()
        {
            return 9779;
        }
        public void read(MemoryStream msdata)
        {
            // Every message ending in _38_ or _39_ begins with a ushort code read before anything
            // else. In this one an unsigned int id follows.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    

    } 
    // 主将技能触发
    public class TrumpAssistOnMsg_38_50
    {
        public ushort code;
        public uint id;
        public List<uint> list= new List<uint>();
        public static int getCode()
        {
            return 9778;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            // The list is read last, so however many entries it holds, its decoding starts only
            // after all fixed-width fields.
            proto_util.readLoopUInt(msdata, list);
        }
    

    } 
    // 购买技能格子
    public class TrumpBuyGotSkillGridMsg_38_51
    {
        public ushort code;
        public uint id;
        public byte count;
        public static int getCode()
        {
            return 9779;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            // count is a single byte, so it ranges from 0 to 255.
            count = proto_util.readUByte(msdata);
        }
    

    } 
    // 主将装备升级
    public class TrumpEquipUpgradeMsg_38_38
    {
        public ushort code;
        public uint id;
        public static int getCode()
        {
            return 9766;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    

    } 
    // 镶嵌宝石
    public class TrumpInlayEquipMsg_38_35
    {
        public ushort code;
        public uint id;
        public static int getCode()
        {
            return 9763;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    

    } 
    // 开启主将技能格子
    public class TrumpMagicMsg_38_53
    {
        public ushort code;
        public uint id;
        public ushort magic;
        public static int getCode()
        {
            return 9781;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            // magic is read as a ushort after the uint id, so it ranges from 0 to 65535.
            magic = proto_util.readUShort(msdata);
        }
    

    } 
    // 一键镶嵌宝石
    public class TrumpOneKeyInlayMsg_38_37
    {
        public ushort code;
        public uint id;
        public byte opt;
        public static int getCode()
        {
            return 9765;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            // opt is one byte and is the last field read.
            opt = proto_util.readUByte(msdata);
        }
    

    } 
    // 请求转身
    public class TrumpRebirthMsg_38_39
    {
        public ushort code;
        public uint id;
        public static int getCode()
        {
            return 9767;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    

    } 
    // 摘卸装备
    public class TrumpRemoveEquipMsg_38_36
    {
        public ushort code;
        public uint id;
        public static int getCode()
        {
            return 9764;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    

    } 
    // 返回显示主将
    public class TrumpShowMsg_38_21
    {
        public ushort code;
        public ulong roleId;
        /// <summary>
        /// Starts as string.Empty so the field is non-null before read. Read replaces it with
        /// whatever proto_util.readString returns.
        /// </summary>
        public string name= string.Empty;
        public ulong fightPoint;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public uint id;
        public byte quality;
        public uint evolution;
        public uint trumpId;
        public byte chatType;
        public static int getCode()
        {
            return 9749;
        }
        public void read(MemoryStream msdata)
        {
            // Thirteen fields are read in strict order. name sits between roleId and fightPoint,
            // so every field from fightPoint onward depends on readString consuming exactly the
            // string's bytes.
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            // fightPoint is an unsigned long here but an unsigned int in MedicinePurifyMsg_39_4.
            // Each width follows that message's own layout.
            fightPoint = proto_util.readULong(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            id = proto_util.readUInt(msdata);
            quality = proto_util.readUByte(msdata);
            evolution = proto_util.readUInt(msdata);
            trumpId = proto_util.readUInt(msdata);
            chatType = proto_util.readUByte(msdata);
        }
    

    } 
    // 请求感悟技能书
    public class TrumpSkillInsightMsg_38_41
    {
        public ushort code;
        public uint skillBook;
        public static int getCode()
        {
            return 9769;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            skillBook = proto_util.readUInt(msdata);
        }
    

    } 
    // 请求学习技能
    public class TrumpSkillStudyMsg_38_52
    {
        public ushort code;
        public uint id;
        public uint skillId;
        public uint replaceSkillId;
        public static int getCode()
        {
            return 9780;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            skillId = proto_util.readUInt(msdata);
            // Three uint values follow the code in a fixed sequence: id, skillId, replaceSkillId.
            replaceSkillId = proto_util.readUInt(msdata);
        }
    

    } 
    // 培养主将
    public class TrumpTrainMsg_38_54
    {
        public ushort code;
        public uint id;
        public ushort trainLvl;
        /// <summary>
        /// trainAttr and trainSumAttr share an element type and are filled one after the other. The
        /// first list must be fully consumed before the second begins, or its entries would land in
        /// the wrong list.
        /// </summary>
        public List<ulong> trainAttr= new List<ulong>();
        public List<ulong> trainSumAttr= new List<ulong>();
        public static int getCode()
        {
            return 9782;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            trainLvl = proto_util.readUShort(msdata);
            proto_util.readLoopULong(msdata, trainAttr);
            proto_util.readLoopULong(msdata, trainSumAttr);
        }
    

    } 
    // 培养主将升级
    public class TrumpTrainUpgradeMsg_38_55
    {
        public ushort code;
        public uint id;
        public ushort trainLvl;
        public List<ulong> trainAttr= new List<ulong>();
        public List<ulong> trainSumAttr= new List<ulong>();
        public static int getCode()
        {
            return 9783;
        }
        public void read(MemoryStream msdata)
        {
            // Same layout as TrumpTrainMsg_38_54, field for field. Only getCode (9783 versus 9782)
            // tells the two apart.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            trainLvl = proto_util.readUShort(msdata);
            proto_util.readLoopULong(msdata, trainAttr);
            proto_util.readLoopULong(msdata, trainSumAttr);
        }
    

    } 
    // 请求升级转生技能
    public class TrumpUpgradeRebirthSkillMsg_38_40
    {
        public ushort code;
        public uint id;
        public byte type;
        public uint newSkill;
        public static int getCode()
        {
            return 9768;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            // type, a byte, sits between two uint reads, id and newSkill.
            type = proto_util.readUByte(msdata);
            newSkill = proto_util.readUInt(msdata);
        }
    

    } 
    // 炼药精华
    public class MedicinePurifyMsg_39_4
    {
        public ushort code;
        public uint fightPoint;
        /// <summary>
        /// Elements are PCustomDataType.PMedicine records. The list is filled by that type's static
        /// readLoop rather than by a proto_util helper.
        /// </summary>
        public List<PCustomDataType.PMedicine> list= new List<PCustomDataType.PMedicine>();
        public static int getCode()
        {
            return 9988;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            fightPoint = proto_util.readUInt(msdata);
            // The PMedicine entries come last, after code and fightPoint, so the fixed fields are
            // consumed before the variable part.
            PCustomDataType.PMedicine.readLoop(msdata, list);
        }
    

    } 
}

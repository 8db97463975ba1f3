/*
 * Static payload writers for the module-14 messages. Each write_14_N takes a caller-owned
 * MemoryStream and hands its arguments to proto_util one at a time, in parameter order, so the
 * order of the calls is the field layout a reader has to follow. The methods share no state and
 * never call one another, and they write only the fields, never the message number. Methods with
 * an empty body produce no payload and leave the stream as passed. List fields are laid out by the
 * writeLoop helpers on the PCustomDataType element types or by proto_util's loop writers.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
    public class Module_14
    {
        /// <summary>
        /// The constructor does nothing and the class has no fields, so an instance is never
        /// needed; every writer is static.
        /// </summary>
        public Module_14()
        {
        }

        //请求单一神魔之塔
        public static void write_14_1(MemoryStream msdata, byte pos, byte n, bool isAutoBuy)
        {
            // The fields go in this order: pos byte, n byte, then the auto-buy flag. pos and n are
            // both bytes, so swapping them still compiles, but the reader would take one for the
            // other.
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUByte(msdata, n);
            proto_util.writeBool(msdata, isAutoBuy);
        }

        //请求切换关闭层数关闭/开启3
        public static void write_14_2(MemoryStream msdata, byte pos)
        {
            // The payload is a single byte. A caller holding an int has to cast it, and an
            // unchecked cast keeps only the low eight bits, so 260 becomes 4.
            proto_util.writeUByte(msdata, pos);
        }

        //扫荡神魔塔
        public static void write_14_3(MemoryStream msdata, byte pos, bool isAutoBuy, bool useFateScroll)
        {
            // The pos byte leads, as in write_14_1, but two flags follow instead of a count;
            // isAutoBuy comes before useFateScroll.
            proto_util.writeUByte(msdata, pos);
            proto_util.writeBool(msdata, isAutoBuy);
            proto_util.writeBool(msdata, useFateScroll);
        }

        /// <summary>
        /// Two uint ids, prevId first; both have the same type, so only the argument order tells
        /// the reader which is which.
        /// </summary>
        public static void write_14_4(MemoryStream msdata, uint prevId, uint nextId)
        {
            proto_util.writeUInt(msdata, prevId);
            proto_util.writeUInt(msdata, nextId);
        }

        /// <summary>
        /// The whole payload is the list as PKeyValue.writeLoop lays it out; how an empty list is
        /// written is decided there.
        /// </summary>
        public static void write_14_5(MemoryStream msdata, List<PCustomDataType.PKeyValue> list)
        {
            PCustomDataType.PKeyValue.writeLoop(msdata, list);
        }

        /// <summary>
        /// For equal pos this writes byte-for-byte the same payload as write_14_2, so nothing in
        /// the payload itself separates the two.
        /// </summary>
        public static void write_14_6(MemoryStream msdata, byte pos)
        {
            proto_util.writeUByte(msdata, pos);
        }

        //请求低级身上装备信息
        public static void write_14_7(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        //请求穿上低级装备
        public static void write_14_8(MemoryStream msdata, uint id, byte repos)
        {
            // id (uint) comes before repos (byte); write_14_16 and write_14_17 use the same
            // uint-then-byte shape.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, repos);
        }
        //请求兑换神圣道具
        public static void write_14_9(MemoryStream msdata, uint goodsId)
        {
            proto_util.writeUInt(msdata, goodsId);
        }
        //请求穿上装备
        public static void write_14_10(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }
        //请求扫荡神魂关
        public static void write_14_11(MemoryStream msdata, byte pos, byte time, bool isautobuy)
        {
            // pos, then time as a byte (0 to 255), then the auto-buy flag last, as in write_14_1.
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUByte(msdata, time);
            proto_util.writeBool(msdata, isautobuy);
        }
        //请求扫荡试炼之境
        public static void write_14_12(MemoryStream msdata, byte pos, bool isAutoBuy)
        {
            // The write_14_3 layout without its second flag.
            proto_util.writeUByte(msdata, pos);
            proto_util.writeBool(msdata, isAutoBuy);
        }
        /*
         * 请求穿上橙色武魂
         * 
         * 
         */
        public static void write_14_13(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }
        /*
         * 请求进阶橙色武魂
         * 
         * 
         */
        public static void write_14_14(MemoryStream msdata, uint id, byte quality)
        {
            // A quality byte follows the uint id; write_14_30 writes the identical shape.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, quality);
        }
        /*
         * 请求身上武器信息
         * 
         * 
         */
        public static void write_14_15(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }
        /*
         * 请求卸下低级装备
         * 
         * 
         */
        public static void write_14_16(MemoryStream msdata, uint id, byte pos)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, pos);
        }
        /*
         * 请求穿上低级武器
         * 
         * 
         */
        public static void write_14_17(MemoryStream msdata, uint id, byte pos)
        {
            // Same fields and order as write_14_16, so equal arguments give identical payloads.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, pos);
        }
        /*
         * 请求情侣套装列表
         * 
         * 
         */
        public static void write_14_18(MemoryStream msdata)
        {

        }
        /*
         * 请求情侣套装合成
         * 
         * 
         */
        public static void write_14_19(MemoryStream msdata, uint equipId1, uint equipId2, uint num, byte attrEquip, byte holyAttrEquip)
        {
            // Three uints (the two equipment ids, then num), then two byte selectors, attrEquip
            // before holyAttrEquip.
            proto_util.writeUInt(msdata, equipId1);
            proto_util.writeUInt(msdata, equipId2);
            proto_util.writeUInt(msdata, num);
            proto_util.writeUByte(msdata, attrEquip);
            proto_util.writeUByte(msdata, holyAttrEquip);
        }
        /*
         * 请求装备洗练
         * 
         * 
         */
        public static void write_14_20(MemoryStream msdata, byte repos, uint equipId, bool isAutoBuy, bool isClear, byte num, byte color, bool isAutoAppraise)
        {
            // Seven fields: repos byte, equipId uint, isAutoBuy and isClear flags, num byte, color
            // byte, then isAutoAppraise. write_14_60 writes the same sequence, so editing only one
            // of them makes the two layouts differ.
            proto_util.writeUByte(msdata, repos);
            proto_util.writeUInt(msdata, equipId);
            proto_util.writeBool(msdata, isAutoBuy);
            proto_util.writeBool(msdata, isClear);
            proto_util.writeUByte(msdata, num);
            proto_util.writeUByte(msdata, color);
            proto_util.writeBool(msdata, isAutoAppraise);
        }
        /*
         * 请求镶嵌
         * 
         * 
         */
        public static void write_14_21(MemoryStream msdata, uint id, uint stoneid)
        {
            // Item id then stone id, two uints; write_14_22 has the same layout.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, stoneid);
        }
        /*
         * 请求拆卸
         * 
         * 
         */
        public static void write_14_22(MemoryStream msdata, uint id, uint stoneid)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, stoneid);
        }
        /*
         * 宝石升级
         * 
         * 
         */
        public static void write_14_23(MemoryStream msdata, uint id, uint stoneid, uint upgradeid)
        {
            // The write_14_21 layout with a third uint, upgradeid, appended at the end.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, stoneid);
            proto_util.writeUInt(msdata, upgradeid);
        }
        /*
         * 一键宝石升级
         * 
         */
        public static void write_14_24(MemoryStream msdata, uint id, byte opt, List<PCustomDataType.POneKeyGemUpgrade> gemList)
        {
            // id and opt come first, then the gem list through POneKeyGemUpgrade.writeLoop;
            // write_14_31 sends the same list encoding without these two leading fields.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, opt);
            PCustomDataType.POneKeyGemUpgrade.writeLoop(msdata, gemList);
        }
        /*
         * 请求进阶神器
         * 
         * 
         */
        public static void write_14_30(MemoryStream msdata, uint id, byte quality)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, quality);
        }
        public static void write_14_31(MemoryStream msdata, List<PCustomDataType.POneKeyGemUpgrade> list)
        {
            PCustomDataType.POneKeyGemUpgrade.writeLoop(msdata, list);
        }
        public static void write_14_32(MemoryStream msdata, byte repos, uint id)
        {
            // A repos byte then an id uint; write_14_36 writes the same pair, and write_14_34 and
            // write_14_62 add an index byte after it.
            proto_util.writeUByte(msdata, repos);
            proto_util.writeUInt(msdata, id);
        }
        /*
         * 神甲培养状态查询
         * 
         * 
         */
        public static void write_14_33(MemoryStream msdata)
        {

        }
        /*
         * 神甲培养
         * 
         * 
         */
        public static void write_14_34(MemoryStream msdata, byte repos, uint id, byte index)
        {
            proto_util.writeUByte(msdata, repos);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, index);
        }
        /*
         * 一键培养请求
         * 
         * 
         */
        public static void write_14_35(MemoryStream msdata)
        {

        }
        /*
         * 可炼化的神甲列表
         * 
         * 
         */
        public static void write_14_36(MemoryStream msdata, byte repos, uint id)
        {
            proto_util.writeUByte(msdata, repos);
            proto_util.writeUInt(msdata, id);
        }
        //宝石优化
        public static void write_14_40(MemoryStream msdata, uint id, uint stoneid, byte isAutoBuy)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, stoneid);
            // isAutoBuy is a byte here, not a bool, and goes out through writeUByte, so callers
            // pass a number rather than true or false.
            proto_util.writeUByte(msdata, isAutoBuy);
        }

        //一键强化(全身)
        public static void write_14_43(MemoryStream msdata, byte type, List<byte> indexList, bool isStren)
        {
            proto_util.writeUByte(msdata, type);
            // indexList sits between the type byte and the isStren flag, so the flag's position
            // depends on how many entries writeLoopUByte writes.
            proto_util.writeLoopUByte(msdata, indexList);
            proto_util.writeBool(msdata, isStren);
        }
        //请求洗练信息
        public static void write_14_44(MemoryStream msdata)
        {
        }
        //一键培养(全身)
        public static void write_14_45(MemoryStream msdata, byte type, byte color)
        {
            proto_util.writeUByte(msdata, type);
            proto_util.writeUByte(msdata, color);
        }
        //请求装备洗练信息
        public static void write_14_46(MemoryStream msdata, byte pos, List<PCustomDataType.PKeyValue> goodsList)
        {
            // A pos byte first, then the key-value list in the same encoding write_14_5 uses.
            proto_util.writeUByte(msdata, pos);
            PCustomDataType.PKeyValue.writeLoop(msdata, goodsList);
        }
        //请求装备套装套属性
        public static void write_14_47(MemoryStream msdata)
        {
        }
        //请求自动购买情侣套装选项
        public static void write_14_49(MemoryStream msdata, uint id, bool isAutoBuy)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeBool(msdata, isAutoBuy);
        }
        //请求开启关闭装备栏位
        public static void write_14_50(MemoryStream msdata, bool isOn, byte pos, uint id)
        {
            // Here the flag comes first: isOn, then a pos byte, then an id uint. write_14_51 keeps
            // the first two fields and drops the id.
            proto_util.writeBool(msdata, isOn);
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUInt(msdata, id);
        }
        //一键开启关闭全部
        public static void write_14_51(MemoryStream msdata, bool isOn, byte pos)
        {
            proto_util.writeBool(msdata, isOn);
            proto_util.writeUByte(msdata, pos);
        }
        //一键替换
        public static void write_14_52(MemoryStream msdata, byte pos, List<uint> list)
        {
            proto_util.writeUByte(msdata, pos);
            // The uint list follows pos and is encoded by writeLoopUInt, the same helper
            // write_14_64 uses for its locks.
            proto_util.writeLoopUInt(msdata, list);
        }
        //锁定某件装备
        public static void write_14_53(MemoryStream msdata, uint id, bool isLock)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeBool(msdata, isLock);
        }
        //一次性装备相同类型和品质的一件装备
        public static void write_14_54(MemoryStream msdata, byte pos, uint id, byte shape)
        {
            // pos byte, id uint, shape byte; Module_15 has a method of the same name with exactly
            // this layout.
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, shape);
        }
        //查询玩家造物录
        public static void write_14_55(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }
        //发起一键快速培养
        public static void write_14_56(MemoryStream msdata, uint id, bool autoTrain, bool autoBuy)
        {
            // id, then autoTrain, then autoBuy; both flags are bools, so a swapped pair still
            // compiles.
            proto_util.writeUInt(msdata, id);
            proto_util.writeBool(msdata, autoTrain);
            proto_util.writeBool(msdata, autoBuy);
        }
        //身上卡牌培养状态
        public static void write_14_57(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        /// <summary>
        /// 1行创卡牌的状态和文案
        /// </summary>
        public static void write_14_58(MemoryStream msdata, uint id)
        {
            // The same single-uint payload as write_14_55 and write_14_57.
            proto_util.writeUInt(msdata, id);
        }
        //卡牌觉醒
        public static void write_14_59(MemoryStream msdata, uint id, byte pos, bool isAutoBuy, byte color)
        {
            // id uint, pos byte, auto-buy flag, color byte; the first three fields follow
            // write_14_63's order.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, pos);
            proto_util.writeBool(msdata, isAutoBuy);
            proto_util.writeUByte(msdata, color);
        }
        //请求洗练信息
        public static void write_14_60(MemoryStream msdata, byte repos, uint equipId, bool isAutoBuy, bool isClear, byte num, byte color, bool isAutoAppraise)
        {
            // Field for field the write_14_20 layout.
            proto_util.writeUByte(msdata, repos);
            proto_util.writeUInt(msdata, equipId);
            proto_util.writeBool(msdata, isAutoBuy);
            proto_util.writeBool(msdata, isClear);
            proto_util.writeUByte(msdata, num);
            proto_util.writeUByte(msdata, color);
            proto_util.writeBool(msdata, isAutoAppraise);
        }
        //请求已激活的结晶列表
        public static void write_14_61(MemoryStream msdata)
        {
        }

        //培养卡牌(加点)
        public static void write_14_62(MemoryStream msdata, byte repos, uint id, byte index)
        {
            // The same repos, id, index layout as write_14_34.
            proto_util.writeUByte(msdata, repos);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, index);
        }

        //主角一键强化
        public static void write_14_63(MemoryStream msdata, uint id, byte pos, bool isAutoBuy)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, pos);
            proto_util.writeBool(msdata, isAutoBuy);
        }
        //一键使用符文
        public static void write_14_64(MemoryStream msdata, byte pos, byte slot, bool isautobuy, List<uint> locks)
        {
            // The pos and slot bytes, then the auto-buy flag, then the locks list last, so the
            // list's length never shifts the earlier fields.
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUByte(msdata, slot);
            proto_util.writeBool(msdata, isautobuy);
            proto_util.writeLoopUInt(msdata, locks);
        }
        //升级符文
        public static void write_14_65(MemoryStream msdata, byte pos, byte slot)
        {
            // pos then slot; write_14_66 writes the identical two bytes.
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUByte(msdata, slot);
        }
        //替换符文
        public static void write_14_66(MemoryStream msdata, byte pos, byte slot)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUByte(msdata, slot);
        }

    }
}

/*
 * Static payload writers for the module-29 messages. Each passes its arguments to proto_util in
 * parameter order and shares no state with the others. Many methods have empty bodies, so those
 * messages carry no fields. The rest use a few recurring shapes: a lone byte, a lone ushort, a
 * lone uint, a uint id followed by one or two bytes, a ushort followed by a string, and one string
 * list. Matching the call order to the reader matters most where adjacent fields share a type.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
    public class Module_29
    {
        public Module_29()
        {
        }

        public static void write_29_0(MemoryStream msdata)
        {
        }

        /// <summary>
        /// day is a single byte, so it ranges from 0 to 255.
        /// </summary>
        public static void write_29_1(MemoryStream msdata, byte day)
        {
            proto_util.writeUByte(msdata, day);
        }

        public static void write_29_2(MemoryStream msdata, ushort type, string card)
        {
            // The ushort type is written before the card string; with the string last, its length
            // cannot shift the type's position.
            proto_util.writeUShort(msdata, type);
            proto_util.writeString(msdata, card);
        }

        /* 请求限时礼包(29-3)
        * 
        */
        public static void write_29_3(MemoryStream msdata)
        {
        }

        /* 请求领取VIP周礼包(29-4)
        * 
        */
        public static void write_29_4(MemoryStream msdata)
        {
        }

        /* 发送充值活动(29-5)
        * 
        */
        public static void write_29_5(MemoryStream msdata)
        {
        }

        public static void write_29_6(MemoryStream msdata, byte type)
        {
            // write_29_6, write_29_8 and write_29_10 each write one type byte, so equal arguments
            // give identical payloads.
            proto_util.writeUByte(msdata, type);
        }

        public static void write_29_7(MemoryStream msdata)
        {
        }

        public static void write_29_8(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        public static void write_29_9(MemoryStream msdata)
        {
        }

        public static void write_29_10(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        public static void write_29_11(MemoryStream msdata)
        {
        }

        /* 领取签到奖励
        * 
        */
        public static void write_29_12(MemoryStream msdata, ushort id)
        {
            // A ushort id from 0 to 65535; write_29_13 and write_29_50 write the same shape.
            proto_util.writeUShort(msdata, id);
        }

        public static void write_29_13(MemoryStream msdata, ushort id)
        {
            proto_util.writeUShort(msdata, id);
        }

        /* 发起累计登陆活动
        * 
        */
        public static void write_29_14(MemoryStream msdata)
        {
        }

        /* 请求领取累计登陆的奖励
        * @property id 活动ID
        * @property index 奖励ID（累计天数）
        */
        public static void write_29_16(MemoryStream msdata, uint id, byte index)
        {
            // The activity id as a uint, then index as a byte, so the reward index is limited to 0
            // to 255. write_29_32, write_29_44 and write_29_57 share this uint-then-byte layout.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, index);
        }

        /* 请求身上等级码的增加信息(29-20)
        * 
        */
        public static void write_29_20(MemoryStream msdata)
        {
        }

        /* 发起开启等级码(29-30)
        * 
        */
        public static void write_29_30(MemoryStream msdata)
        {
        }

        /* 请求领取领取在线累积的奖励(29-32)
        * 
        * @property id 活动ID
        * @property index 奖励ID（时间）
        */
        public static void write_29_32(MemoryStream msdata, uint id, byte index)
        {
            // The same uint-then-byte layout as write_29_16.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, index);
        }

        /* 请求累计在线信息(29-34)
        * 
        */
        public static void write_29_34(MemoryStream msdata)
        {
        }

        /* 发起神魔宝库(29-36)
        * @property id 活动ID
        */
        public static void write_29_36(MemoryStream msdata, uint id)
        {
            // A single uint activity id; write_29_38, write_29_45 and write_29_46 write the same
            // payload.
            proto_util.writeUInt(msdata, id);
        }

        /* 请求领取神魔宝库的每日免费地图(29-37)
        * @property type 地图编号
        */
        public static void write_29_37(MemoryStream msdata, byte type)
        {
            // The map number is one byte; write_29_40 writes the same single-byte shape.
            proto_util.writeUByte(msdata, type);
        }

        /* 请求神魔宝库藏宝图状态(29-38)
        * @property id 活动ID
        */
        public static void write_29_38(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        /* 请求神魔宝库抽奖信息(29-39)
        * 
        */
        public static void write_29_39(MemoryStream msdata)
        {
        }

        /* 请求神魔宝库抽奖(29-40)
        *  @property type 地图编号
        */
        public static void write_29_40(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        /* 请求神充值送豪礼信息(29-41)
        * 
        */
        public static void write_29_41(MemoryStream msdata)
        {
        }

        /* 购买充值送豪礼(29-42)
        * @property type 礼包类型，1-4
        */
        public static void write_29_42(MemoryStream msdata, uint type)
        {
            // type is documented as 1 to 4, but no check is made here and it is written as a full
            // uint, so any value is passed through unchanged.
            proto_util.writeUInt(msdata, type);
        }

        /* 请求开服狂人信息(29-43)
        * 
        */
        public static void write_29_43(MemoryStream msdata)
        {
        }

        /* 绑定合服前的id账号
        * @property id 活动ID
        * @property day 天数
        */
        public static void write_29_44(MemoryStream msdata, uint id, byte day)
        {
            proto_util.writeUInt(msdata, id);
            // day follows the uint id as a byte, the same shape as write_29_16.
            proto_util.writeUByte(msdata, day);
        }

        /* 开启合区狂人
        * @property id 活动ID
        */
        public static void write_29_45(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        /* 请求开启开服狂人
        * @property id 活动ID
        */
        public static void write_29_46(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        /* 请求充值送豪礼领取记录
        * 
        */
        public static void write_29_47(MemoryStream msdata)
        {
        }

        /* 
        * @property fbUidList 已购买的朋友列表
        */
        public static void write_29_48(MemoryStream msdata, List<string> fbUidList)
        {
            // The whole payload is the string list as writeLoopString lays it out; it is the only
            // list field in this module.
            proto_util.writeLoopString(msdata, fbUidList);
        }

        public static void write_29_49(MemoryStream msdata)
        {
        }

        /* 请求BOSS战魂
        * 
        */
        public static void write_29_50(MemoryStream msdata, ushort id)
        {
            proto_util.writeUShort(msdata, id);
        }

        /* 查看开服活动id
        * 
        */
        public static void write_29_51(MemoryStream msdata)
        {
        }

        /* 请求二倍地狱之战领取奖励
        * 
        */
        public static void write_29_52(MemoryStream msdata)
        {
        }

        /* 请求惊天大转盘充值基础领取进度
        * 
        */
        public static void write_29_53(MemoryStream msdata)
        {
        }

        /* 请求惊天大转盘积累进度
        * 
        */
        public static void write_29_55(MemoryStream msdata)
        {
        }

        /* 请求开启转盘
        * 
        */
        public static void write_29_56(MemoryStream msdata)
        {
        }

        /* 请求领取激活码
        * @property id 活动id
        * @property pos 激活码类型
        */
        public static void write_29_57(MemoryStream msdata, uint id, byte pos)
        {
            // The same uint-then-byte layout as write_29_16, with pos in the byte slot.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, pos);
        }

        /* 请求神魔秘境转盘状态
        * 
        */
        public static void write_29_59(MemoryStream msdata)
        {
        }

        /* 请求神魔秘境转盘
        * @property id 活动id
        * @property day 天数
        * @property type 转盘类型 1正常转盘2充值转盘
        */
        public static void write_29_60(MemoryStream msdata, uint id, byte day, byte type)
        {
            // id, then day and type as two bytes. Because both are bytes, swapping them compiles
            // and the reader would take day as the wheel type. type is documented as 1 or 2, and
            // other values are written without a check.
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, day);
            proto_util.writeUByte(msdata, type);
        }

        /// <summary>
        /// Like many writers in this module, this one writes no payload fields.
        /// </summary>
        public static void write_29_61(MemoryStream msdata)
        {
        }

    }
}

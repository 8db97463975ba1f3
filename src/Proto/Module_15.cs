/*
 * Static writers for the module-15 messages, passing their arguments into the caller's
 * MemoryStream through proto_util in parameter order. The class also has a write_14_54 whose
 * fields and order match Module_14's method of that name.
 */
using System;
using System.IO;
namespace Proto
{
    public class Module_15
    {
        public Module_15()
        {
        }

        //请求分解物品
        public static void write_15_1(MemoryStream msdata, byte page, uint id, uint num)
        {
            proto_util.writeUByte(msdata, page);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, num);
        }
        //请求可分解物品列表
        public static void write_15_2(MemoryStream msdata, byte page)
        {
            proto_util.writeUByte(msdata, page);
        }
        //请求他人可分解物品列表
        public static void write_15_3(MemoryStream msdata, UInt64 roleId, byte page, uint id, uint num)
        {
            // roleId goes first as a 64-bit value through writeULong, ahead of the page, id and
            // num fields that write_15_1 sends without it.
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUByte(msdata, page);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, num);
        }
        //一次性装备相同类型和品质的一件装备
        public static void write_14_54(MemoryStream msdata, byte pos, uint id, byte shape)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, shape);
        }
    }
}

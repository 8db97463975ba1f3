/*
 * Decodes module 109 message bodies; getCode returns 109 * 256 + n, from 27905 for sub-id 1 up to
 * 27913 for sub-id 9. Each read takes fields in a fixed order through proto_util, and grid and
 * item lists are filled in place by PRuinGrid.readLoop and PRuinItem.readLoop. RuinInfoMsg_109_1
 * carries the largest body, a run of scalars followed by both lists, while the grid and bag
 * messages carry a single list.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class RuinAttrUpdateMsg_109_4
    {
        public byte key;

        public uint val;

        public RuinAttrUpdateMsg_109_4()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            // key is one byte, so at most 256 distinct keys fit; val follows as a uint.
            this.key = proto_util.readUByte(msdata);
            this.val = proto_util.readUInt(msdata);
        }
    }
    public class RuinBagInfoMsg_109_5
    {
        public List<PRuinItem> goodsList = new List<PRuinItem>();

        public RuinBagInfoMsg_109_5()
        {
        }

        public static int getCode()
        {
            // Returns 27909, the same value that RuinBagUpdateMsg_109_5 returns, and both classes
            // read the same single PRuinItem list.
            return 109 * 256 + 5;
        }

        public void read(MemoryStream msdata)
        {

            PRuinItem.readLoop(msdata, this.goodsList);
        }
    }
    public class RuinBagUpdateMsg_109_5
    {
        public List<PRuinItem> goodsList = new List<PRuinItem>();

        public RuinBagUpdateMsg_109_5()
        {
        }

        public static int getCode()
        {
            // 27909 again; read performs the same calls as RuinBagInfoMsg_109_5, so either class
            // decodes the other's body the same way.
            return 109 * 256 + 5;
        }

        public void read(MemoryStream msdata)
        {

            PRuinItem.readLoop(msdata, this.goodsList);
        }
    }
    public class RuinClickMsg_109_2
    {
        public ushort code;

        public uint useGoods;

        public uint getGoods;

        public RuinClickMsg_109_2()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            // useGoods and getGoods are two uints after the code, with useGoods first.
            this.code = proto_util.readUShort(msdata);
            this.useGoods = proto_util.readUInt(msdata);
            this.getGoods = proto_util.readUInt(msdata);
        }
    }
    public class RuinGoodsSellMsg_109_6
    {
        public ushort code;

        public RuinGoodsSellMsg_109_6()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 6;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class RuinGoodsUseMsg_109_7
    {
        public ushort code;

        public RuinGoodsUseMsg_109_7()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 7;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class RuinGridUpdateMsg_109_3
    {
        public List<PRuinGrid> gridList = new List<PRuinGrid>();

        public RuinGridUpdateMsg_109_3()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // The grid list is the whole body.
            PRuinGrid.readLoop(msdata, this.gridList);
        }
    }
    public class RuinInfoMsg_109_1
    {
        public uint floor;

        public uint energy;

        public ushort rankPos;

        public uint diffFloor;

        public uint hp;

        public uint fight;

        public uint ruinCoin;

        public byte remainTimes;

        public List<PRuinGrid> gridList = new List<PRuinGrid>();

        public List<PRuinItem> goodsList = new List<PRuinItem>();

        public RuinInfoMsg_109_1()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // Eight scalars precede the lists: six uints, with a ushort rankPos third and a byte
            // remainTimes last, so moving rankPos or remainTimes would misalign every field after
            // it.
            this.floor = proto_util.readUInt(msdata);
            this.energy = proto_util.readUInt(msdata);
            this.rankPos = proto_util.readUShort(msdata);
            this.diffFloor = proto_util.readUInt(msdata);
            this.hp = proto_util.readUInt(msdata);
            this.fight = proto_util.readUInt(msdata);
            this.ruinCoin = proto_util.readUInt(msdata);
            this.remainTimes = proto_util.readUByte(msdata);
            // The grid list is read before the goods list, and each list's count is reached only
            // after the previous section is consumed.
            PRuinGrid.readLoop(msdata, this.gridList);
            PRuinItem.readLoop(msdata, this.goodsList);
        }
    }
    public class RuinMonDamageMsg_109_9
    {
        public byte x;

        public byte y;

        public uint damage;

        public RuinMonDamageMsg_109_9()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 9;
        }

        public void read(MemoryStream msdata)
        {

            // x and y are single bytes, so coordinates range 0 to 255; damage follows as a uint.
            this.x = proto_util.readUByte(msdata);
            this.y = proto_util.readUByte(msdata);
            this.damage = proto_util.readUInt(msdata);
        }
    }
    public class RuinReviveMsg_109_8
    {
        public ushort code;

        public RuinReviveMsg_109_8()
        {
        }

        public static int getCode()
        {
            return 109 * 256 + 8;
        }

        public void read(MemoryStream msdata)
        {

            // Revive, like sell and use, carries only the ushort code.
            this.code = proto_util.readUShort(msdata);
        }
    }
}

/*
 * Decodes module 106 message bodies; getCode gives 106 * 256 + n, which is 27137 for sub-id 1.
 * Awake and upgrade share one layout, a ushort code, a ushort id and a PMagicPoint list, while
 * unlock stops after the id.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class MagicLoopAwakeMsg_106_4
    {
        public ushort code;

        public ushort id;

        public List<PMagicPoint> updatePointList = new List<PMagicPoint>();

        public MagicLoopAwakeMsg_106_4()
        {
        }

        public static int getCode()
        {
            return 106 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            // id is read as a ushort, so it ranges 0 to 65535, and the point list starts right
            // after it.
            this.id = proto_util.readUShort(msdata);
            PMagicPoint.readLoop(msdata, this.updatePointList);
        }
    }
    public class MagicLoopInfoMsg_106_1
    {
        public List<PMagicLoop> list = new List<PMagicLoop>();

        public MagicLoopInfoMsg_106_1()
        {
        }

        public static int getCode()
        {
            return 106 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // The list of PMagicLoop entries is the whole body.
            PMagicLoop.readLoop(msdata, this.list);
        }
    }
    public class MagicLoopUnlockMsg_106_3
    {
        public ushort code;

        public ushort id;

        public MagicLoopUnlockMsg_106_3()
        {
        }

        public static int getCode()
        {
            return 106 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            // Unlock carries no point list, so read stops after id.
            this.id = proto_util.readUShort(msdata);
        }
    }
    public class MagicLoopUpgradeMsg_106_2
    {
        public ushort code;

        public ushort id;

        public List<PMagicPoint> updatePointList = new List<PMagicPoint>();

        public MagicLoopUpgradeMsg_106_2()
        {
        }

        public static int getCode()
        {
            return 106 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            // Same order as MagicLoopAwakeMsg_106_4, code, id, then points; only getCode differs.
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            PMagicPoint.readLoop(msdata, this.updatePointList);
        }
    }
}

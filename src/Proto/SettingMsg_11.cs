/*
 * Decodes module 11 message bodies; getCode returns 11 * 256 + n, so sub-id 1 gives 2817. Unlike
 * the other modules, the code fields here are uints read with readUInt.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class SettingCustomIconMsg_11_4
    {
        public uint code;

        public SettingCustomIconMsg_11_4()
        {
        }

        public static int getCode()
        {
            return 11 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUInt(msdata);
        }
    }
    public class SettingGetAllMsg_11_1
    {
        public List<uint> key = new List<uint>();

        public List<uint> val = new List<uint>();

        public SettingGetAllMsg_11_1()
        {
        }

        public static int getCode()
        {
            return 11 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // Keys are read as one counted uint list and values as a second, so every key comes
            // before any value on the wire.
            proto_util.readLoopUInt(msdata, this.key);
            proto_util.readLoopUInt(msdata, this.val);
        }
    }
    public class SettingGetOneSettingMsg_11_1
    {
        public string key = string.Empty;

        public string value = string.Empty;

        public SettingGetOneSettingMsg_11_1()
        {
        }

        public static int getCode()
        {
            // Returns 2817, the same value as SettingGetAllMsg_11_1.getCode, yet this body is two
            // strings rather than two uint lists.
            return 11 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // key and value start as string.Empty and are replaced by what readString returns, key
            // first.
            this.key = proto_util.readString(msdata);
            this.value = proto_util.readString(msdata);
        }
    }
    public class SettingProtoForbidMsg_11_3
    {
        public byte section;

        public byte method;

        public SettingProtoForbidMsg_11_3()
        {
        }

        public static int getCode()
        {
            return 11 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // section and method are single bytes, with section first.
            this.section = proto_util.readUByte(msdata);
            this.method = proto_util.readUByte(msdata);
        }
    }
    public class SettingSetOneSettingMsg_11_2
    {
        public uint code;

        public uint key;

        public SettingSetOneSettingMsg_11_2()
        {
        }

        public static int getCode()
        {
            return 11 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            // Two uints, code and then key, with no value field.
            this.code = proto_util.readUInt(msdata);
            this.key = proto_util.readUInt(msdata);
        }
    }
}

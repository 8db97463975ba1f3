/*
 * Holds one decoded message about a boss activity, filled by read in one pass over the stream. The
 * fields are read in the order given by the schema comment above the class: a countdown, a state,
 * two counters, current and full hp, a cost and a text field.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
    //{"countdownTime":uint,"bossState":ubyte,"guwuTimes":ushort,"restTimes":ushort,"curBossHp":uint,"bossHp":uint,"guwuCost":uint,"activityTime":utf,}
    public class WorldBossActivityInfoMsg_22_1
    {
        public uint countdownTime;
        public byte bossState;
        public ushort guwuTimes;
        public ushort restTimes;
        public uint curBossHp;
        public uint bossHp;
        public uint guwuCost;
        /// <summary>
        /// Starts empty, so the field is not null before read runs.
        /// </summary>
        public string activityTime = string.Empty;

        public static int getCode()
        {
            return 5633;
        }

        /// <summary>
        /// The stream must sit at this message's first byte, because the numbers are read in schema
        /// order before the string.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            countdownTime = proto_util.readUInt(msdata);
            bossState = proto_util.readUByte(msdata);
            guwuTimes = proto_util.readUShort(msdata);
            restTimes = proto_util.readUShort(msdata);
            curBossHp = proto_util.readUInt(msdata);
            bossHp = proto_util.readUInt(msdata);
            guwuCost = proto_util.readUInt(msdata);
            activityTime = proto_util.readString(msdata);
        }
    }
}

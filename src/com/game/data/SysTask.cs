/*
 * Field-only record with many string fields that this class never parses, plus signed and unsigned
 * numbers; no field is checked or derived.
 */
namespace com.game.data
{
    public class SysTask
    {
        public uint unikey;
        /// <summary>
        /// taskId is signed while pre_task and next_task are uint, so comparing them in C# promotes
        /// both to long.
        /// </summary>
        public int taskId;
        public string name;
        /// <summary>
        /// npcStart and npcEnd are uint, but npcMid is a string.
        /// </summary>
        public uint npcStart;
        public string npcMid;
        public uint npcEnd;
        public int order;
        public string change;
        public string trace_accept;
        public string trace_uncom;
        public string trace_com;
        public int type;
        public int subType;
        public string ins_req;
        /// <summary>
        /// processShow and ir_pro_limit read false unless assigned.
        /// </summary>
        public bool processShow;
        public string talk_accept_1;
        public string talk_accept_2;
        public string talk_accept_3;
        public string talk_com_1;
        public string talk_com_2;
        public string talk_com_3;
        public string talk_mid;
        public uint pre_task;
        public uint next_task;
        public uint give_goods;
        public string talk_uncom;
        public string level;
        public int accept_icon;
        public int uncom_icon;
        public int com_icon;
        public int times;
        public string kill_monster;
        public uint talk;
        public string req;
        public int exp;
        public int gold;
        public int diam;
        public int spirit;
        public int star;
        public bool ir_pro_limit;
        public string item_reward;
        public int guild_exp;
        public int guild_con;
        public int guild_mon_exp;
    }
}

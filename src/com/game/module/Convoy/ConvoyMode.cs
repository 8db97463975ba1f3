/*
 * Holds the client's convoy state and raises a DataUpdate event code for each part that changes.
 * ConvoyControl's handlers call the Update methods with parsed server messages. Every setter is
 * private, so these methods are the only writers of the state. Some methods raise two codes in a
 * row, and UpdateDoubleState also notifies ExperienceMode.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;


namespace com.game.module.Convoy
{
    class ConvoyMode : BaseMode<ConvoyMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate so that listeners can tell which part of the state
        /// changed.
        /// </summary>
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_DOUBLE_STATE = 1;
        public const byte UPDATE_FREE_TIMES = 2;
        public const byte UPDATE_ELF = 3;
        public const byte UPDATE_CONVOY_TIMES = 4;
        public const byte UPDATE_ROB_TIMES = 5;
        public const byte UPDATE_MY_ELF_HP = 6;
        public const byte UPDATE_CONVOY_START = 7;
        public static string DOUBLE_TIME = LanguageManager.GetWord("ConvoyMode_100");
        public const byte ROB_TIME_MAX = 3;//最大抢劫次数

        public bool IsConvoying
        {
            get;
            private set; 
        }
        public uint TimeLeft
        {
            get;
            private set;
        }
        public uint TimeEnd
        {
            get;
            private set;
        }
        public byte FreeTimes
        {
            get;
            private set;
        }
        public byte ConvoyTimesLeft
        {
            get;
            private set;
        }
        public byte RobTimesLeft
        {
            get;
            private set;
        }
        public byte Elf
        {
            get;
            private set;
        }
        public bool IsDouble
        {
            get;
            private set;
        }
        /// <summary>
        /// 记录我的元素生命，向被打劫的元素发通知需要用
        /// </summary>
        public uint MyElfLastHp = 0;

        internal void UpdateInfo(Proto.ConvoyInfoMsg_85_1 msg)
        {
            IsConvoying = msg.state == 1;
            TimeLeft = msg.restTime;
            // TimeEnd turns the relative restTime into an absolute server timestamp: restTime 600
            // at timestamp 1000 gives TimeEnd 1600.
            TimeEnd = (uint)ServerTime.Instance.Timestamp + TimeLeft;
            FreeTimes = msg.freeTimes;
            ConvoyTimesLeft = msg.restConvoyTimes;
            RobTimesLeft = msg.restRobTimes;
            Elf = msg.fairy;
            DataUpdate(UPDATE_INFO);
        }

        internal void UpdateDoubleState(byte state)
        {
            IsDouble = state == 1;
            DataUpdate(UPDATE_DOUBLE_STATE);
            // Besides raising its own event, the double state is forwarded to ExperienceMode as an
            // ExperienceActBtnUpdateEvent built from 181 and IsDouble.
            Singleton<Experience.ExperienceMode>.Instance.DataUpdateWithParam(1
                , new Experience.ExperienceActBtnUpdateEvent(181, IsDouble));
        }

        internal void UpdateRefreshElf(Proto.ConvoyRefreshFairyMsg_85_3 msg)
        {
            FreeTimes = msg.freeTimes;
            Elf = msg.fairy;
            DataUpdate(UPDATE_FREE_TIMES);
            DataUpdate(UPDATE_ELF);
        }

        public uint[] GetRefreshCost()
        {
            ConvoyVo vo = BaseDataMgr.instance.GetDataById<ConvoyVo>(Elf);
            if (vo == null)
            {
                // When there is no ConvoyVo for the current Elf, the cost falls back to this fixed
                // pair instead of returning null.
                return new uint[]{ 100079, 1 };
            }
            return vo.cost;
        }

        internal void UpdateConvoyStart(byte times)
        {
            ConvoyTimesLeft = times;
            DataUpdate(UPDATE_CONVOY_TIMES);
            DataUpdate(UPDATE_CONVOY_START);
        }

        internal void UpdateTimes(byte times)
        {
            // A one-key result resets the chosen elf to 1 together with the new remaining count.
            Elf = 1;
            ConvoyTimesLeft = times;
            DataUpdate(UPDATE_CONVOY_TIMES);
            DataUpdate(UPDATE_ELF);
        }

        internal void UpdateElf(byte elf)
        {
            Elf = elf;
            DataUpdate(UPDATE_ELF);
        }

        public void UpdateRobData(ulong Id, List<ulong> robRoles, byte times)
        {
            // Rob data for any role goes to ElfMgr, but only the local player's update raises
            // UPDATE_ROB_TIMES, and RobTimesLeft is not changed here.
            Singleton<ElfMgr>.Instance.SetData(Id, robRoles, times);

            if (Id == MeVo.instance.Id)
            {
                DataUpdate(UPDATE_ROB_TIMES);
            }
        }
    }
}

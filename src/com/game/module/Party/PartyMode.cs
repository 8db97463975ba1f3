/*
 * Keeps the latest party state and fireworks info received from the server and tells listening
 * views through update codes. The state's relative countdown is turned into an absolute end time
 * on Time.realtimeSinceStartup, so Countdown can be read at any moment without further messages.
 * UpdateState also updates activity button 230 to match IsStart.
 */
using com.game.manager;
using Proto;
using UnityEngine;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using com.game;
using Com.Game.Utils;
using com.game.Public.Confirm;
using Com.Game.Consts;
using com.game.module.Bag;
using com.game.Public.Message;
using com.game.module.fight.arpg;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Copy;
using com.game.module.fight;
using PCustomDataType;
using com.net;
using com.game.data;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Role;
using com.game.module.Tips;
using Com.Game.Module;
using com.game.module.Experience;

namespace com.game.module.Party
{
    class PartyMode : BaseMode<PartyMode>
    {
        /// <summary>
        /// Codes passed to DataUpdateWithParam. Views compare against them in their handlers.
        /// </summary>
        public const byte UPDATE_STATE = 1;
        public const byte UPDATE_FIREWORKSINFO = 2;
        public const byte UPDATE_CHANGETIME = 3;

        public BallStateMsg_94_1 State;
        /// <summary>
        /// Absolute end on Time.realtimeSinceStartup, set from the server countdown in UpdateState.
        /// </summary>
        private float endTime;

        public float Countdown
        {
            get
            {
                // For example, a countdown of 30 received at 200 gives an endTime of 230. Reading
                // at 215 returns 15, and at 245 returns 0 instead of a negative number.
                float timeLeft = endTime - Time.realtimeSinceStartup;
                if (timeLeft < 0)
                    return 0;
                return timeLeft;
            }
        }

        public bool IsStart
        {
            get
            {
                // With no state received yet, the party counts as not started.
                if (State == null)
                    return false;
                return State.state > 0;
            }
        }

        public BallFireworksInfoMsg_94_3 MarryFireworksInfoMsg { get; private set; }

        public void UpdateState(BallStateMsg_94_1 msg)
        {
            State = msg;
            endTime = msg.countdown + Time.realtimeSinceStartup;
            Singleton<ExperienceMode>.Instance.UpdateActBtn(230, IsStart);
            DataUpdateWithParam(UPDATE_STATE, msg);
        }

        public void UpdateFireworksInfo(BallFireworksInfoMsg_94_3 msg)
        {
            // Kept so the HUD can read the latest info when it opens, not only when the event
            // fires.
            MarryFireworksInfoMsg = msg;
            DataUpdateWithParam(UPDATE_FIREWORKSINFO, msg);
        }

        public void UpdateChangeTime(int time)
        {
            // The time is not stored. It is only sent to listeners.
            DataUpdateWithParam(UPDATE_CHANGETIME, time);
        }
    }
}

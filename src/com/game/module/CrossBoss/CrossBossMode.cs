/*
 * Holds whether the cross-server boss event is running and when it ends, as set by
 * CrossBossControl from server messages. Each update also shows or hides the event's activity
 * button through ExperienceMode. It then raises UPDATE_TIME for listeners such as CrossBossView.
 */
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.CrossBoss
{
    class CrossBossMode : BaseMode<CrossBossMode>
    {
        public const byte UPDATE_TIME = 1;

        /// <summary>
        /// 是否开始
        /// </summary>
        public bool IsStart { get; private set; }
        /// <summary>
        /// Boss活动结束时间
        /// </summary>
        public float EndTime { get; private set; }

        /// <summary>
        /// 更新剩余时间
        /// </summary>
        /// <param name="isStart"></param>
        /// <param name="remain_time"></param>
        public void UpdateTime(bool isStart, ushort remain_time)
        {
            IsStart = isStart;
            // The end time is in realtimeSinceStartup seconds, which the time scale does not
            // affect: 600 seconds left at 100.5 gives 700.5; remain_time is a ushort, so at most
            // 65535 seconds.
            EndTime = Time.realtimeSinceStartup + remain_time;
            UpdateActBtnState((int)com.game.module.Experience.ExperienceType.进入王朝血战, IsStart);
            DataUpdate(CrossBossMode.UPDATE_TIME);
        }

        //更新活动按钮状态
        private void UpdateActBtnState(int type, bool isShow)
        {
            Singleton<com.game.module.Experience.ExperienceMode>.Instance.DataUpdateWithParam(
                com.game.module.Experience.ExperienceMode.UPDATE_EXPERIENCE_BTN_STATE,
                new com.game.module.Experience.ExperienceActBtnUpdateEvent(type, isShow));
        }
    }
}

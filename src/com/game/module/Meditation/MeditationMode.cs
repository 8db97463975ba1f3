/*
 * Holds the meditation state received from the server: the latest info message, whether meditation
 * is running, and whether the accumulated time has reached its cap. Each setter stores the value
 * and then notifies listeners with UPDATE_INFO or UPDATE_STATE, passing the new data.
 */
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Manager;
using PCustomDataType;
using Proto;

namespace com.game.module.Meditation
{
    class MeditationMode : BaseMode<MeditationMode>
    {
        /// <summary>
        /// 更新数据
        /// </summary>
        public const byte UPDATE_INFO = 111;

        /// <summary>
        /// 更新状态
        /// </summary>
        public const byte UPDATE_STATE = 112;

        /// <summary>
        /// 额度是否已满
        /// </summary>
        public static bool IsFull { get; private set; }

        /// <summary>
        /// 正在冥想中
        /// </summary>
        public bool IsOnMeditation { get; private set; }

        /// <summary>
        /// 冥想数据
        /// </summary>
        public MeditationInfoMsg_83_1 MeditationInfo { get; private set; }

        /// <summary>
        /// ShowTips follows the static IsFull flag, so it turns true once the cap is reached.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return IsFull;
            }
        }

        /// <summary>
        /// 更新界面上方显示
        /// </summary>
        /// <param name="msg"></param>
        public void UpDateMeditationInfo(MeditationInfoMsg_83_1 msg)
        {
            MeditationInfo = msg;
            // The cap is 12 * 60 * 60 = 43200: a time of 43200 or more sets IsFull, and 43199
            // clears it.
            IsFull = MeditationInfo.time >= 12 * 60 * 60;
            DataUpdateWithParam(UPDATE_INFO, msg);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="isOn"></param>
        public void UpDateState(bool isOn)
        {
            IsOnMeditation = isOn;
            DataUpdateWithParam(UPDATE_STATE, isOn);
        }
    }
}

/*
 * Sends reward-find requests to server module 101 and turns the replies into view updates. Each
 * Apply method writes its fields into a new MemoryStream with Module_101, sends it with
 * sub-command 1 to 4 and opens the waiting view; RewardFindControl closes that view when the reply
 * arrives. The Update methods are called by that control and either raise DataUpdateWithParam with
 * an UPDATE_* code or show rewards in the new-items alert. A one-key find ends by asking again for
 * the type list, so views get a fresh UPDATE_INFO afterward.
 */
using System.Collections.Generic;
using System.IO;

using Proto;

using com.game;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Experience;

namespace Com.Game.Module.RewardFind
{
    public class RewardFindMode : BaseMode<RewardFindMode>
    {
        /// <summary>
        /// Codes passed to DataUpdateWithParam; listeners tell updates apart by them.
        /// </summary>
        public const byte UPDATE_INFO = 1;

        public const byte UPDATE_FIND_INFO = 2;

        public const byte UPDATE_FIND_ALL_INFO = 3;

        /// <summary>
        /// The Apply methods take StoreShopConst.MoneyType, not this enum, and send it cast to a
        /// byte.
        /// </summary>
        public enum MoneyType
        {
            gold = 1,
            binddiam = 2,
            diamond = 3
        }

        /// <summary>
        /// rcrw, value 1, is the type that UpdateRewardFindAll asks for again.
        /// </summary>
        public enum RewardType
        {
            rcrw = 1,
            mrmb,
            hdfb
        }

        public void ApplyRewardFindTypeInfo(byte t)
        {
            System.IO.MemoryStream _ba = new System.IO.MemoryStream();
            Proto.Module_101.write_101_1(_ba,t);
            AppNet.gameNet.send(_ba, 101, 1);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void UpdateRewardInfo(List<PRewardFind> rewardFinds)
        {
            DataUpdateWithParam(UPDATE_INFO, rewardFinds);
        }

        public void ApplyRewardFind(byte id, StoreShopConst.MoneyType type)
        {
            System.IO.MemoryStream _ba = new System.IO.MemoryStream();
            Proto.Module_101.write_101_2(_ba, id, (byte)type);
            AppNet.gameNet.send(_ba, 101, 2);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void UpdateRewardFindInfo(RewardFindSingleFindMsg_101_2 msg)
        {
            // Rewards are shown before views receive the found id.
            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.reward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            DataUpdateWithParam(UPDATE_FIND_INFO, msg.id);
        }

        public void ApplyRewardFindAllInfo(StoreShopConst.MoneyType type)
        {
            System.IO.MemoryStream _ba = new System.IO.MemoryStream();
            Proto.Module_101.write_101_3(_ba, (byte)type);
            AppNet.gameNet.send(_ba, 101, 3);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void UpdateRewardFindAllInfo(RewardFindOneKeyInfoMsg_101_3 msg)
        {
            // Passes the whole message rather than a list.
            DataUpdateWithParam(UPDATE_FIND_ALL_INFO, msg);
        }

        public void ApplyRewardFindAll(byte type)
        {
            System.IO.MemoryStream _ba = new System.IO.MemoryStream();
            Proto.Module_101.write_101_4(_ba,type);
            AppNet.gameNet.send(_ba, 101, 4);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void UpdateRewardFindAll(RewardFindOneKeyFindMsg_101_4 msg)
        {
            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.reward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            // Raises no update itself; the reply to this follow-up request does.
            ApplyRewardFindTypeInfo((byte)RewardType.rcrw);
        }

        public void UpdateIcon(bool isActi)
        {
            // Turns activity button 245 in ExperienceMode on or off.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(245,isActi);
        }
    }
}

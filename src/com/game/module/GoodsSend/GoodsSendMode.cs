/*
 * Holds the client-side state for two reward features, filled from GoodsSendControl replies. For
 * quick return, dic maps each GoodsSendType to a table from reward id to state (1 locked, 2
 * claimable, 3 claimed). UpdateSendInfo replaces a type's whole table, and GetGoodsSendSucced
 * flips one entry to 3. For material return, BackInfoList holds the server's PMaterialBack
 * entries; UpdateBackInfo replaces the list, and GetBackAwardSucced sets one entry's state to 3.
 * Each change raises an UPDATE_ code through DataUpdate or DataUpdateWithParam, and query methods
 * derive button and red-dot visibility from the same tables.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.module.SystemData;
using com.game.utils;
using Assets.Scripts.com.game.module.Alchemy.Wing;

namespace Com.Game.Module.GoodsSend
{
    class GoodsSendMode : BaseMode<GoodsSendMode>
    {
        public const int UPDATE_1 = 1; //打开界面更新
        public const int UPDATE_2 = 2; //单个物品领取
        public const int UPDATE_3 = 20; //武神印，时装打开界面更新
        public const int UPDATE_4 = 21; //单个物品领取
        /// <summary>
        /// GetBackAwardSucced changes an entry's state in place, and BackMaterialsView reads the
        /// same entry objects, so a claim is visible to both without copying.
        /// </summary>
        private List<PCustomDataType.PMaterialBack> BackInfoList = new List<PCustomDataType.PMaterialBack>();
        /// <summary>
        /// 急速返还数据，key=function(1-7),value:key为索引ID，value为状态：1未达到条件不可领取，2可领取，3已领取
        /// </summary>
        private Dictionary<GoodsSendType, Dictionary<uint, uint>> dic = new Dictionary<GoodsSendType, Dictionary<uint, uint>>();

        public GoodsSendMode() { }

        /// <summary>
        /// 更新急速返还奖励信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateSendInfo(Proto.GoodsSendInfoMsg_78_1 msg)
        {
            Dictionary<uint, uint> dicTemp = new Dictionary<uint, uint>();
            foreach (PCustomDataType.PKeyValue pKeyValue in msg.list)
            {
                // If the message repeats a key, the later value wins.
                dicTemp[pKeyValue.key] = pKeyValue.val;
            }
            dic[(GoodsSendType)msg.type] = dicTemp;
            DataUpdate(UPDATE_1);
        }

        /// <summary>
        /// 某项福利领取成功
        /// </summary>
        /// <param name="msg"></param>
        public void GetGoodsSendSucced(Proto.GoodsSendGetMsg_78_2 msg)
        {
            // Requires that this type's table has arrived through UpdateSendInfo; a type with no
            // table throws KeyNotFoundException.
            Dictionary<uint, uint> dicTemp = dic[(GoodsSendType)msg.type];
            dicTemp[msg.id] = 3;
            DataUpdate(UPDATE_2);
        }

        /// <summary>
        /// 是否达到可领取面板
        /// 功能类型（1等级，2开服天数，3vip）
        /// </summary>
        public bool CheckSendGoodsCanGet(GoodsSendType type, uint id)
        {
            if (dic.ContainsKey(type) && dic[type].ContainsKey(id))
            {
                return dic[type][id] == 2;    //state：1未达到条件,不能领取，2可领取，3已领取
            }
            return false;
        }

        /// <summary>
        /// 获取一个列表里还没有领取的最早达到的时间条件
        /// </summary>
        /// <returns></returns>
        public int getCanGetGoods(GoodsSendType type)
        {
            // Returns -1 when the type has no table, when there is no config row for index 1, or
            // when the player is below that row's level.
            if (!dic.ContainsKey(type)) return -1;
            if (dic[type] == null) return -1;
            SysWingSendVo mSysWingSendVo = BaseDataMgr.instance.GetWingSendVo((uint)type, 1);
            if (mSysWingSendVo == null) return -1;
            if (mSysWingSendVo.lvl > MeVo.instance.Level) return -1;
            // Returns the first key met in enumeration whose state is 1 or 2, meaning not yet
            // claimed.
            foreach (uint keyId in dic[type].Keys)
            {
                uint stateVal = dic[type][keyId];
                if (stateVal != 3) return (int)keyId;
            }
            return -1;
        }

        /// <summary>
        /// 座驾是否领取免费奖励
        /// </summary>
        /// <returns></returns>
        public bool hadGetMountAward()
        {
            if (!dic.ContainsKey(GoodsSendType.mount)) return false;
            // Requires reward id 1 in the mount table once the table exists; a missing id throws
            // KeyNotFoundException.
            return dic[GoodsSendType.mount][1] == 3;
        }

        /// <summary>
        /// 获取红点
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool GetGoodsSendRed(GoodsSendType type)
        {
            if (!dic.ContainsKey(type)) return false;
            if (dic[type] == null) return false;
            // The scan stops at the first entry that is not claimed. For example, states {1:3,
            // 2:2} give true, but {1:1, 2:2} give false, because the state-1 entry is reached
            // first.
            foreach (uint keyId in dic[type].Keys)
            {
                uint stateVal = dic[type][keyId];
                if (stateVal == 1) return false; //无奖励可领
                if (stateVal == 2) return true; //有奖励可领
            }
            return false;
        }

        /// <summary>
        /// 通用条件检测
        /// </summary>
        /// <param name="condition">[条件类型,达成条件]</param>
        /// <returns></returns>
        public bool MeetSendWingCondition(int[][] condition)
        {
            for (int i = 0; i < condition.Length; i++)
            {
                int type = condition[i][0];
                int count = condition[i][1];
                switch (type)
                {
                    case 1:
                        //等级达到
                        if (MeVo.instance.Level >= count) return true;
                        break;
                    case 2:
                        //当前天数
                        var now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                        var regTime = TimeUtil.GetTime(MeVo.instance.regTime);
                        // True on any calendar day other than the registration day. For example,
                        // registering late on one day and checking just after midnight counts as
                        // met.
                        var buliding = now.DayOfYear != regTime.DayOfYear || now.Year != regTime.Year;
                        if (buliding) return true;
                        break;
                    case 3:
                        //VIP等级达到
                        if (MeVo.instance.vip >= DifferentManager.instance.WingGetLevel()) return true;
                        break;
                    case 4:
                        //武神印等级达到
                        if (Singleton<WingMode>.Instance.wingInfo.level >= count) return true;
                        break;
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 更新补材信息
        /// </summary>
        /// <param name="_backInfoList"></param>
        public void UpdateBackInfo(List<PCustomDataType.PMaterialBack> _backInfoList)
        {
            // The list reference is stored as given, not copied.
            BackInfoList = _backInfoList;
            DataUpdate(UPDATE_3);
        }

        /// <summary>
        /// 领取成功
        /// </summary>
        /// <param name="type"></param>
        public void GetBackAwardSucced(byte type)
        {
            PCustomDataType.PMaterialBack pack = GetBackInfoByType((BackMaterialsType)type);
            if (pack != null)
            {
                // State is set on the shared entry first so that listeners re-reading the mode see
                // the claim. An unknown type does nothing and raises no event.
                pack.state = 3;
                // Raised twice: the parameterized event carries the type for BackMaterialsView,
                // and the plain event is for listeners without a parameter.
                DataUpdateWithParam(UPDATE_4, type);
                DataUpdate(UPDATE_4);
            }
        }

        /// <summary>
        /// 通过类型获取急速返还信息
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public PCustomDataType.PMaterialBack GetBackInfoByType(BackMaterialsType type)
        {
            // Returns the first entry with the matching type byte, or null when there is none.
            foreach (PCustomDataType.PMaterialBack back in BackInfoList)
            {
                if (back.type == (byte)type)
                {
                    return back;
                }
            }
            return null;
        }

        /// <summary>
        /// 是否要显示主界面急速返还按钮
        /// 规则：如果有已开启可领取的，直接显示；有未领取的，判断是否失效，若没失效，显示按钮
        /// </summary>
        /// <returns></returns>
        public bool IsShowMainViewBackMaterailsBtn()
        {
            foreach (PCustomDataType.PMaterialBack back in BackInfoList)
            {
                // endTime 0 means the entry never expires; otherwise it counts as timed out once
                // endTime is earlier than the server timestamp.
                bool isTimeOut = back.endTime == 0 ? false : back.endTime < ServerTime.Instance.Timestamp;
                if (back.state == 2 || (isTimeOut == false && back.state == 1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否要显示急速返还小红点
        /// </summary>
        /// <returns></returns>
        public bool IsShowBackTips()
        {
            // A state-2 entry already makes this check true, so the result is true exactly when
            // some entry has state 2.
            if (IsShowMainViewBackMaterailsBtn() == true)
            {
                foreach (PCustomDataType.PMaterialBack back in BackInfoList)
                {
                    if (back.state == 2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

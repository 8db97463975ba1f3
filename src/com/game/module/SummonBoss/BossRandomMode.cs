/*
 * Holds the client-side state of the random-boss guessing activity and the requests that change
 * it. Server replies routed by BossRandomControl replace or patch List_RandomBossInfo, dictHistory
 * and dictRightInfo. They recompute the red-dot flag and then raise one of the UPDATE_ codes
 * through DataUpdate for the views. Selecting a boss with GetRandomBossData fixes
 * CureentRandomBossInfo and resets the guess inputs. The Request methods send id, guessNum and
 * list_betBoss to the server. Several methods enumerate List_RandomBossInfo without a null check,
 * so they expect the open-view reply to have arrived first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Proto;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.module.Experience;
using System.Linq;

namespace Com.Game.Module.SummonBoss
{
    public class BossRandomMode : BaseMode<BossRandomMode>
    {
        public const int UPDATE_FIRSTREQUEST = 1;	//召唤BOSS第一次请求回调第一次打开界面时请求信息
        public const int UPDATE_LEFTDATA = 2;		//随机BOSS信息更新
        public const int UPDATE_BET = 3;			//下注成功回调
        public const int UPDATE_RIGHTBOSS = 4;		//右侧Boss信息回调
        public const int UPDATE_REWARD = 5;			//领取战斗奖励回调
        public const int UPDATE_DAMAGE = 6;

        public byte[] nums = { 1, 2, 5, 10 };
        public byte selectBossNum;                   //当前选中项的id
        /// <summary>
        /// Reset to 1 on each boss selection and sent as the multiplier by RequestBet.
        /// </summary>
        public byte guessNum = 1;                    //猜的倍数
        /// <summary>
        /// Boss ids picked for the next guess; cleared on each selection and sent by RequestBet.
        /// </summary>
        public List<UInt32> list_betBoss = new List<UInt32>();//猜测的BOSS列表
        public PCustomDataType.PRandomBoss CureentRandomBossInfo { set; get; }
        /// <summary>
        /// Boss id used by RequestBet, RequestReward and ShowBossHistory. BossLeftItem sets it when
        /// a row is chosen, and SelectedBossId falls back to it.
        /// </summary>
        public ushort id = 1;//当前要票咯额Boss的Id
        public byte rewardType;                      //领取方式
        public string bossName;
        public string bossTime;
        public RightInfo rightInfo;
        /// <summary>
        /// Detail panels keyed by boss id. Only the first reply per id is kept, and
        /// OpenCommonNewItemsAlertView reads reward items from here.
        /// </summary>
        public Dictionary<UInt32, RightInfo> dictRightInfo = new Dictionary<UInt32, RightInfo>();
        public List<PCustomDataType.PRandomBoss> List_RandomBossInfo { set; get; }
        public PCustomDataType.PRandomBoss leftRandombossinfo;
        /// <summary>
        /// Per-boss record of born boss and bets. An entry is created when a boss first appears
        /// with a born boss, or through a single-boss update.
        /// </summary>
        public Dictionary<ushort, BOSSHistoryVo> dictHistory = new Dictionary<ushort, BOSSHistoryVo>();
        BOSSHistoryVo bossHistoryVo;
        bool _showTips = false;

        public override bool ShowTips
        {
            get
            {
                // The red dot needs both a state-2 boss and the activity being open by level
                // check; the flag alone is not enough.
                return _showTips && OpenLevelLimitManager.CheckOpenState((int)ExperienceType.RANDOM_BOSS, false);
            }
        }

        private void UpdateTips()
        {
            // Pushes the raw flag, not ShowTips, to ExperienceMode under update code 1.
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent((int)ExperienceType.RANDOM_BOSS, this._showTips));
        }

        /// <summary>
        /// 添加红点提示数据
        /// 召唤BOSS第一次请求回调
        /// </summary>
        /// <param name="message"></param>
        public void UpdatePrandomBossInfo(SummonBossInfoMsg_47_1 message)
        {
            List_RandomBossInfo = message.bossList;
            foreach (PCustomDataType.PRandomBoss vo in List_RandomBossInfo)
            {
                if (vo.bornBoss > 0)
                {
                    bossHistoryVo = new BOSSHistoryVo();
                    bossHistoryVo.id = vo.id;
                    bossHistoryVo.boren_boss = vo.bornBoss;
                    bossHistoryVo.bet_rateNum = vo.betRate;
                    bossHistoryVo.list_betBoss = vo.betBoss;

                    // Existing history entries are left as they are, so a repeated open-view reply
                    // does not refresh their bet data.
                    if (!dictHistory.ContainsKey(vo.id))
                    {
                        dictHistory.Add(vo.id, bossHistoryVo);
                    }
                }
            }
            // Ends with _showTips true if any boss has state 2 and false otherwise. An empty list
            // skips the loop and keeps the previous value.
            for (int i = 0; i < List_RandomBossInfo.Count; i++)
            {
                //找到状态是开启中的
                if (List_RandomBossInfo[i].bossState == 2)
                {
                    _showTips = true;
                    break;
                }
                else
                {
                    _showTips = false;
                }
            }
            UpdateTips();
            // ExperienceMode receives a copy sorted by bornHour; List_RandomBossInfo itself keeps
            // server order.
            Singleton<ExperienceMode>.Instance.BossRandomNextTime(getListTimeShort(this.List_RandomBossInfo));
            DataUpdate(BossRandomMode.UPDATE_FIRSTREQUEST);
        }

        /// <summary>
        /// 召唤boss更新左侧按钮信息
        /// </summary>
        /// <param name="message"></param>
        public void UpdatePrandomBossInfo(SummonBossUpdateMsg_47_4 message)
        {
            // Only the first entry of the update is used. It is stored even when no full list
            // exists yet; in that case the method returns without tips or DataUpdate.
            leftRandombossinfo = message.bossList[0];
            if (this.List_RandomBossInfo == null) { return; }
            for (int i = 0; i < List_RandomBossInfo.Count; i++)
            {
                if (message.bossList[0].id == List_RandomBossInfo[i].id)
                {
                    // Replaces the entry with the same id. If no id matches, the list is unchanged
                    // but the history below still gains an entry.
                    List_RandomBossInfo[i] = message.bossList[0];
                    break;
                }
            }
            foreach(PCustomDataType.PRandomBoss vo in List_RandomBossInfo)
            {//第一个状态为开启的
                if (vo.bossState == 2)
                {
                    _showTips = true;
                    break;
                }
                else 
                {
                    _showTips = false;
                }
            }
            if (dictHistory.ContainsKey(message.bossList[0].id))
            {
                // For a known id only the born boss is refreshed; bet rate and bet list stay as
                // recorded.
                dictHistory[message.bossList[0].id].boren_boss = message.bossList[0].bornBoss;
            }
            else
            {
                bossHistoryVo = new BOSSHistoryVo();
                bossHistoryVo.id = message.bossList[0].id;
                bossHistoryVo.boren_boss = message.bossList[0].bornBoss;
                bossHistoryVo.bet_rateNum = message.bossList[0].betRate;
                bossHistoryVo.list_betBoss = message.bossList[0].betBoss;
                dictHistory.Add(message.bossList[0].id, bossHistoryVo);
            }
            UpdateTips();
            DataUpdate(BossRandomMode.UPDATE_LEFTDATA);
        }

        /// <summary>
        /// 左侧点击某一项时调用,获得随机BOSS对应信息
        /// </summary>
        /// <param name="id"></param>
        public void GetRandomBossData(ushort id)
        {
            // There is no break, so the last match wins if ids repeat. If none matches,
            // CureentRandomBossInfo keeps the previous boss, and it must not be null for the lines
            // below.
            foreach (PCustomDataType.PRandomBoss vo in List_RandomBossInfo)
            {
                if (vo.id == id)
                {
                    CureentRandomBossInfo = vo;
                }
            }
            // Selecting a boss resets the guess inputs, so every bet starts at multiplier 1 with
            // an empty pick list.
            guessNum = 1;
            selectBossNum = 0;
            list_betBoss.Clear();
            // bossName is only overwritten once a boss has been born; otherwise it keeps the
            // earlier name.
            if (CureentRandomBossInfo.bornBoss > 0)
            {
                SysMonsterVo sVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(CureentRandomBossInfo.bornBoss);
                bossName = sVo.name;
            }
            bossTime = string.Format("{0:D2}", CureentRandomBossInfo.bornHour) + ":" + string.Format("{0:D2}", CureentRandomBossInfo.bornMin);
        }

        /// <summary>
        /// 猜BOSS发送数据回调通知相关部分更新数据
        /// </summary>
        /// <param name="message"></param>
        public void SetBossbetData(SummonBossBetMsg_47_2 message)
        {
            // 先判断是否是左侧的Item招的Boss
            if (message.id == CureentRandomBossInfo.id)
            {
                // CureentRandomBossInfo is the object taken from List_RandomBossInfo on selection.
                // PRandomBoss is a class, since its fields are assigned through foreach variables.
                // This write therefore also changes that list entry, unless a 47_4 update has
                // since replaced it.
                CureentRandomBossInfo.betRate = message.betRate;
                CureentRandomBossInfo.betBoss= message.betBoss;
                DataUpdate(BossRandomMode.UPDATE_BET);
            }

            // Bets for other ids only reach history, and only where an entry already exists; no
            // entry is created here.
            if(null != dictHistory && dictHistory.Count>0)
            {
             // 给历史记录里面有没有相关的boss
                foreach (BOSSHistoryVo vo in dictHistory.Values)
                {
                    if (message.id == vo.id)
                    {
                        dictHistory[vo.id].bet_rateNum = message.betRate;
                        dictHistory[vo.id].list_betBoss = message.betBoss;
                    }
                }
            }
            
        }

        /// <summary>
        /// 左侧相应列表选框数据请求回调,获得多点击选中项的Boss信息
        /// </summary>
        /// <param name="message"></param>
        public void SetRightInfo(SummonBossMoreInfoMsg_47_6 message)
        {
            // rightInfo always holds the latest reply, while the dictionary keeps the first one
            // stored for each id.
            rightInfo = new RightInfo();
            rightInfo.id = message.id;
            rightInfo.boss_time = message.countdown;
            rightInfo.boss_hp = message.bossHpRate;
            rightInfo.mapId = message.map;
            rightInfo.fail_reward = message.comfortReward;
            rightInfo.win_reward = message.reward;
            rightInfo.list_boss = message.bossList;
            rightInfo.list_betMoney = message.betPrice;
            if (!dictRightInfo.ContainsKey(message.id))
            {
                dictRightInfo.Add(message.id, rightInfo);
            }
            DataUpdate(BossRandomMode.UPDATE_RIGHTBOSS);
        }

        /// <summary>
        /// 领取奖励回调通知相关部分更新数据
        /// </summary>
        /// <param name="message"></param>
        public void GetRewardChangeState(SummonBossGetRewardMsg_47_5 message)
        {
            foreach (PCustomDataType.PRandomBoss vo in List_RandomBossInfo)
            {
                if (vo.id == message.id)
                {
                    // type is added to rewardState, and Convert.ToByte throws OverflowException if
                    // the sum passes 255. This also makes the boss current, so IsGuessOK checks
                    // it.
                    vo.rewardState = Convert.ToByte(vo.rewardState + message.type);
                    CureentRandomBossInfo = vo;
                    break;
                }
            }
            rewardType = message.type;
            DataUpdate(BossRandomMode.UPDATE_REWARD);
        }

        public void OpenCommonNewItemsAlertView(ushort id, ushort rewardType)
        {
            // Requires a SetRightInfo entry for id; the indexer throws KeyNotFoundException
            // otherwise.
            RightInfo rightInfo = dictRightInfo[id];

            PCustomDataType.PRandomBoss pInfo = null;
            foreach (PCustomDataType.PRandomBoss vo in List_RandomBossInfo)
            {
                if (vo.id == id)
                {
                    pInfo = vo;
                    break;
                }
            }
            if (rightInfo != null && pInfo != null)
            {
                // Type 1 pays win_reward times betRate. Other types pay fail_reward per picked
                // boss, minus one pick on a hit. For example, betRate 2 with three picks gives 2 ×
                // 2 = 4 on a hit and 2 × 3 = 6 on a miss.
                if (rewardType == 1)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(rightInfo.win_reward, pInfo.betRate);
                }
                else
                {
                    // IsGuessOK reads CureentRandomBossInfo, not pInfo, so this boss must already
                    // be current.
                    if (IsGuessOK())
                    {
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(rightInfo.fail_reward, (pInfo.betRate * (Convert.ToUInt32(pInfo.betBoss.Count) - 1)));
                    }
                    else
                    {
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(rightInfo.fail_reward, (pInfo.betRate * Convert.ToUInt32(pInfo.betBoss.Count)));
                    }
                }
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }

        /// <summary>
        /// 判断领取奖励时猜是否中了
        /// </summary>
        public bool IsGuessOK()
        {
            // A hit means the born boss id is among the picked ids; an empty pick list is a miss.
            for (int j = 0; j < CureentRandomBossInfo.betBoss.Count; j++)
            {
                if (CureentRandomBossInfo.betBoss[j] == CureentRandomBossInfo.bornBoss)
                {
                    return true;
                }
            }
            return false;
        }

        public ushort SelectedBossId()
        {
            // The order is the first state-2 boss, then the first state-1 boss with betRate 0,
            // then the current id. BossLeftItem uses this to choose the row that starts selected.
            foreach (PCustomDataType.PRandomBoss vo in List_RandomBossInfo)
            {
                if (vo.bossState == 2)
                {
                    return vo.id;
                }
            }
            foreach (PCustomDataType.PRandomBoss vo in List_RandomBossInfo)
            {
                if (vo.bossState == 1 && vo.betRate == 0)
                {
                    return vo.id;
                }
            }
            return id;
        }


        /// <summary>
        /// 展示红点状态
        /// </summary>
        public bool isShowBossIcon()
        {
            if (this.List_RandomBossInfo == null) { return false; }
            int timestamp = ServerTime.Instance.Timestamp;
            // The timestamp is shifted by 8 hours (28800 s) and reduced modulo one day, giving
            // seconds within the day to compare with bornHour×3600 + bornMin×60.
            int timeNow = (timestamp + (8 * 3600)) % (86400);

            for (int i = 0; i < List_RandomBossInfo.Count; i++)
            {
                // True for the 1800 s before a state-1 boss's start. A boss at 12:30 (45000 s)
                // lights the icon while timeNow is from 43200 to 44999. The window does not wrap
                // past midnight.
                if (timeNow + 1800 >= ((List_RandomBossInfo[i].bornHour * 3600) + (List_RandomBossInfo[i].bornMin * 60)) && timeNow < ((List_RandomBossInfo[i].bornHour * 3600) + (List_RandomBossInfo[i].bornMin * 60)) && List_RandomBossInfo[i].bossState == 1)
                {
                    return (true && OpenLevelLimitManager.CheckOpenState((int)ExperienceType.RANDOM_BOSS, false));
                }
            }
            return false;
        }

        /// <summary>
        /// 将boss列表排序
        /// </summary>
        /// <param name="list"></param>
        private List<PCustomDataType.PRandomBoss> getListTimeShort(List<PCustomDataType.PRandomBoss> list)
        {
            // OrderBy is stable, so bosses with the same bornHour keep their server order. Minutes
            // are not compared, and a new list is returned.
            list = list.OrderBy(p => p.bornHour).ToList() ;

            return list;
        }

        /// <summary>
        /// 历史记录显示判断
        /// </summary>
        public bool ShowBossHistory()
        {
            if (dictHistory.Count > 0)
            {
                foreach (BOSSHistoryVo vo in dictHistory.Values)
                {
                    // True only when the current id has a recorded bet with a rate above 0.
                    if (vo.bet_rateNum > 0 && vo.id == id)
                    {                  
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 发送召唤BOSS第一次请求
        /// </summary>
        public void RequestOpenView()
        {
            // Each request writes its body with the matching Module_47 writer into a fresh stream
            // and sends it as module 47 with the sub-id in that writer's name.
            MemoryStream ms = new MemoryStream();
            Module_47.write_47_1(ms);
            AppNet.gameNet.send(ms, 47, 1);
        }

        /// <summary>
        /// 猜BOSS
        /// </summary>
        public void RequestBet()
        {
            MemoryStream ms = new MemoryStream();
            // Sends the mode's current id, guessNum and list_betBoss, so callers set these before
            // calling.
            Module_47.write_47_2(ms, this.id, this.guessNum, this.list_betBoss);
            AppNet.gameNet.send(ms, 47, 2);
        }

        /// <summary>
        /// 请求领取奖励
        /// </summary>
        public void RequestReward(byte rewardType)
        {
            MemoryStream ms = new MemoryStream();
            // The boss to claim is the field id, not a parameter.
            Module_47.write_47_5(ms, id, rewardType);
            AppNet.gameNet.send(ms, 47, 5);
        }

        /// <summary>
        /// 请求日常右侧BOSS信息
        /// </summary>
        /// <param name="id"></param>
        public void RequestRightInfo(ushort id)
        {
            MemoryStream ms = new MemoryStream();
            Module_47.write_47_6(ms, id);
            AppNet.gameNet.send(ms, 47, 6);
        }

        //判断是否是召唤BOSS地图
        public bool IsSummonBossMap()
        {
            // True only for map type 6 with subtype 3.
            return MapParser.Instance.MapVo.type == 6 && MapParser.Instance.MapVo.subtype == 3;
        }

    }
}

/*
 * Fills one row of the random-boss list from a PRandomBoss record and ties the row's toggle to the
 * shared BossRandomMode singleton. InitItemData builds the id, start time, reward and state texts
 * and writes them into the child labels. For the row the mode picks as selected, it also loads
 * that boss into the mode and requests its detail panel. Later toggle clicks go through
 * CheckBoxStateChange, which does the same load and request for this row.
 */
using System;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.module.test;

namespace Com.Game.Module.SummonBoss
{
    public class BossLeftItem
    {

        GameObject item;
        UInt16 num;
        string time;
        string reward;
        string state;

        PCustomDataType.PRandomBoss p_ranboss;

        public BossLeftItem(GameObject item, PCustomDataType.PRandomBoss p_ranboss)
        {
            this.item = item;
            this.p_ranboss = p_ranboss;
        }
        /// <summary>
        /// 左侧随机猜BOSS列表项 信息初始化
        /// </summary>
        /// <param name="isAutoUpdate">是否自动跳转到属性关联项 true自动跳转到属性关联项</param>
        public void InitItemData(bool isAutoUpdate)
        {
            num = p_ranboss.id;
            // Hour and minute are zero-padded, so bornHour 9 and bornMin 5 give "09:05" followed
            // by a localized suffix.
            time = string.Format("{0:D2}", p_ranboss.bornHour) + ":" + string.Format("{0:D2}", p_ranboss.bornMin)+LanguageManager.GetWord("BossLeftItem_100");
            // For any state other than 1, a born boss id above zero shows that monster's name;
            // otherwise the reward info is shown. The state-1 case below may overwrite this text.
            if (p_ranboss.bossState != 1)
            {
                if (p_ranboss.bornBoss > 0)
                {
                    SysMonsterVo sVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(p_ranboss.bornBoss);
                    reward = ColorConst.Color2Text("BOSS: " + sVo.name);
                }
                else
                {
                    reward = ColorConst.GreenText(LanguageManager.GetWord("BossLeftItem_200") + p_ranboss.rewardInfo);
                }
            }
            else
            {
                reward = ColorConst.GreenText(LanguageManager.GetWord("BossLeftItem_200") + p_ranboss.rewardInfo);
            }
            switch (p_ranboss.bossState)
            {
                case 1:
                    if (p_ranboss.betRate == 0)
                    {
                        state = ColorConst.GreenText(LanguageManager.GetWord("BossLeftItem_300"));
                    }
                    else
                    {
                        state = ColorConst.Color2Text(LanguageManager.GetWord("BossLeftItem_400"));
                        // A nonzero betRate in state 1 replaces the reward text set above with a
                        // different prefix and color.
                        reward =   ColorConst.Color2Text(LanguageManager.GetWord("BossLeftItem_500")+p_ranboss.rewardInfo);
                    }
                    break;
                case 2:
                    state = ColorConst.GreenText(LanguageManager.GetWord("BossLeftItem_600"));
                    break;
                default:
                    state = ColorConst.RedText(LanguageManager.GetWord("BossLeftItem_700"));
                    break;
            }
            NGUITools.FindInChild<UILabel>(item, "num").text = num.ToString();
            NGUITools.FindInChild<UILabel>(item, "time").text = time;
            NGUITools.FindInChild<UILabel>(item, "reward").text = reward;
            NGUITools.FindInChild<UILabel>(item, "state").text = state;
			//处理选中项
			if (num == Singleton<BossRandomMode>.Instance.SelectedBossId())
			{
				// SelectedBossId prefers the first state-2 boss, then the first state-1 boss with
				// no bet, so only that row is switched on here.
				item.GetComponent<UIToggle>().value = true;
				Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
				Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
			}
			// The handler is attached after the selection step, so from now on switching this row
			// on repeats the same load and request.
			item.GetComponent<UIToggle>().onStateChange = CheckBoxStateChange;
            //登陆自动更新信息
            if (item.GetComponent<UIToggle>().value && isAutoUpdate == true)
            {
                // With auto update, a row whose toggle is on also becomes the mode's id, which
                // RequestBet and RequestReward send. The selection step above does not set it.
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }
        /// <summary>
        /// 选择状态改变时通知其他模块
        /// </summary>
        private void CheckBoxStateChange(bool state)
        {
            // Switching off does nothing here.
            if (state)
            {
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }

        public void updateBetInfo()
        {
        }
    }
}

/*
 * Checks whether the player may fast-fight a copy a given number of times and, if so, sends the
 * request. FastFightJudge stores the copy id, count and button in fields, then tests the VIP
 * level, vigour and the bag count of goods 100002. The first failed test opens a VIP,
 * vigour-purchase or diamond confirm dialog and stops. buyVigourFastFight reruns the checks from
 * those stored fields, so FastFightJudge must run first. The diamond confirm callback calls
 * fastFight directly without rechecking. ResetCopyCount shows a diamond-cost confirm and, on
 * confirm, requests a reset for the copy id it stored in the same shared field.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Module.Guild;
using Confirm = com.game.Public.Confirm;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 扫荡 快速 战斗相关语言处理
    /// </summary>
    public class FastFightHelp : Singleton<FastFightHelp>
    {
        /// <summary>
        /// Kept between calls so buyVigourFastFight and the confirm callbacks can resume with the
        /// same arguments.
        /// </summary>
        private int fightCountTemp;
        private Button curFastFightBtn = null;
        private uint copyId;
        /// <summary>
        /// 快速 战斗
        /// </summary>
        public void FastFightJudge(uint copyId, int fightCount, Button btn = null)
        {
            this.copyId = copyId;
            int needVigour = BaseDataMgr.instance.GetMapVo(copyId).withhold_vigour;
            fightCountTemp = fightCount;
            curFastFightBtn = btn;
            int enoughVipLevel;
            // A count of 0 or below skips both VIP checks.
            if (fightCount == 1)
            {
                enoughVipLevel = BaseDataMgr.instance.GetVIPLowestGrade((int)FunctionId.COPY_SINGLE_FAST_FIGHT);//最低满足单次扫荡功能vip等级
                if (MeVo.instance.vip < enoughVipLevel)
                {
                    VIPControl.Instance.OpenVipConfirm(enoughVipLevel);
                    return;
                }
            }
            if (fightCount > 1)
            {
                enoughVipLevel = BaseDataMgr.instance.GetVIPLowestGrade((int)FunctionId.COPY_NUM_FAST_FIGHT);//最低满足多次扫荡功能vip等级
                if (MeVo.instance.vip < enoughVipLevel)
                {
                    VIPControl.Instance.OpenVipConfirm(enoughVipLevel);
                    return;
                }
            }
            // Vigour is needed per fight, e.g. 6 per fight times 3 fights needs 18.
            if (MeVo.instance.vigour < (needVigour * fightCountTemp))
            {
                RoleControl.Instance.OpenBuyVigourTips(RoleMode.BuyVigourFrom.FAST_FIGHT);
                return;
            }
            if (GoodsMode.Instance.getGoodsCountInBag(100002) < fightCountTemp)
            {
                // Only the shortfall is offered for diamonds, e.g. 5 fights with 2 in the bag asks
                // for 3.
                openDiamSD(fightCountTemp - GoodsMode.Instance.getGoodsCountInBag(100002));
                return;
            }
            fastFight();
        }
        /// <summary>
        /// /-----内部调用
        /// </summary>
        public void buyVigourFastFight()
        {
            // Repeats every check with the stored values, including the vigour test.
            FastFightJudge(copyId, fightCountTemp, curFastFightBtn);
        }
        private void fastFight()
        {
            // WaitingView gets the button only when one was passed in.
            if (curFastFightBtn != null)
            {
                WaitingView.Instance.DelayOpenView(new Button[] { curFastFightBtn });
            }
            // For subtype 1 the current AnimalPrayCount is recorded before the request; otherwise
            // the old count is reset to 0.
            if (BaseDataMgr.instance.GetMapVo(copyId).subtype == 1)//祈福副本
            {
                FastFightView.Instance.oldPrayCount = (short)GuildMode.Instance.AnimalPrayCount;
            }
            else
            {
                FastFightView.Instance.oldPrayCount = 0;
            }
            // fightNum is set before ApplyFastFight is sent.
            CopyPointMode.Instance.fightNum = fightCountTemp;
            CopyPointMode.Instance.ApplyFastFight(copyId, (byte)fightCountTemp);
        }
        private void openDiamSD(int count)
        {
            string goodsName = BaseDataMgr.instance.getGoodsVo(100002).name;
            uint needDiam = BaseDataMgr.instance.GetSysPriceVos(1100).diam[0];

            // Uses only the first price entry, e.g. 10 per item times 3 items is 30.
            int needDiamSum = (int)needDiam * count;
            Confirm.ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), goodsName, needDiamSum),
                "DAMIN_SD", diamSDCallBack, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));

        }
        private void diamSDCallBack()
        {
            // Goes straight to the request and does not repeat the VIP or vigour checks.
            fastFight();
        }
        public void ResetCopyCount(PCustomDataType.PDungeonMapInfo copyPointData)
        {
            if (copyPointData == null)
            {
                return;
            }
            // Overwrites the copy id that the fast-fight path also uses.
            copyId = copyPointData.mapid;
            int resetConsumeCount = (int)copyPointData.resetCount;
            uint[] resetDiamConsume = BaseDataMgr.instance.GetSysPriceVos(1101).diam;

            // The current reset count picks the price, e.g. a count of 0 takes the first entry.
            uint cost = resetDiamConsume[resetConsumeCount];

            string[] param = { MeVo.instance.DiamNeedForVigour.ToString(), "120" };

            Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FastFightView_800") + cost + LanguageManager.GetWord("FastFightView_900"), 
                "RESET_COPY_COUNT", resetCopyCountCallback, LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));

        }
        private void resetCopyCountCallback()
        {
            CopyPointMode.Instance.ResetCopyCount(copyId);
        }
    }
}

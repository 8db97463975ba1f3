/*
 * Shows the end-of-battle result of a duel and leaves the copy after a short countdown or when the
 * close button is pressed. OpenView stores the battle result message. HandleAfterOpenView picks
 * the win or loss background and fills up to three winner and three loser rows. Update runs a
 * five-second countdown and, when it reaches zero, calls ApplyQuitCopy and closes the view.
 */
using com.game.module.test;
using Com.Game.Module.Copy;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelResultView : BaseView<CrossTeamDuelResultView>
    {
        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelResultView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }



        protected override void Init()
        {
            // Closing by hand also quits the copy, the same as when the countdown runs out.
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                this.CloseView();
            };
            slobj = FindChild("bg/sl");
            sbobj = FindChild("bg/sb");
            labQuittime = this.FindInChild<UILabel>("quittime");
        }
        MultiDuelBattleResultMsg_93_8 MultiDuelBattleResult;
        GameObject slobj;
        GameObject sbobj;
        UILabel labQuittime;
        int quitTime;
        float nextTime;
        protected override void HandleAfterOpenView()
        {
            // The countdown restarts at 5 on every opening.
            quitTime = 5;
            // A result of 1 shows the sl background; any other value shows the sb one.
            slobj.SetActive(MultiDuelBattleResult.result == 1);
            sbobj.SetActive(!slobj.activeSelf);
            for (int i = 0; i < 3; ++i)
            {
                // Rows past the list length get null, which hides them in updatePMdResult.
                updatePMdResult(FindChild("winner" + i), (MultiDuelBattleResult.up.Count > i) ? MultiDuelBattleResult.up[i] : null);
                updatePMdResult(FindChild("loser" + i), (MultiDuelBattleResult.down.Count > i) ? MultiDuelBattleResult.down[i] : null);
            }
        }
        void updatePMdResult(GameObject row, PMdResult result)
        {
            if (result == null)
            {
                row.SetActive(false);
                return;
            }
            row.SetActive(true);
            NGUITools.FindInChild<UILabel>(row, "name").text = result.name;
            NGUITools.FindInChild<UILabel>(row, "lvl").text = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv((int)result.lvl);
            NGUITools.FindInChild<UILabel>(row, "kill").text = result.kill.ToString();
            NGUITools.FindInChild<UILabel>(row, "die").text = result.die.ToString();
            // When coinTimes is above 0, the coin amount and the times value go through a
            // formatted word; otherwise only the coin amount is shown.
            if (result.coinTimes > 0)
            {
				NGUITools.FindInChild<UILabel> (row, "num").text = string.Format(LanguageManager.GetWord ("CrossTeamDuelResultView_100"), result.crossCoin, result.coinTimes);
            }
            else
            {
                NGUITools.FindInChild<UILabel>(row, "num").text = result.crossCoin.ToString();
            }
        }
        public void OpenView(MultiDuelBattleResultMsg_93_8 msg)
        {
            MultiDuelBattleResult = msg;
            OpenView();
        }

        public override void Update()
        {
            // Trace: the label shows 5, 4, 3, 2, 1 one second apart; on the next tick quitTime is
            // 0, so the copy is quit and the view closed.
            if (Time.time > nextTime)
            {
                if (quitTime <= 0)
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                    this.CloseView();
                    return;
                }
                nextTime = Time.time + 1;
                labQuittime.text = quitTime + LanguageManager.GetWord ("CrossTeamDuelResultView_200");
                --quitTime;
            }

        }

    }
}

/*
 * Battle-screen node with a button for calling the lover. TryOpen decides for each battle: it
 * opens the view only on a map of type 4 while LoveMode allows the call, and closes it otherwise.
 * While handlers are registered, updates from LoveMode and MeVo recheck whether the button shows.
 * A click hands off to LoveControl.CallLover.
 */
using UnityEngine;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Love;
using com.game.module.battle;
using com.game.vo;

namespace com.game.module.battle
{
    public class CallLoverView : BaseView<CallLoverView>,BattleViewNode
    {
        private Button btnCall;

        protected override void Init()
        {
            btnCall = FindInChild<Button>("btn_call");
            btnCall.onClick = OnCallLoverClick;
            // Shown on Init, but HandleAfterOpenView rechecks it straight away.
            btnCall.SetActive(true);
        }

        protected override void HandleAfterOpenView()
        {
            showCallBtn();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        void OnCallLoverClick(GameObject go)
        {
            Singleton<LoveControl>.Instance.CallLover();
        }

        private void showCallBtn()
        {
            btnCall.SetActive(Singleton<LoveMode>.Instance.CanUseCallLover());
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += this.DataUpdated;
            MeVo.instance.DataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated -= this.DataUpdated;
            MeVo.instance.DataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only LoveMode codes 17 and 12 and MeVo's love-status code refresh the button. Other
            // updates are ignored.
            if (sender == Singleton<LoveMode>.Instance)
            {
                if (code == 17 || code == 12)
                {
                    showCallBtn();
                }
            }
            if (sender == MeVo.instance && code == MeVo.DataLoveStatusUpdata)
            {
                showCallBtn();
            }
        }

        #region BattleViewNode 成员

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.MapVo.type == 4 && Singleton<LoveMode>.Instance.CanUseCallLover())
            {
                OpenView();
                return true;
            }
            else
            {
                // Returns false so the caller knows this node stayed closed.
                CloseView();
                return false;
            }
        }

        #endregion
    }
}

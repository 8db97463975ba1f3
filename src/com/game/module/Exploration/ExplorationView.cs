/*
 * Shows the exploration dungeon screen: three fixed slot views, the entry counter, the refresh
 * price and a refresh button, all drawn from ExplorationMode.data. While open, it subscribes to
 * the mode's updates. It redraws on the info or list codes and pushes sweep rewards into the
 * shared new-items alert on the sweep code. Refresh only sends a request. Closing unsubscribes,
 * and destroying the view also destroys each slot view.
 */
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Utils;
using com.game.utils;
using UnityEngine;
using Proto;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Exploration
{
    public class ExplorationView : BaseView<ExplorationView>
    {
        
        public override string url
        {
            get { return "UI/Exploration/ExplorationView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 40; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        private Button btn_close;
        private Button btn_refresh;
        private UILabel txtPrice;
        private UILabel txtCount;

        private List<ExplorationItemView> copyList;


        protected override void Init()
        {
            // Slot order matters, because updatePanel fills copyList by index from the message's
            // id list.
            copyList = new List<ExplorationItemView>();
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_1")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_2")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_3")));

            btn_close = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_close");
            btn_refresh = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_refresh");
            txtPrice = NGUITools.FindInChild<UILabel>(gameObject, "MianView/jinbi/num");
            txtCount = NGUITools.FindInChild<UILabel>(gameObject, "MianView/count");

            //规则
            FindInChild<Button>("MianView/bg/rule").onPress = delegate { com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null); };
        }
        
        public void updatePanel()
        {
            DungeonExplorationMsg_8_30 msg = Singleton<ExplorationMode>.Instance.data;

            // Nothing is drawn until the first full info has arrived.
            if (msg == null) return;
            
            txtCount.text = msg.enterCounter + "/" + Singleton<ExplorationMode>.Instance.enterCountMax;
            txtPrice.text = msg.price.ToString();

            // The refresh button is disabled once the entry counter reaches the maximum of ten.
            NGUITools.SetButtonEnabled(btn_refresh, msg.enterCounter < Singleton<ExplorationMode>.Instance.enterCountMax);
            
            // There are exactly three slots, so the message may carry at most three ids. Slots
            // beyond the ids keep their previous content.
            for (int i = 0; i < msg.id.Count; i++)
            {
                copyList[i].updateView(msg.id[i]);
            }

            // A pending one-shot updateCallback runs after the first slot's fight button is
            // exposed as guideButton. It is then cleared, so it runs only on the first redraw
            // after it was set.
            guideButton = null;

            if (updateCallback != null)
            {
                guideButton = copyList[0].btnFight;

                updateCallback();
                updateCallback = null;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Subscribes before the first redraw. Button handlers are reassigned on every open.
            Singleton<ExplorationMode>.Instance.dataUpdated += DataUpdated;
            btn_close.onClick = onCloseClick;
            btn_refresh.onClick = onRefreshClick;
            
            updatePanel();
        }
        
        protected override void HandleBeforeCloseView()
        {
            // Unsubscribing on close pairs with the subscription in HandleAfterOpenView, so a
            // closed view is not redrawn by mode updates.
            Singleton<ExplorationMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Both the info code and the list code redraw the whole panel.
            if (code == Singleton<ExplorationMode>.Instance.UPDATE_INFO)
            {
                updatePanel();
            }
            else if (code == Singleton<ExplorationMode>.Instance.UPDATE_LIST)
            {
                updatePanel();
            }
            else if (code == Singleton<ExplorationMode>.Instance.UPDATE_SWEEP)
            {
                showSweepReward();
            }
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private void onRefreshClick(GameObject go)
        {
            // This only sends the request; nothing on screen changes here.
            Singleton<ExplorationMode>.Instance.ApplyExplorationRefresh();
        }



        public override void Destroy()
        {
            // The base teardown runs first, then each slot view is destroyed.
            base.Destroy();
            foreach (ExplorationItemView i in copyList)
            {
                i.destroy();
            }
        }

        private void showSweepReward()
        {
            // Every goods entry of every sweep round is queued, then each extra reward, and
            // addComplete(0) is called once after all of them. Without a sweep message, nothing
            // happens.
            if (Singleton<ExplorationMode>.Instance.SweepMsg != null)
            {
                for (int i = 0; i < Singleton<ExplorationMode>.Instance.SweepMsg.reward.Count; i++)
                {
                    for (int j = 0; j < Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods.Count; j++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods[j].key,
                            Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods[j].val);
                    }
                }
                for (int i = 0; i < Singleton<ExplorationMode>.Instance.SweepMsg.extraReward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[i].key,
                        Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[i].val);
                }
                
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }
        
    }

}

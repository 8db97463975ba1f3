/*
 * Shows up to three attack targets in a window and lets the player refresh that list. Init builds
 * three role item views by cloning the first one into the positions of window/2 and window/3,
 * hides them, and wires the close and refresh buttons. Opening the view asks ZiFuControl for the
 * attack list. When ZiFuMode raises UPDATE_CODE_3, updateView fills the items from zifuAttackInfo,
 * toggles the empty marker, and shows the remaining attack count and the refresh price. Closing
 * calls destroy on every item.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.u3d.bases.loader;
using Object = UnityEngine.Object;
using com.game.module.ResourceFight;
using com.game.Public.Message;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuAttackView : BaseView<ZiFuAttackView>
    {
        UILabel txtCount;
        UILabel txtFreshCost;
        GameObject noneGo;
        Button btnRefresh;
        List<ZiFuRoleItemView> roleList = new List<ZiFuRoleItemView>();


        public override string url
        {
            get { return "UI/ZiFu/ZiFuAttackView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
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
            // Replaces the list from the field initializer, so each Init starts from an empty
            // list.
            roleList = new List<ZiFuRoleItemView>();
            for (int i = 1; i <= 3; i++)
            {
                // The first item wraps the child already placed in the layout, and the other items
                // are copies of it. This means only one row has to exist in the asset.
                if (i == 1)
                {
                    roleList.Add(new ZiFuRoleItemView(FindChild("window/1"), ZifuRoleItemType.attack));
                }
                else
                {
                    // The copy goes under the same parent as item 1. Because the list held i-1
                    // items before this Add, roleList[i - 1] on the next lines is the copy just
                    // added.
                    roleList.Add(new ZiFuRoleItemView(NGUITools.AddChild(roleList[0].gameObject.transform.parent.gameObject, roleList[0].gameObject), ZifuRoleItemType.attack));
                    // The window/2 and window/3 children serve only as position markers for the
                    // copies.
                    roleList[i - 1].gameObject.transform.localPosition = FindChild("window/" + i).transform.localPosition;
                    roleList[i - 1].gameObject.transform.localScale = new Vector3(0.9f, 0.9f);
                }
                // Every item starts hidden. In updateView, rows past the end of the list are
                // hidden again.
                roleList[i - 1].gameObject.SetActive(false);
            }


            FindInChild<Button>("window/btn_close").onClick = delegate { CloseView(); };

            btnRefresh = FindInChild<Button>("window/btn_refresh");
            txtCount = FindInChild<UILabel>("window/count");
            // Both labels stay blank until the first list update arrives.
            txtCount.text = string.Empty;

            txtFreshCost = FindInChild<UILabel>("window/jinbi/num");
            txtFreshCost.text = string.Empty;

            noneGo = FindChild("window/none");
            noneGo.SetActive(false);


            btnRefresh.onClick = onBtnRefreshClick;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ZiFuControl>.Instance.RequestAttackList();
        }

        protected override void HandleBeforeCloseView()
        {
            for (int i = 0; i < roleList.Count; i++)
            {    
                roleList[i].destroy();
            }
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only UPDATE_CODE_3 from ZiFuMode redraws this view; other codes are ignored.
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_3)
                {
                    updateView();
                }
            }
        }

        public void updateView()
        {
            ZifuAttackListMsg_60_8 data = Singleton<ZiFuMode>.Instance.zifuAttackInfo;
            // An empty list shows the none marker. Any entries hide it.
            noneGo.SetActive(data.list.Count <= 0);
            for (int i = 0; i < roleList.Count; i++)
            {
                // Entries map to items by index. With 5 entries, only the first three are shown.
                // With 1 entry, items 2 and 3 are hidden.
                if (i < data.list.Count)
                {
                    roleList[i].updateView(data.list[i], ZifuRoleItemType.none);
                }
                else
                {
                    roleList[i].gameObject.SetActive(false);
                }
            }
            // Shows the attacks still left. For example, attackMax 5 and attackNum 2 give "3".
            txtCount.text = (data.attackMax - data.attackNum).ToString();
            // Reads the first gold value of the SysPriceVo row with id 4402.
            txtFreshCost.text = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysPriceVo>(4402).gold[0].ToString();
        }

        void onBtnRefreshClick(GameObject go)
        {
            // The new list comes back through DataUpdated, not from this call.
            Singleton<ZiFuControl>.Instance.RequestRefreshAttackList();
        }

    }
}

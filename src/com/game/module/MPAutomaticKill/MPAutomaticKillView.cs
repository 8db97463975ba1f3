/*
 * Implements the friend-selection panel that launches an auto-hang dungeon. On open it filters the
 * friend list and grows a pool of MPAKSelectItem rows, cloned from a hidden template, to fit. It
 * then fills or hides each row and shows a placeholder when no friends qualify. Ticking a row
 * calls OnItemSelect, which caps the selection and relabels the OK button. OnOkClick checks for
 * the dungeon item when on a city map, collects the selected role ids and sends them through
 * MPAutomaticKillControl. It then opens a WaitingView, which the 8_52 reply handler closes. Rows
 * stay pooled on the instance and are emptied before close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using com.game.data;
using com.game.manager;
using com.net.interfaces;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using com.game;
using UnityEngine;
using com.game.module.effect;
using com.game.utils;
using Proto;
using PCustomDataType;
using com.u3d.bases.task;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Module.Friend;
using com.game.module.map;
using com.game.module.RoleReborn;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.MPAutomaticKill
{
    /// <summary>
    /// 地下城集结
    /// </summary>
    public class MPAutomaticKillView : BaseView<MPAutomaticKillView>
    {
        public override string url
        {
            get { return "UI/MPAutomaticKill/MPAutomaticKillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// This goods id is checked in the bag on a city map and passed to the get-item guide when
        /// the count is zero.
        /// </summary>
        static uint DUNGEON_ITEM = 100044;

        #region Component
        private Button btnClose;
        private UIGrid playerListGrid;              // 列表Grid
        private UIPanel scollPanel;                 // 滑动区域
        private UIScrollView playerListScrollView;  // 滑动区域
        private List<MPAKSelectItem> memberItemList;         // 列表
        private GameObject playerItemObj;
        private GameObject noneObj;
        private Button btnOk;   // 确定
        #endregion

        #region Init method

        float initClipOffsetY;

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = CloseOnClick;

            playerListGrid = FindInChild<UIGrid>("scrollView/grid");
            playerListScrollView = FindInChild<UIScrollView>("scrollView");
            scollPanel = playerListScrollView.GetComponent<UIPanel>();
            // Re-centres the scroll view whenever the grid repositions its children.
            playerListGrid.onReposition += playerListScrollView.ResetPosition;
            memberItemList = new List<MPAKSelectItem>();
            playerItemObj = NGUITools.FindChild(gameObject, "scrollView/part1");
            // The template stays hidden and is only used as a clone source.
            playerItemObj.SetActive(false);

            noneObj = NGUITools.FindChild(gameObject, "none");
            noneObj.SetActive(false);

            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = OnOkClick;

        }

        #endregion

        #region layout updata

        protected override void HandleAfterOpenView()
        {
            // A null selection sets the starting label: the no-selection text off an auto-hang
            // map, or otherwise the confirm text with the button disabled.
            ChangeOkBtnName(null);

            UpdatePlayerInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            // Emptying the rows hides them so a reopen starts blank, but their toggle values are
            // not reset here.
            for (int j = 0; j < memberItemList.Count; j++)
            {
                memberItemList[j].SetItemInfo(null);
            }
        }
        #endregion

        #region Events

        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        void OnOkClick(GameObject go)
        {
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(DUNGEON_ITEM);
            // The item is only required when launching from a city map, and elsewhere the request
            // is sent without it.
            if (count <= 0 && MapControl.isCityMap)
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(DUNGEON_ITEM);
                return;
            }

            List<ulong> friendIds = new List<ulong>();
            // Hidden rows report IsSelect as false, so only visible ticked rows add ids.
            foreach (var item in memberItemList)
            {
                if (item.IsSelect)
                {
                    friendIds.Add(item.itemInfo.roleId);
                }
            }

            Singleton<MPAutomaticKillControl>.Instance.SendDungeon(friendIds);
            // The WaitingView is tied to btnOk and is closed by the 8_52 reply handler.
            Singleton<WaitingView>.Instance.DelayOpenView(btnOk);
        }

        #endregion

        #region Function

        /// <summary>
        /// Zero-pads to three digits: 7 becomes "007", 42 becomes "042", and 123 stays "123".
        /// </summary>
        string GetName(int i)
        {
            if (i < 10)
            {
                return "00" + i;
            }
            else if (i < 100)
            {
                return "0" + i;
            }
            else
            {
                return i.ToString();
            }
        }
       
        /// <summary>
        /// 刷新队员信息
        /// </summary>
        void UpdatePlayerInfo()
        {
            int itemCount = memberItemList.Count;
            // Keeps friends whose isOnline is 1, and on an auto-hang map also drops friends whose
            // player is already present in the current map.
            List<PCustomDataType.PRelationInfo> lstRelation = Singleton<FriendMode>.Instance.friendsList.FindAll(mb =>
            {               
                //在线且不在同一场景中的玩家   
                if (mb.isOnline != 1)
                {
                    return false;
                }
                // 在同一地图
                if (MapParser.Instance.IsMPAKMap && AppMap.Instance.GetPlayer(mb.roleId.ToString()) != null)
                {
                    return false;
                }

                return true;
            });

            // 创建
            for (int i = 0; i < lstRelation.Count - itemCount; i++)
            {
                GameObject playerRow = GameObject.Instantiate(playerItemObj) as GameObject;
                playerRow.name = "item" + GetName(itemCount + i);
                playerRow.transform.parent = playerListGrid.transform;
                playerRow.transform.localPosition = Vector3.zero;
                playerRow.transform.localScale = Vector3.one;

                // New rows start hidden, and SetItemInfo activates the ones that receive data.
                playerRow.SetActive(false);
                MPAKSelectItem item = new MPAKSelectItem();
                item.Init(playerRow);
                memberItemList.Add(item);
            }

            // 刷新数据
            for (int i = 0; i < memberItemList.Count; i++)
            {
                // Rows past the friend count get null and are hidden but kept for reuse.
                if (i < lstRelation.Count)
                {
                    memberItemList[i].SetItemInfo(lstRelation[i]);
                }
                else
                {
                    memberItemList[i].SetItemInfo(null);
                }
            }

            noneObj.SetActive(lstRelation.Count == 0);

            // Lays out the active rows and, through onReposition, resets the scroll position.
            playerListGrid.Reposition();
        }

        public void OnItemSelect(bool state)
        {
            // Rescans every row because the callback only receives the new state, not the row.
            List<MPAKSelectItem> selectList = memberItemList.FindAll(mb =>
            {
                return mb.IsSelect;
            });
            // Only a tick is checked: a fifth tick makes the count 5 and is undone through
            // UIToggle.current, which keeps the selection at 4 or fewer.
            if (state && selectList != null && selectList.Count > 4)
            {
                MessageManager.ShowError(LanguageManager.GetWord("MPAutomaticKillView_100"));
                UIToggle.current.value = false;
            }

            ChangeOkBtnName(selectList);
        }

        void ChangeOkBtnName(List<MPAKSelectItem> selects)
        {
            // The button is re-enabled first, and only the empty selection on an auto-hang map
            // disables it below.
            btnOk.isEnabled = true;
            // Off an auto-hang map, an empty selection gets its own label and the button stays
            // enabled.
            if (!MapParser.Instance.IsMPAKMap)
            {
                if (selects == null || selects.Count <= 0) // 没有选中
                {
                    btnOk.label.text = LanguageManager.GetWord("MPAutomaticKillView_200");
                    return;
                }
            }
            btnOk.label.text = LanguageManager.GetWord("MPAutomaticKillView_300");
            // Here the label is the confirm text, and an empty selection leaves the button
            // disabled.
            if (selects == null || selects.Count <= 0)
            {
                btnOk.isEnabled = false;
                return;
            }
        }

        #endregion

    }
}

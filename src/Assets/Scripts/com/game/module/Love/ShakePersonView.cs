/*
 * Lists the players found by a shake as a grid of reusable rows, each showing a head icon, VIP
 * mark, name, level and fight points, with buttons to visit that player's zone or send a friend
 * request. OpenView(list) stores the list, closes ShakeView and opens this view. After the view
 * opens, updateInfo reuses existing rows, clones the template row for extra entries and hides rows
 * beyond the list. ShakeItem holds one row's widgets and the role id its buttons act on.
 */
using com.game.module.test;
using com.game.Public.UICommon;

using com.game.vo;
using PCustomDataType;


using System.Collections.Generic;
using com.game.module.Love;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Friend;

using com.game.module.RoleReborn;

using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    class ShakePersonView:BaseView<ShakePersonView>
    {
        private GameObject goTemplate;
        private GameObject goNoItem;
        private UIGrid gridItems;

        /// <summary>
        /// Set only by OpenView(list) before the view opens; updateInfo reads it, so it must not be
        /// null by then.
        /// </summary>
        private List<PZoneShake> list;
        /// <summary>
        /// Kept in the same order as the grid's children: index 0 is the template row registered in
        /// Init and clones are appended, so listItems[i] is the row for list[i].
        /// </summary>
        private List<ShakeItem> listItems = new List<ShakeItem>();

        public override string url
        {
            get { return "UI/Love/ShakePersonView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }
        protected override void Init()
        {

            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            // The first child of items is both the clone template and the first row.
            goTemplate = FindChild("items/0");
            ShakeItem firstItem = new ShakeItem();
            firstItem.Init(goTemplate);
            listItems.Add(firstItem);

            gridItems = FindInChild<UIGrid>("items");
            goNoItem = FindChild("no");
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo();
        }

        private void updateInfo()
        {
            int itemCount = gridItems.transform.childCount;
            int canShowCount = list.Count;

            goNoItem.SetActive(canShowCount == 0);
            // Loops over the larger of row count and entry count. Example: one row and three
            // entries gives three passes, reusing row 0 and cloning rows 1 and 2; three rows and
            // one entry shows row 0 and hides rows 1 and 2.
            int maxCount = itemCount > canShowCount ? itemCount : canShowCount;
            for (int i = 0; i < maxCount; i++)
            {
                if (i + 1 > itemCount)
                {
                    GameObject go = NGUITools.AddChild(gridItems.gameObject, goTemplate);
                    ShakeItem item = new ShakeItem();
                    item.Init(go);
                    item.SetInfo(list[i]);
                    listItems.Add(item);
                }
                else
                {
                    if (i + 1 > canShowCount)
                    {
                        listItems[i].SetActive(false);
                    }
                    else
                    {
                        listItems[i].SetActive(true);
                        listItems[i].SetInfo(list[i]);
                    }
                }
            }
            gridItems.Reposition();
        }

        public override void Clear()
        {
            listItems.Clear();
        }

        public void OpenView(List<PZoneShake> list)
        {
            this.list = list;
            Singleton<ShakeView>.Instance.CloseView();
            base.OpenView();
        }

        /// <summary>
        /// Does nothing, so the view opens with data only through OpenView(list), which calls the
        /// base version directly.
        /// </summary>
        public override void OpenView()
        {
        }
    }
    class ShakeItem 
    {
        private UISprite spHead;
        private UISprite spVip;
        private UILabel labelName;
        private UILabel labelInfo;

        /// <summary>
        /// Both button handlers read this when clicked, so they act on the entry last passed to
        /// SetInfo.
        /// </summary>
        private ulong roleId;
        private string roleName;

        private GameObject go;
        private Button btnSayLove;

        public void Init(GameObject go)
        {
            this.go = go;
            spHead = NGUITools.FindInChild<UISprite>(go, "head");
            spVip = NGUITools.FindInChild<UISprite>(go, "vip");
            labelName = NGUITools.FindInChild<UILabel>(go, "name");
            labelInfo = NGUITools.FindInChild<UILabel>(go, "info");
            NGUITools.FindInChild<Button>(go, "btnZone").onClick = delegate(GameObject o)
            {
                ViewManager.CloseAllView(false, null);
                Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone, roleId);
            };

            btnSayLove = NGUITools.FindInChild<Button>(go, "btnSayLove");
            btnSayLove.onClick = delegate(GameObject o)
            {
                Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);
            };


        }

        public void SetInfo(PZoneShake info)
        {
            roleId = info.roleId;
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);
            spVip.spriteName = UIUtils.GetVipSpriteName(info.vip);
            labelName.text = roleName = info.name;
            labelInfo.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)info.lvl)
                + "   " + LanguageManager.GetWord("ShakePersonView_100") + info.fightPoint;
            // The friend-request button is shown only while MeVo.instance.IsSingleDog is true.
            btnSayLove.SetActive(MeVo.instance.IsSingleDog);

        }

        internal void SetActive(bool value)
        {
            go.SetActive(value);
        }

    }
}

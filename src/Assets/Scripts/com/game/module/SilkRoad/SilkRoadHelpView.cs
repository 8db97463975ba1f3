/*
 * Lets the player pick one unfinished box and one online friend, then ask that friend for help
 * with it. Open stores the PSilkRoads record, and the base opening runs HandleAfterOpenView. That
 * fills up to three box rows and a grid of online friends, cloned from the grid's first child.
 * Toggle callbacks record the chosen box position, read back from the row's name, and the chosen
 * friend's roleId. The help button then sends both through SilkRoadControl.ForHelp, and Clear
 * resets both selections.
 */
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadHelpView:BaseView<SilkRoadHelpView>
    {
        public override string url { get { return "UI/SilkRoad/SilkRoadHelpView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        private PSilkRoads vo;
        private UIGrid gridFriends;
        private GameObject goFriendsTemplate;
        private GameObject items;
        /// <summary>
        /// 0 means no friend is chosen; onHelp refuses to send while it holds.
        /// </summary>
        private ulong friendSelect;
        /// <summary>
        /// -1 means no box is chosen; sbyte allows this marker below every real position.
        /// </summary>
        private sbyte posSelect = -1;

        public override void Clear()
        {
            base.Clear();
            vo = null;
            friendSelect = 0;
            posSelect = -1;
        }

        protected override void Init()
        {
            FindInChild <Button>("btnHelp").onClick = onHelp;

            gridFriends = FindInChild<UIGrid>("friends");
            goFriendsTemplate = FindChild("friends/0");

            items = FindChild("items");
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o) { CloseView(); };
        }

        private void onHelp(GameObject go)
        {
            // Shows a prompt and keeps the view open when either choice is missing.
            if (friendSelect == 0 || posSelect == -1)
            {
                MessageManager.Show(LanguageManager.GetWord("SilkRoadHelpView_100"));
                return;
            }
            // posSelect is not negative here, so the byte cast keeps the position.
            Singleton<SilkRoadControl>.Instance.ForHelp(friendSelect, (byte)posSelect);
            CloseView();
            
        }

        protected override void HandleAfterOpenView()
        {
            setItems();
            setFreinds();
        }

        /// <summary>
        /// Reuses existing grid children, adds template clones when there are more online friends
        /// than children, and hides children beyond the friend count. Example: 2 online friends and
        /// 4 children give max 4, so children 0 and 1 are filled and 2 and 3 are hidden. With 5
        /// friends and 3 children, children 0 to 2 are filled and two clones are added.
        /// </summary>
        private void setFreinds()
        {
            List<PRelationInfo> friendsList = Singleton<FriendMode>.Instance.friendsList;
            List<PRelationInfo> onlineFriends = new List<PRelationInfo>();
            foreach (PRelationInfo info in friendsList)
            {
                // A nonzero isOnline counts as online; offline friends are left out of the grid.
                if (info.isOnline != 0)
                {
                    onlineFriends.Add(info);
                }
            }
            int dataCount = onlineFriends.Count;
            int gridChildeCount=gridFriends.transform.childCount;
            int max=dataCount>gridChildeCount ?dataCount:gridChildeCount;
            
            GameObject go;
            for (int i = 0; i < max; i++)
            {
                if(i+1>dataCount)
                {
                    gridFriends.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if(i+1>gridChildeCount)
                {
                    go=NGUITools.AddChild(gridFriends.gameObject, goFriendsTemplate);
                    setFriendInfo(go, onlineFriends[i]);
                }
                else
                {
                    setFriendInfo(gridFriends.transform.GetChild(i).gameObject, onlineFriends[i]);
                }
            }
        }

        private void setFriendInfo(GameObject go,PRelationInfo info)
        {
            Friend friend = NGUITools.AddMissingComponent<Friend>(go);
            friend.init();
            friend.setInfo(info);
            // Every row shares onFriend, which finds the row that fired through UIToggle.current.
            go.GetComponent<UIToggle>().onStateChange = onFriend;
        }

        private void onFriend(bool state)
        {
            // Only a toggle turning on changes the choice; turning off leaves friendSelect as it
            // was.
            if(state)
            {
                friendSelect = UIToggle.current.gameObject.GetComponent<Friend>().info.roleId;
            }
        }

        /// <summary>
        /// Lists only boxes still short of their required count and not yet helped, packing them
        /// into the first children in order. Any of the first three children left over are hidden.
        /// Example: if only the second and fifth boxes qualify, children 0 and 1 show them and
        /// child 2 is hidden.
        /// </summary>
        private void setItems()
        {
            int chilid = 0;
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                PSilkRoadsBox box = vo.boxes[i];
                if (box.nowNum < box.num && box.isHelp == 0)
                {
                    setItemInfo(items.transform.GetChild(chilid).gameObject, box);
                    chilid++;
                }
            }
            for (int i = chilid; i < 3;i++ )
            {
                items.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        private void setItemInfo(GameObject go, PSilkRoadsBox box)
        {
            go.SetActive(true);
            // The row takes the box position as its name so onItem can parse it back into
            // posSelect.
            go.name = box.pos.ToString();
            go.GetComponent<UIToggle>().onStateChange = onItem;

            ItemContainer icon =NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "icon"));
            icon.initContainer();
            icon.setGoods(box.goodsId);
            icon.setItemCount(box.num);
            icon.updateGoodsSprite();

            string color;
            string name;
            GoodsConst.GetNameColor(box.goodsId, out name, out color);
            // The goods name is tinted with the goods' color; the reward line is the plain name, a
            // multiplication sign and the count.
            NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(color, name);

            GoodsConst.GetNameColor(box.reward.key, out name, out color);
            NGUITools.FindInChild<UILabel>(go, "reward").text = name + "×" + box.reward.val;
        }

        private void onItem(bool state)
        {
            if (state)
            {
                // Parses the name set in setItemInfo back into the box position.
                posSelect = sbyte.Parse(UIToggle.current.gameObject.name);
            }
        }

        internal void Open(PSilkRoads vo)
        {
            // vo must be set before base.OpenView, because HandleAfterOpenView reads it straight
            // away.
            this.vo = vo;
            base.OpenView();
        }

        public override void OpenView()
        {
            //覆盖默认功能
        }
    }
}

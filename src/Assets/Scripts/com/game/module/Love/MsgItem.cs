/*
 * Binds one zone-message row in the love UI to its prefab instance. Assigning GameObject looks up
 * the row's child widgets and wires the delete button and the head click. SetInfo then fills the
 * labels and sprites from a PZoneMessage and stores the message id and sender role id that those
 * click handlers read later. SetMode shows or hides the delete button and shifts the time label to
 * make room for it. GameObject must be assigned before SetInfo or SetMode, because both use the
 * widgets found at assignment.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using UnityEngine;
using com.game.Public.UICommon;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Love
{
    class MsgItem
    {
        /// <summary>
        /// Normal hides the delete button; Del shows it and moves the time label left.
        /// </summary>
        public enum Mode
        {
            Normal,
            Del
        }

        private GameObject gameObject;
        private UISprite spHead;
        private UISprite spVip;
        private UILabel labelName;
        private UILabel labelTime;
        private UILabel labelContent;
        private Button btnDel;
        private ulong roleId;

        public GameObject GameObject
        {
            get { return gameObject; }
            // Each assignment repeats every child lookup and rewires both click handlers on the
            // new object.
            set { gameObject = value; initGo(); }
        }
        public uint id { get; private set; }
        public UILabel LabelContent
        {
            get { return labelContent; }
        }

        private void initGo()
        {
            spHead = NGUITools.FindInChild<UISprite>(GameObject, "head");
            spVip = NGUITools.FindInChild<UISprite>(GameObject, "vip");
            labelName = NGUITools.FindInChild<UILabel>(GameObject, "name");
            labelTime = NGUITools.FindInChild<UILabel>(GameObject, "time");
            labelContent = NGUITools.FindInChild<UILabel>(GameObject, "content");
            btnDel = NGUITools.FindInChild<Button>(GameObject, "btnDel");
            // The lambda reads id when clicked, not when wired, so it always deletes the message
            // from the latest SetInfo.
            btnDel.onClick = (o) =>
            {
                Singleton<LoveControl>.Instance.DelMsg(id);
            };

            NGUITools.FindInChild<UIWidgetContainer>(GameObject, "head").onClick = onHeadClick;
        }

        private void onHeadClick(GameObject go)
        {
            // Every open view is closed first, then the profile opens: the player's own role view
            // if the sender is the local player, otherwise the other player's info view.
            ViewManager.CloseAllView();
            if (MeVo.instance.Id == roleId)
            {
                Singleton<RoleView>.Instance.OpenProView();
            }
            else
            {
                Singleton<OtherInfoView>.Instance.OpenView(roleId);
            }
        }
        internal void SetActive(bool value)
        {
            // Unlike SetInfo and SetMode, these two tolerate a row whose GameObject was never
            // assigned.
            if (GameObject != null)
            {
                GameObject.SetActive(value);
            }
        }
        public bool GetActive()
        {
            return GameObject != null && GameObject.activeInHierarchy;
        }
        internal void SetInfo(PCustomDataType.PZoneMessage msg)
        {
            labelName.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)msg.lvl) + " " + msg.name;
            labelTime.text = TimeUtil.GetTimeYyyymmdd(msg.time);
            // Every newline is stripped from the message text.
            labelContent.text = msg.message.Replace("\n", string.Empty);
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(msg.job);
            spVip.spriteName = UIUtils.GetVipSpriteName(msg.vip);
            this.id = msg.id;
            this.roleId = msg.roleId;
            // Each refill resets the row to Normal mode.
            SetMode(Mode.Normal);
        }

        public void SetMode(Mode mode = Mode.Normal)
        {
            // Only x is changed; y and z keep their current values.
            Vector3 pos = labelTime.transform.localPosition;
            switch (mode)
            {
                case Mode.Normal:
                    pos.x = 233;
                    labelTime.transform.localPosition = pos;
                    btnDel.SetActive(false);
                    break;
                case Mode.Del:
                    // In Del mode the time label sits 30 units further left, at x 203 instead of
                    // 233.
                    pos.x = 203;
                    labelTime.transform.localPosition = pos;
                    btnDel.SetActive(true);
                    break;
            }
        }
    }
}

/*
 * Wraps one row GameObject of the friend-selection list. Init finds the row's labels, sprites,
 * toggle and head button. SetItemInfo fills them from a PRelationInfo, or hides the row when given
 * null. IsSelect reports whether the row is visible and ticked. The row's toggle calls
 * MPAutomaticKillView.OnItemSelect directly, and that method reads IsSelect on every row to
 * enforce the selection cap.
 */
using System.Reflection;
using System.Resources;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using Proto;
using UnityEngine;
using com.game.module.RoleReborn;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.MPAutomaticKill
{
    class MPAKSelectItem
    {
        /// <summary>
        /// This is the cloned row, which MPAutomaticKillView creates and parents under its grid.
        /// </summary>
        public GameObject itemObejct;
        /// <summary>
        /// This is null for an unused row, and OnOkClick reads roleId from it on selected rows.
        /// </summary>
        public PCustomDataType.PRelationInfo itemInfo;

        UILabel labName;    // 名称
        UILabel labFight;   // 战力
        UISprite headIcon;
        Button headButton;
        UISprite yesSprite;     // 是否选择中
        UISprite graySprite;    // 灰态
        UISprite vipSprite;     // VIP
        UILabel summonedLabel;  // 已召唤
        UILabel summoningLabel; // 召唤中

        UIToggle taggle;

        /// <summary>
        /// Must be called before SetItemInfo, because SetItemInfo uses the fields this fills.
        /// </summary>
        public void Init(GameObject itemObj)
        {
            itemObejct = itemObj;
            initView();
        }
        void initView()
        {
            labName = NGUITools.FindInChild<UILabel>(itemObejct, "juese/name");
            labFight = NGUITools.FindInChild<UILabel>(itemObejct, "juese/zhanli");
            headIcon = NGUITools.FindInChild<UISprite>(itemObejct, "juese/touxiang");
            headButton = NGUITools.FindInChild<Button>(itemObejct, "juese/touxiang");
            vipSprite = NGUITools.FindInChild<UISprite>(itemObejct, "juese/vip");
            // Head sprites come from the shared CommonIcon atlas, which is set once per row.
            headIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            yesSprite = NGUITools.FindInChild<UISprite>(itemObejct, "yes2");
            graySprite = NGUITools.FindInChild<UISprite>(itemObejct, "gray");
            summonedLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoned");
            summoningLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoning");

            taggle = itemObejct.GetComponent<UIToggle>();
            // The handler belongs to the view singleton rather than to this row, so it rescans all
            // rows and uses UIToggle.current to find the toggle.
            taggle.onStateChange = Singleton<MPAutomaticKillView>.Instance.OnItemSelect;
            headButton.onClick = HeadOnClick;
        }
        public void SetItemInfo(PCustomDataType.PRelationInfo info)
        {
            itemInfo = info;
            // Null hides the row, and the row stays allocated for reuse by the next refresh.
            if (itemInfo == null)
            {
                itemObejct.SetActive(false);
            }
            else
            {
                // The VIP sprite name is built from the vip number, and the level is drawn by
                // RoleRebornControl into the juese child with a white colour prefix.
                itemObejct.SetActive(true);
                // VIP
                vipSprite.spriteName = "Vip_ch_" + itemInfo.vip;
                // 等级
                Singleton<RoleRebornControl>.Instance.setLvView((int)info.lvl, NGUITools.FindChild(itemObejct, "juese"), "[FFFFFF]");
                // 名字
                labName.text = itemInfo.name;
                // 战力
                labFight.text = itemInfo.fightpoint.ToString();
                // 头像
                headIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);
            }
        }

        void HeadOnClick(GameObject go)
        {
            // Clicking the head of an empty row does nothing.
            if (itemInfo != null)
            {
                Singleton<OtherInfoView>.Instance.OpenView(itemInfo.roleId);
            }
        }

        /// <summary>
        /// Returns false for a destroyed, hidden or toggle-less row, so a hidden row with a ticked
        /// toggle is not counted.
        /// </summary>
        public bool IsSelect
        {
            get
            {
                // Unity's bool conversion also treats a destroyed object as false.
                if (!itemObejct) { return false; }
                if (!itemObejct.activeInHierarchy) { return false; }
                if (!taggle) { return false; }
                return taggle.value;
            }
        }
    }
}

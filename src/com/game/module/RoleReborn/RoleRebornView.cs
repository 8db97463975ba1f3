/*
 * Shows the player's current rebirth stage beside the next one, with attribute bonuses, required
 * level and gold cost, and sends the rebirth request. Init caches the labels and wires the
 * buttons. Opening the view, and each code-1 update from RoleRebornMode, calls updateInfo with the
 * stage that RoleRebornMode derives from the player's level. updateInfo reads the rebirth table
 * rows and fills both attribute columns through setAttr, so the panel stays current only while
 * DataUpdated is subscribed.
 */
using UnityEngine;
using Proto;
using com.net;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.module.Bag;
using com.game.utils;
using Assets.Scripts.com.game.consts;

namespace com.game.module.RoleReborn
{
    class RoleRebornView : BaseView<RoleRebornView>
    {
        /// <summary>
        /// Label arrays are taken from the children of "attrsCur" and "attrsReborn" in child order,
        /// so the index matches the attribute row order in the table.
        /// </summary>
        UILabel[] attrsCur;
        UILabel[] attrsReborn;
        UILabel labelRebornCur;
        UILabel labelRebornNext;
        UILabel labelNeedLv;
        UILabel labelCost;

        public override string url
        {
            get { return @"UI/RoleReborn/RoleRebornView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            base.Init();
            var curParent = FindInChild<Transform>("attrsCur");
            var rebornParent = FindInChild<Transform>("attrsReborn");
            attrsCur = new UILabel[curParent.childCount];
            attrsReborn = new UILabel[rebornParent.childCount];
            // One loop fills both arrays by index, so the reborn parent must have at least as many
            // child labels as the current one.
            for (int i = 0; i < attrsCur.Length; i++)
            {
                attrsCur[i] = curParent.GetChild(i).GetComponent<UILabel>();
                attrsReborn[i] = rebornParent.GetChild(i).GetComponent<UILabel>();
            }
            labelRebornCur = FindInChild<UILabel>("rebornCur");
            labelRebornNext = FindInChild<UILabel>("rebornNext");
            labelNeedLv = FindInChild<UILabel>("needLv");
            labelCost = FindInChild<UILabel>("cost");

            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            FindInChild<Button>("btnReborn").onClick = onReborn;
        }

        private void onReborn(GameObject go)
        {
            // The panel itself is refreshed later, through DataUpdated, when RoleRebornMode
            // reports a change.
            Singleton<RoleRebornControl>.Instance.Reborn();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            updateInfo(Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level));
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Subscribing keeps the view in step with RoleRebornMode while open;
            // CancelUpdateHandler removes it, and a new delegate for the same method and target
            // removes the same entry.
            Singleton<RoleRebornMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<RoleRebornMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<RoleRebornMode>.Instance)
            {
                // Only code 1 from RoleRebornMode redraws; other senders and codes just reach the
                // base handler.
                if (code == 1)
                {
                    updateInfo(Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level));
                }
            }
        }

        private void updateInfo(byte reborn)
        {
            // The stage number is used directly as the table id, so every stage from the current
            // one up to RebornMax needs a row.
            var vo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(reborn);
            setAttr(attrsCur, vo.attr);
            labelRebornCur.text = ColorUtils.GetRoleRebornColorText(reborn);
            // 所需等级
            var strcolor = MeVo.instance.Level >= vo.level ? "[279800]" : "[ff0000]";
            labelNeedLv.text = ColorUtils.GetColorText(strcolor, Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)vo.level));
            // 消耗
            strcolor = MeVo.instance.gold >= vo.gold ? "[279800]" : "[ff0000]";
            labelCost.text = ColorUtils.GetColorText(strcolor, vo.gold.ToString());
            // 下一级属性
            if (Singleton<RoleRebornMode>.Instance.RebornMax <= reborn)
            {
                setAttr(attrsReborn, null);
                labelRebornNext.text = LanguageManager.GetWord("RoleRebornView_100");
            }
            else
            {
                // Example: at stage 3 the row with id 4 fills the right column.
                var nextStageVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(reborn + 1u);
                setAttr(attrsReborn, nextStageVo.attr);
                labelRebornNext.text = ColorUtils.GetRoleRebornColorText((byte)nextStageVo.id);
            }
        }

        /// <summary>
        /// Each attr row is a pair of property id and value. Labels past the row count are hidden:
        /// with 3 rows and 5 labels, the first 3 are shown and the last 2 hidden. Null hides them
        /// all.
        /// </summary>
        private void setAttr(UILabel[] labels, uint[][] attr = null)
        {
            if (attr == null)
            {
                foreach (var item in labels)
                {
                    NGUITools.SetActive(item, false);
                }
            }
            else
            {
                for (int i = 0; i < labels.Length; i++)
                {
                    if (i < attr.Length)
                    {
                        NGUITools.SetActive(labels[i], true);
                        labels[i].text = VoUtils.RoleAttrFormat((PropertyConst)(int)attr[i][0], attr[i][1], true, true, false, "+");
                    }
                    else
                    {
                        NGUITools.SetActive(labels[i], false);
                    }
                }
            }
        }
    }
}

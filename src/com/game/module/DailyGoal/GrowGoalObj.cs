/*
 * Drives one row of the growth-goal list. The constructor finds the row's labels, sprites and
 * buttons and wires the claim and go buttons. Update then loads the task config for the server id,
 * chooses which label and button to show for the task state, and finally fills the reward text,
 * icon and frames. Both click handlers read growGoal, so Update has to run before either button is
 * used. getReward picks the reward item and count for the player's job.
 */
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Waiting;
using com.game.Public.UICommon;
using com.game.Public.Message;
using com.game.manager;
using com.game.consts;
using com.game.vo;
using com.game.data;
namespace com.game.module.DailyGoal
{
    public class GrowGoalObj
    {
        public SysGrowTaskVo growGoal { get; private set; }
        public GameObject item;
        public Button join;
        public Button btnGo;
        private UILabel numLabel;
        private UILabel noLabel;
        private UILabel labName;
        private UILabel labLastDay;
        private UILabel labInfo;
        public float startTime;
        public float endTime;
        private UISprite icon;
        private UISprite pzk;
        private UISprite effect_background;
        private UISprite bgImage;
        public GrowGoalObj(GameObject item)
        {
            this.item = item;

            labName = NGUITools.FindInChild<UILabel>(item, "name");
            labLastDay = NGUITools.FindInChild<UILabel>(item, "lastDay");
            labInfo = NGUITools.FindInChild<UILabel>(item, "info");

            join = NGUITools.FindInChild<Button>(item, "btn_join");
            join.onClick = (obj) =>
            {
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { join });
                Singleton<DailyGoalMode>.Instance.GetGrowReward((uint)growGoal.id);
            };
            join.SetActive(false);
            bgImage = NGUITools.FindInChild<UISprite>(item, "neikuang3");
            btnGo = NGUITools.FindInChild<Button>(item, "btn_go");
            btnGo.onClick = (obj) =>
            {
                // The goal view is closed before the jump target is opened.
                Singleton<DailyGoalView>.Instance.CloseView();
                object jumpParam = null;
                // For task types 14, 15 and 16, the jump receives the second integer parsed from
                // the condition string as its parameter. Other types jump with null.
                if (growGoal.type == 14
                    || growGoal.type == 15
                    || growGoal.type == 16)
                {
                    jumpParam = StringUtils.GetStringToInt(growGoal.condition)[1];
                }
                UIGuideConst.openByUIGuideID(growGoal.jump_ui, jumpParam);
            };
            btnGo.SetActive(false);
            numLabel = NGUITools.FindInChild<UILabel>(item, "numlabel");
            noLabel = NGUITools.FindInChild<UILabel>(item, "noLabel");
            numLabel.SetActive(false);
            numLabel.SetActive(true);
            noLabel.SetActive(false);
            icon = NGUITools.FindInChild<UISprite>(item, "item/icon");
            // The icon always draws from the CommonIcon atlas, and SetRewardLabAndIcon changes
            // only its sprite name.
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            pzk = NGUITools.FindInChild<UISprite>(item, "item/pzk");
            effect_background = NGUITools.FindInChild<UISprite>(item, "item/effect_background");
        }

        /// <summary>
        /// Takes the row as a parameter but also writes the field widgets. It runs at the end of
        /// Update, after the join button's visibility is set, because the background sprite depends
        /// on that visibility.
        /// </summary>
        private void SetRewardLabAndIcon(GameObject item)
        {
            UILabel lab = NGUITools.FindInChild<UILabel>(item, "reward");
            string iconLab = string.Empty;
            // When the reward field's length is 2 or less, no name or frames are set and the icon
            // gets an empty sprite name.
            if(growGoal.reward.Length > 2)
            {
                uint rewardItemId;
                uint rewardCount;
                this.getReward((uint)growGoal.id, out rewardItemId, out rewardCount);
                string name = null;
                // Equipment and goods come from different config tables, so the item id decides
                // which lookup supplies the name, icon and quality colour. The effect background
                // uses the frame name with "1" appended.
                if (GoodsConst.IsEquip(rewardItemId))
                {
                    SysEquipVo equip = BaseDataMgr.instance.getEquipVo(rewardItemId);
                    name = equip.name;
                    iconLab = equip.icon.ToString();
                    pzk.spriteName = UIUtils.getItemFrameNameByColor(equip.color);
                    effect_background.spriteName = UIUtils.getItemFrameNameByColor(equip.color) + "1";
                   
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.getGoodsVo(rewardItemId);
                    name = vo.name;
                    iconLab = vo.icon.ToString();
                    pzk.spriteName = UIUtils.getItemFrameNameByColor(vo.color);
                    effect_background.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";

                }
                lab.text = LanguageManager.GetWord("GrowGoalObj_100") + name + " X " + rewardCount;

            }
            icon.spriteName = iconLab;
            // Rows with a visible claim button get diban07, and all other rows get diban06.
            bgImage.spriteName = join.gameObject.activeSelf ? "diban07" : "diban06";
        }

        //取出奖励物品id和个数
        public void getReward(uint id, out uint itemId, out uint itemNum)
        {
            itemId = 0; itemNum = 0;
            SysGrowTaskVo vo = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>(id);
            int[] reward = StringUtils.GetArrayStringToInt(vo.reward);
            // More than two parsed values are read as one item-count pair per job; otherwise a
            // single pair applies to every job. Example: job 3 gives index (3 - 1) * 2 = 4, so
            // itemId = reward[4] and itemNum = reward[5]. The array must hold at least index + 2
            // values.
            int index = 0;
            if (reward.Length > 2)
            {
                index = index + (MeVo.instance.job - 1) * 2;
            }
            itemId = (uint)reward[index];
            itemNum = (uint)reward[index + 1];
        }
        public void SetActive(bool isActive)
        {
            item.SetActive(isActive);
        }
        public void Update(PCustomDataType.PGrowTask pdg)
        {
            growGoal = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>(pdg.id);
            labInfo.text = growGoal.dec;
            labName.text = growGoal.name;
            labLastDay.SetActive(false);
            // State 0 means in progress. The go button shows only when a jump target is set.
            // Progress reads n/sum when sum is positive; otherwise the no-progress label shows.
            // The row's active state is left unchanged in this branch.
            if (pdg.state == 0)
            {
                join.SetActive(false);
                btnGo.SetActive(growGoal.jump_ui > 0);
                if (pdg.sum > 0)
                {
                    noLabel.SetActive(false);
                    numLabel.SetActive(true);
                    numLabel.text = pdg.n + "/" + pdg.sum;
                }
                else
                {
                    noLabel.SetActive(true);
                    numLabel.SetActive(false);
                }
                // The row name is a state-dependent prefix followed by the task id: 200000 here
                // and 100000 for claimable rows.
                item.name = "200000" + growGoal.id.ToString();
            }
            else if (pdg.state == 1)
            {
                // State 1 means claimable: the row is reactivated and only the claim button shows.
                // Any other state hides the row.
                item.SetActive(true);
                numLabel.SetActive(false);
                noLabel.SetActive(false);
                btnGo.SetActive(false);
                join.SetActive(true);
                item.name = "100000" + growGoal.id.ToString();
            }
            else
            {
                item.SetActive(false);
            }
            SetRewardLabAndIcon(item);
        }
    }

}

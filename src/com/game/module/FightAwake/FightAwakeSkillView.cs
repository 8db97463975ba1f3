/*
 * Shows the four skills of one fight spirit and lets the player upgrade them. OpenView(data)
 * stores the spirit before opening, and HandleAfterOpenView sets the title and builds the skill
 * toggles. Selecting a toggle fills the detail panel with the current and next level and the cost
 * in item 100575. The upgrade button sends the request, going through the auto-buy view first when
 * its toggle is ticked. When the mode reports an upgraded skill for this spirit, the toggles are
 * rebuilt and the selected one is replayed to refresh the details.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.FightAwake
{
    class FightAwakeSkillView : BaseView<FightAwakeSkillView>
    {
        public override string url
        {
            get { return ("UI/FightAwake/FightAwakeSkillView.assetbundle"); }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 0; }
        }

        private UILabel title;

        private UILabel skillName, curLvl, curDesc, nextLvl, nextDesc;

        private Button btn_up;

        private UIToggle auto;
        private UILabel need;
        private UISprite needIcon;

        /// <summary>
        /// itNum and needNum hold the bag count and required count of the upgrade item. curSkillId
        /// is the skill the upgrade button sends.
        /// </summary>
        private int itNum;
        private int needNum;
        private int curSkillId;
        /// <summary>
        /// The last selected toggle, replayed after an upgrade to refresh the detail panel.
        /// </summary>
        private UIToggle curToggle;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            title = FindInChild<UILabel>("bg/title");
            skillName = FindInChild<UILabel>("skillName");
            curLvl = FindInChild<UILabel>("curLvl");
            curDesc = FindInChild<UILabel>("curDesc");

            nextLvl = FindInChild<UILabel>("nextLvl");
            nextDesc = FindInChild<UILabel>("nextDesc");

            btn_up = FindInChild<Button>("btn_up");

            auto = FindInChild<UIToggle>("auto");
            need = FindInChild<UILabel>("need");
            needIcon = FindInChild<UISprite>("need/icon");

            btn_up.onClick = OnSkillUp;
        }

        

        private void OnSkillUp(GameObject go)
        {   
            // With auto-buy ticked, the upgrade request is sent inside the callback given to the
            // auto-buy view for item 100575. auto.value is read again when that callback runs.
            if(auto.value)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(100575, "BuyFightAwakeSkillGoods", false, delegate {
                    Singleton<FightAwakeControl>.Instance.UpgradeSkill(fightSpiritData.fsId, (uint)curSkillId, auto.value);
                }, null);
            }else{
                Singleton<FightAwakeControl>.Instance.UpgradeSkill(fightSpiritData.fsId, (uint)curSkillId, auto.value);
            }
            
        }

        private FightSpiritData fightSpiritData;

        protected override void HandleAfterOpenView()
        {
            // fightSpiritData must be set by OpenView(data) before this runs.
            title.text = fightSpiritData.sysFightAwake.name;

            UpdateSkill(fightSpiritData);

            // Marks the first skill toggle as the one that starts active.
            FindInChild<UIToggle>("skills/0").startsActive = true;
        }

        private void UpdateSkill(FightSpiritData data)
        {
            // Skills entries 1 to 4 are shown in toggles skills/0 to skills/3, so i = 0 shows
            // Skills[1].
            for (int i = 0; i < 4; i ++ )
            {
                SysSkillBaseVo skill = data.Skills[i+1];
                GameObject go = FindChild("skills/" + i);
                // Assigning rather than adding replaces the previous handler, so rebuilding after
                // an upgrade leaves one handler per toggle. Each closure holds its own skill
                // because skill is declared inside the loop.
                go.GetComponent<UIToggle>().onStateChange = delegate(bool s)
                {
                    if(s)
                    {
                        OnSelectSkill(skill);
                    }
                };

                NGUITools.FindInChild<UILabel>(go, "name").text = skill.name;
                NGUITools.FindInChild<UILabel>(go, "lvl").text = "Lv." + skill.skill_lvl;
                UISprite icon = NGUITools.FindInChild<UISprite>(go, "icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                icon.spriteName = skill.icon.ToString();
            }
        }

        private void OnSelectSkill(SysSkillBaseVo skill)
        {
            if (skill == null) return ;

            //保存当前选中的toggle
            if (UIToggle.current != null)
            {
                curToggle = UIToggle.current;
            }
            curSkillId = skill.id;

            skillName.text = skill.name;
            curLvl.text = "Lv." + skill.skill_lvl;
            curDesc.text = skill.desc;

            SysSkillBaseVo nextVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)skill.next);
            // A skill with no next level is at its maximum. In that case the auto toggle, the
            // button and the cost are hidden, and a localized text replaces the next level.
            if (nextVo != null)
            {
                nextLvl.text = "Lv." + nextVo.skill_lvl;
                nextDesc.text = nextVo.desc;

                auto.SetActive(true);
                btn_up.SetActive(true);
                NGUITools.SetActive(need, true);

                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(100575);
                needIcon.SetItemIcon(item.icon);
                itNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100575);
                needNum = skill.point;
                need.text = itNum + "/" + needNum;

                // The cost shows bag count over required points, white when there is enough and
                // red otherwise; for example, 3/5 shows in red.
                need.color = itNum >= needNum ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
            }
            else 
            {
                nextLvl.text = LanguageManager.GetWord("FightAwakeSkillView_100");
                nextDesc.text = null;

                auto.SetActive(false);
                btn_up.SetActive(false);
                NGUITools.SetActive(need, false);
            }

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam += FightAwakeModeUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam -= FightAwakeModeUpdated;
        }

        private void FightAwakeModeUpdated(object sender, int code, object param)
        {
            // The code is checked first because only UPDATE_SKILL carries a single PFightSpirit.
            // UPDATE_FIGHT_SPIRIT_LIST carries a list, on which the cast would throw.
            if (code == FightAwakeMode.UPDATE_SKILL && fightSpiritData.fsId == ((PCustomDataType.PFightSpirit)param).fsId)
            {
                UpdateSkill(fightSpiritData);

                //重置toggle
                if (curToggle != null && curToggle.onStateChange != null)
                {
                    // Calling the rebuilt handler with true reruns OnSelectSkill with the updated
                    // skill for the stored selection, which refreshes its levels and cost.
                    curToggle.onStateChange(true);
                }
            }
        }

        public void OpenView(FightSpiritData data)
        {
            // Stored before opening because HandleAfterOpenView reads it.
            fightSpiritData = data;
            base.OpenView();
        }
    }
}

/*
 * Drives one row of the guard teammate selection list. Init stores the row object, finds its child
 * widgets by path, sets up four trump slots and hooks the fight and head buttons. SetItemInfo
 * hides the row for null or fills it in one of three states: already chosen in GuardSelectView,
 * flag 1, or selectable with the fight button shown. The fight button passes the row's teammate to
 * GuardSelectView.SelectRole, and the head opens OtherInfoView for that role.
 */
namespace Com.Game.Module.GuardShengZong
{
    using Com.Game.Module.Manager;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using Com.Game.Module.Trump;
    using Com.Game.Module.Role;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuardSelectItem
    {
        public GameObject itemObejct;
        private PCustomDataType.PDefendTeammate itemInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labFight;
        private Button btnFight;
        private UISprite headIcon;
        private Button headButton;
        private UISprite yesSprite;
        private UISprite graySprite;
        private UISprite vipSprite;
        private UILabel summonedLabel;
        private UILabel summoningLabel;
        /// <summary>
        /// Trump slots taken from frame/item1 to frame/item4, in that order.
        /// </summary>
        private List<TrumpContainer> trumpObjs;

        public void Init(GameObject itemObj)
        {
            this.itemObejct = itemObj;
            this.initView();
        }

        /// <summary>
        /// Init must run before SetItemInfo, which uses every widget found here; the head sprite
        /// and the head button come from the same child.
        /// </summary>
        private void initView()
        {
            this.labLevel = NGUITools.FindInChild<UILabel>(this.itemObejct, "juese/lv");
            this.labName = NGUITools.FindInChild<UILabel>(this.itemObejct, "juese/name");
            this.labFight = NGUITools.FindInChild<UILabel>(this.itemObejct, "juese/zhanli");
            this.btnFight = NGUITools.FindInChild<Button>(this.itemObejct, "btn_fight");
            this.headIcon = NGUITools.FindInChild<UISprite>(this.itemObejct, "juese/touxiang");
            this.headButton = NGUITools.FindInChild<Button>(this.itemObejct, "juese/touxiang");
            this.vipSprite = NGUITools.FindInChild<UISprite>(this.itemObejct, "juese/vip");
            this.headIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.yesSprite = NGUITools.FindInChild<UISprite>(this.itemObejct, "yes2");
            this.graySprite = NGUITools.FindInChild<UISprite>(this.itemObejct, "gray");
            this.summonedLabel = NGUITools.FindInChild<UILabel>(this.itemObejct, "summoned");
            this.summoningLabel = NGUITools.FindInChild<UILabel>(this.itemObejct, "summoning");
            this.trumpObjs = new List<TrumpContainer>();
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = NGUITools.FindChild(this.itemObejct, "frame/item" + i);
                // Each slot gets a TrumpContainer, which is added if missing, and starts empty.
                TrumpContainer frame = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0f);
                frame.setTrumpVO(null, false);
                this.trumpObjs.Add(frame);
            }
            this.btnFight.onClick = new UIWidgetContainer.VoidDelegate(this.FightOnClick);
            this.headButton.onClick = new UIWidgetContainer.VoidDelegate(this.HeadOnClick);
        }

        public void SetItemInfo(PCustomDataType.PDefendTeammate info)
        {
            this.itemInfo = info;
            if (this.itemInfo == null)
            {
                this.itemObejct.SetActive(false);
            }
            else
            {
                this.itemObejct.SetActive(true);
                // A teammate already chosen shows the summoning label and the tick, while flag 1
                // shows the summoned label greyed out. In both cases the fight button is hidden,
                // so only a row in the third state can be picked.
                if (Singleton<GuardSelectView>.Instance.CheckFighting(info.roleId))
                {
                    NGUITools.SetActive(this.summonedLabel, false);
                    NGUITools.SetActive(this.summoningLabel, true);
                    NGUITools.SetActive(this.yesSprite, true);
                    this.btnFight.gameObject.SetActive(false);
                    NGUITools.SetActive(this.graySprite, false);
                }
                else if (info.flag == 1)
                {
                    NGUITools.SetActive(this.summonedLabel, true);
                    NGUITools.SetActive(this.summoningLabel, false);
                    NGUITools.SetActive(this.yesSprite, false);
                    this.btnFight.gameObject.SetActive(false);
                    NGUITools.SetActive(this.graySprite, true);
                }
                else
                {
                    NGUITools.SetActive(this.summonedLabel, false);
                    NGUITools.SetActive(this.summoningLabel, false);
                    NGUITools.SetActive(this.yesSprite, false);
                    this.btnFight.gameObject.SetActive(true);
                    NGUITools.SetActive(this.graySprite, false);
                }
                // The VIP level is appended to a fixed prefix to pick the sprite name.
                this.vipSprite.spriteName = "Vip_ch_" + this.itemInfo.vip;
                this.labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(this.itemInfo.level);
                this.labName.text = this.itemInfo.name;
                this.labFight.text = this.itemInfo.fightPoint.ToString();
                this.headIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(this.itemInfo.job);
                // All four slots are emptied first, so a reused row keeps no trumps from its
                // previous teammate.
                for (int i = 0; i < this.trumpObjs.Count; i++)
                {
                    this.trumpObjs[i].setTrumpVO(null, true);
                    this.trumpObjs[i].setTipsData(null);
                }
                List<PCustomDataType.PTrumpSetSnapshot> sets = this.itemInfo.trumpList;
                for (int i = 0; i < this.trumpObjs.Count; i++)
                {
                    // Only the first four sets are read. Each set goes to the slot that
                    // GetGroupIndex gives for its group and set, not to slot i, so that index must
                    // lie between 0 and 3.
                    if (sets.Count > i)
                    {
                        PCustomDataType.PTrumpSetSnapshot set = sets[i];
                        int index = LingBaoGroupMode.GetGroupIndex(set.group, set.set);
                        TrumpContainer trumpContainer = this.trumpObjs[index];
                        PCustomDataType.PTrumpSnapshot petInfo = set.petSnapshot;
                        trumpContainer.setTrumpVO(TrumpLogic.CreateTrumpVo(petInfo), true);
                        trumpContainer.setTipsData(set);
                    }
                }
            }
        }

        private void FightOnClick(GameObject go)
        {
            Singleton<GuardSelectView>.Instance.SelectRole(this.itemInfo);
        }

        /// <summary>
        /// Ignored when the row has no teammate.
        /// </summary>
        private void HeadOnClick(GameObject go)
        {
            if (this.itemInfo != null)
            {
                Singleton<OtherInfoView>.Instance.OpenView(this.itemInfo.roleId);
            }
        }
    }
}

/*
 * Lets the player choose a skill book to teach the current trump. OpenView(trumpId) resolves the
 * trump from TrumpMode before the base open. HandleAfterOpenView then resets the right side to its
 * empty add state and draws the head, base skill, learned skills and skill text through
 * TrumpInfoView. Pressing add builds a choice list from bag books that are filtered against the
 * trump. Clicking an entry stores its goods instance id in curSelctbookId and shows the book in
 * the add slot. TrumpMode events refresh currentTrumpVo: code 3 redraws everything, and code 15
 * flags a newly learned skill and redraws only the learned grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Utils;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.manager;

namespace Com.Game.Module.Trump
{
     class TrumpSkillView : BaseView<TrumpSkillView>
    {
        /// <summary>
        /// Public so other views can read it; it is replaced from TrumpMode on every update event
        /// from that sender.
        /// </summary>
        public com.game.vo.TrumpVo currentTrumpVo;
        Button btnAdd;
        Button btnLearn;

        UISprite spAdd;
        ItemContainer addSkillItem;
        UILabel txtDesc;
        UIPanel skillChoicePanel;
        GameObject skillBookItemGo;
        UIScrollView scrollView;
        UIGrid grid;
        /// <summary>
        /// Goods instance id of the book picked in the choice list, parsed from the clicked entry's
        /// name; OnBtnLearnClick sends it.
        /// </summary>
        uint curSelctbookId;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 128;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate
            {
                CloseView();
            };

            FindInChild<Button>("right/btn_rules").onClick = delegate (GameObject go) { com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID); };

            skillChoicePanel = FindInChild<UIPanel>("ChoicePanel");
            scrollView = FindInChild<UIScrollView>("ChoicePanel/window/ScrollView");
            grid = FindInChild<UIGrid>("ChoicePanel/window/ScrollView/Grid");
            // The grid's first child is the template: showSkillChoice reuses existing children by
            // index and clones this one when it runs out.
            skillBookItemGo = FindChild("ChoicePanel/window/ScrollView/Grid/1");
            btnAdd = FindInChild<Button>("right/add");
            //skill book
            FindInChild<Button>("right/btn_books").onClick = delegate (GameObject o) { Singleton<TrumpBooksView>.Instance.OpenView(); };

            btnLearn = FindInChild<Button>("right/btn_learn");
            // The learn button and the understand button below open the same view, with argument 1
            // and 0 respectively.
            btnLearn.onClick = delegate (GameObject o) { Singleton<com.game.module.Trump.TrumpSkillUnderstandView>.Instance.OpenView(1); };


            FindInChild<Button>("right/btn_understand").onClick = delegate (GameObject o)
            {
                Singleton<com.game.module.Trump.TrumpSkillUnderstandView>.Instance.OpenView(0);
            };

            spAdd = FindInChild<UISprite>("right/add/add");
            // The add slot only shows an icon: its tips are off and its collider is disabled, so
            // the slot itself takes no taps.
            addSkillItem = FindChild("right/add/skillicn").AddMissingComponent<ItemContainer>().initContainer();
            addSkillItem.setTipsActive(false);
            addSkillItem.GetComponent<BoxCollider>().enabled = false;


            txtDesc = FindInChild<UILabel>("right/desc2");

            // Tapping the mask closes the choice panel and leaves the current selection as it was.
            NGUITools.FindInChild<UIWidgetContainer>(skillChoicePanel.gameObject, "mask").onClick = delegate (GameObject go)
            {
                skillChoicePanel.gameObject.SetActive(false);
            };

            btnAdd.onClick = delegate (GameObject obj)
            {
                showSkillChoice();
            };

        }

        public void OpenView(uint trumpId)
        {
            // The trump is resolved first so it is in place when the base open proceeds.
            currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
            base.OpenView();
        }

        /// <summary>
        /// Runs on every open and on code 3 updates: it hides the choice list, shows the plus
        /// sprite instead of the slot, and puts the hint text back in NGUI color markup.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            skillChoicePanel.gameObject.SetActive(false);
            NGUITools.SetActive(spAdd, true);
            addSkillItem.SetActive(false);
            txtDesc.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("TrumpSkillView_1200"));

            Singleton<TrumpInfoView>.Instance.setTrumpHeadInfo(FindChild("left/topleft"), currentTrumpVo);
            Singleton<TrumpInfoView>.Instance.setBaseSkill(FindChild("left/baseSkill"), currentTrumpVo);
            Singleton<TrumpInfoView>.Instance.setLearnedSkill(FindChild("right/learnSkill/grid"), currentTrumpVo);
            Singleton<TrumpInfoView>.Instance.setSkillTxt(FindChild("left/scrollview/lab_skilllist"), currentTrumpVo);

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
        }

        void DataHandlerParm(System.Object sender, int code, object param)
        {
            // Events from any sender other than TrumpMode are ignored.
            if (sender != Singleton<TrumpMode>.Instance) return;

            if (code == 15)
            {
                //学习后重算之前已显示过的东西
                currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                // param carries the learned skill id; it is flagged in m_SkillNewList before only
                // the learned-skill grid is redrawn.
                uint key = Convert.ToUInt32(param);
                Singleton<TrumpInfoView>.Instance.m_SkillNewList[key] = true;
                Singleton<TrumpInfoView>.Instance.setLearnedSkill(FindChild("right/learnSkill/grid"), currentTrumpVo);
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // The record is refetched by id for every TrumpMode code; only code 3 also
                // rebuilds the whole view.
                currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                if (code == 3)
                {
                    HandleAfterOpenView();
                }
            }
        }

        void OnBtnPropertyClick(GameObject go)
        {
        }

        void OnBtnLearnClick(GameObject go)
        {
            // Sends the trump id together with the book chosen in onSkillBookClick.
            Singleton<TrumpControl>.Instance.SendLearnSkill(com.game.vo.TrumpVo.long2int(currentTrumpVo.Id), curSelctbookId);
        }

        //技能选择面板
        void showSkillChoice()
        {
            // Every entry is hidden first, so entries left over from a longer earlier list stay
            // hidden.
            skillChoicePanel.gameObject.SetActive(true);
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            // Each item's other field is a comma list whose first value is the id of the skill the
            // book teaches.
            List<PCustomDataType.PGoods> pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Fabao, (byte)3);

            GameObject itemGo;
            com.game.data.SysItemVo itemVo;
            com.game.data.SysSkillBaseVo skillBaseVo;
            // Counts only books that pass every filter, so children fill densely from 0; for books
            // A, B and C with B already learned, A goes to child 0 and C to child 1.
            int index = -1;
            for (int i = 0; i < pGoods.Count; i++)
            {
                itemVo = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(pGoods[i].goodsId);
                // Books whose skill the trump already has are skipped, and so are books whose lvl
                // is above the trump's Level; a level 10 trump skips a lvl 20 book.
                skillBaseVo = BaseDataMgr.instance.GetDataById<com.game.data.SysSkillBaseVo>(uint.Parse(com.game.utils.StringUtils.GetValueListFromString(itemVo.other, ',')[0]));

                //检测书籍是否可用
                if (currentTrumpVo.pTrump.gotSkills.Contains(uint.Parse(com.game.utils.StringUtils.GetValueListFromString(itemVo.other, ',')[0])))
                    continue;

                //等级不够
                if (currentTrumpVo.Level < itemVo.lvl)
                    continue;

                //检测修炼书籍是否与类型相符
                if (currentTrumpVo.AttType == AttType.phy && skillBaseVo.key == 19) continue;
                // Together with the check above, phy trumps skip books with skill key 19 and mag
                // trumps skip key 18; other AttType values keep both.
                if (currentTrumpVo.AttType == AttType.mag && skillBaseVo.key == 18) continue;

                index++;

                if (grid.transform.childCount > index) itemGo = grid.transform.GetChild(index).gameObject;
                else itemGo = NGUITools.AddChild(grid.gameObject, skillBookItemGo);

                // The name holds the goods instance id, which onSkillBookClick parses back with
                // uint.Parse, so it must stay a plain number.
                itemGo.name = pGoods[i].id.ToString();
                itemGo.SetActive(true);

                itemGo.GetComponent<Button>().onClick = onSkillBookClick;

                ItemContainer container = NGUITools.FindChild(itemGo, "ic").AddMissingComponent<ItemContainer>().initContainer();
                container.setGoods(pGoods[i].goodsId, pGoods[i].id);
                container.updateGoodsSprite();

                NGUITools.FindInChild<UILabel>(itemGo, "name").text = com.game.utils.ColorUtils.GetGoodsColorName(itemVo);
            }
            // The layout and scroll position are reset after all entries are placed.
            grid.Reposition();
            scrollView.ResetPosition();
        }


        void onSkillBookClick(GameObject go)
        {
            // Picking a book closes the list straight away.
            skillChoicePanel.gameObject.SetActive(false);

            curSelctbookId = uint.Parse(go.name);
            PCustomDataType.PGoods pGood = Singleton<GoodsMode>.Instance.GetPGoodsById(curSelctbookId);
            pGood.count = 1;
            com.game.data.SysItemVo itemVo = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(pGood.goodsId);

            // The slot replaces the plus sprite, and txtDesc switches from the hint to the book's
            // colored name.
            addSkillItem.SetActive(true);
            addSkillItem.setGoods(pGood.goodsId, curSelctbookId);
            addSkillItem.updateGoodsSprite();

            NGUITools.SetActive(spAdd, false);

            txtDesc.text = com.game.utils.ColorUtils.GetGoodsColorName(itemVo);
        }
    }
}

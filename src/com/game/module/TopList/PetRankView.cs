/*
 * Shows a pet ranking page: ranked rows on the right and, on the left, the selected pet's model,
 * attribute icon and level-prefixed name. TopListView drives it through SetRank, which fills or
 * reuses rows and selects row 0 when the ranking type changes. Selecting a row builds a TrumpVo
 * from the entry's first trump and loads its model through PetDisplay. onTrumpModelLoadBack keeps
 * only the result of the latest request, and setModel places it in the view. Name clicks open the
 * owner's info view, the show button opens the pet in TrumpOperationView, and both close the top
 * list.
 */
using com.game.Public.Confirm;
using Proto;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Chat;
using UnityEngine;
using System.Linq;
using System;
using com.game;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.consts;
using System.Collections.Generic;
using com.game.sound;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.manager;
using com.game.data;
using PCustomDataType;

namespace Com.Game.Module.TopList
{
    class PetRankView : BaseView<PetRankView>
    {
        /// <summary>
        /// Row objects cloned from the template. Row i carries the four-digit name of i, which
        /// OnRoleRankInfoClick and onNameClick parse back into an index of RankMsg.info.
        /// </summary>
        List<GameObject> rankInfoList;
        #region vars
        //右上自己的排名信息
        GameObject self;
        GameObject selected;
        /// <summary>
        /// Index of the highlighted entry, read by ShowProperty.
        /// </summary>
        int selectedPos;

        GameObject left;
        GameObject role;
        SpinWithMouse spin;
        //右边排名列表
        GameObject rightObj;
        GameObject itemMode;
        GameObject addMore;
        UIGrid grid;
        UIScrollView scrollView;

        /// <summary>
        /// Entry shown on the left. SetSelectedRoleInfo compares against it to avoid reloading the
        /// same pet model.
        /// </summary>
        PCustomDataType.PRank currentPRank;

        UILabel name;
        UILabel zhanli;
        UILabel timeLabel;

        /// <summary>
        /// Type of the last message, 0 after Init; a different type in SetRank resets the list.
        /// </summary>
        ushort type;
        /// <summary>
        /// Set by the first non-empty message so the scroll position is reset only once.
        /// </summary>
        bool init;
        GameObject property;
        GameObject zizhiTips;
        /// <summary>
        /// Message behind the current rows; all click handlers index its info list.
        /// </summary>
        Proto.RankInfoMsg_20_1 RankMsg;
        /// <summary>
        /// Pet model on display; loadTrumpModel disposes and clears it before each new load.
        /// </summary>
        PetDisplay petDisplay;
        /// <summary>
        /// TrumpVo of the most recent load request. onTrumpModelLoadBack disposes models built for
        /// any other vo.
        /// </summary>
        TrumpVo loadingTrumpVo;
        #endregion
        readonly int RankNum = 10;

        /// <summary>
        /// Set by a type change in SetRank and cleared once row 0 has been selected.
        /// </summary>
        bool isNew;
        public PetRankView()
        {
        }
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer;}}

        /// <summary>
        /// Finds children by path and hides the row template, left panel, highlight and property
        /// panel until data arrives. The "z" child forwards clicks to TopListView.AddMore. The
        /// tipstalent object is given to TrumpSkillTips and moved to the TopUI layer.
        /// </summary>
        protected override void Init()
        {
            init = false;
            type = 0;

            rankInfoList = new List<GameObject>();
            grid = this.FindInChild<UIGrid>("right/container/oncenter");
            scrollView = this.FindInChild<UIScrollView>("right/container");
            itemMode = this.FindChild("right/container/oncenter/0");
            itemMode.SetActive(false);
            addMore = this.FindChild("right/container/oncenter/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            self = this.FindChild("right/self");

            left = this.FindChild("left");
            left.SetActive(false);
            selected = this.FindChild("right/select");
            selected.SetActive(false);
            rightObj = this.FindChild("right");
            name = this.FindInChild<UILabel>("left/name");
            zhanli = this.FindInChild<UILabel>("left/zl");
            timeLabel = this.FindInChild<UILabel>("right/Time");

            spin = this.FindInChild<SpinWithMouse>("left/modelbg");

            zizhiTips = this.FindChild("property/zizhiTips");
            property = this.FindChild("property");
            property.SetActive(false);
            var btnShow = this.FindInChild<Button>("left/btn_show");
            btnShow.onClick = ShowProperty;

            GameObject go = this.FindChild("tipstalent");
            TrumpSkillTips.Instance.init(go);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
        }
        private void ShowProperty(GameObject obj)
        {
            // Builds a TrumpVo from the highlighted entry's first trump and its first role's
            // userid. The vo is shown as another player's pet, and then the top list closes.
            TrumpVo pet = TrumpLogic.CreateTrumpVo(RankMsg.info[selectedPos].trump[0], (RankMsg.info[selectedPos].role[0]).userid);
            Singleton<TrumpOperationView>.Instance.ShowOtherPet(pet);
            Singleton<TopListView>.Instance.CloseView();
        }
        private void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }
        /// <summary>
        /// Entry i fills row i. A row is cloned from the template only when the list is too short,
        /// so earlier rows are reused. No row is removed here. Rows left over from a longer earlier
        /// message are hidden only on a type change, by disableAllRankInfo. Reposition runs after
        /// all rows are filled.
        /// </summary>
        private void SetRankInfo(ushort type, RankInfoMsg_20_1 msg)
        {
            List<PRank> ranks = msg.info;
            for (int i = 0, count = ranks.Count; i < count; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[i], ranks[i], i);
            }
            grid.Reposition();
            setSelfRankInfo(msg);
            // With isKaifuData set the time label is cleared; otherwise it shows the server time
            // through the PetRankView_300 format.
            if (Singleton<TopListView>.Instance.isKaifuData)
            {
                timeLabel.text = string.Empty;
            }
            else
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("PetRankView_300"), TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp));
            }
        }

        private void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {
            // A pos of 0 means the player has no place, shown with the out-of-rank text.
            if (msg.pos != 0)
            {
                self.FindInChild<UILabel>("numvalue").text = msg.pos.ToString();
            }
            else
            {
                self.FindInChild<UILabel>("numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
            }
        }

        private void setSingleRankInfo(GameObject rankRow, PRank rank, int index)
        {
            // Only the entry's first trump and first role are read. The pet's own name is used
            // unless it is null or empty, in which case the SysTrumpVo name is used; GetPetName
            // also gets the quality as an int.
            PTrump pTrump = rank.trump[0];
            SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(pTrump.trumpId);
            UILabel name = rankRow.FindInChild<UILabel>("name");
            name.text = "[u]" + rank.role[0].name + "[-]";
            name.ResizeCollider();
            name.GetComponent<UIWidgetContainer>().onClick = onNameClick;

            UILabel petName = rankRow.FindInChild<UILabel>("petName");
            petName.text = TrumpLogic.GetPetName((int)pTrump.quality, string.IsNullOrEmpty(pTrump.name) ? sysTrump.name : pTrump.name);

            UILabel zhanli = rankRow.FindInChild<UILabel>("zhanli");
            // The value column shows fightPoint as a plain number, with no formatting.
            zhanli.text = pTrump.fightPoint.ToString();

            UILabel numLabel = rankRow.FindInChild<UILabel>("num");

            UISprite sp = rankRow.FindInChild<UISprite>("background");
            UISprite bg = rankRow.FindInChild<UISprite>("bg");

            // Places 1 to 3 (index 0 to 2) show a rank sprite, named only while the sprite is
            // inactive and has no children. Higher places show index + 1 in the number label:
            // index 9 shows "10".
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    if (!sp.gameObject.activeSelf)
                    {
                        if (sp.gameObject.gameObject.transform.childCount == 0)
                        {
                            sp.spriteName = com.game.Public.UICommon.UIUtils.GetRankSpriteName(System.Convert.ToByte(index + 1));
                            NGUITools.SetActive(sp, true);
                        }
                    }
                    NGUITools.SetActive(numLabel, false);
                    break;
                default:
                    numLabel.text = (index + 1).ToString();
                    NGUITools.SetActive(numLabel, true);
                    NGUITools.SetActive(sp, false);
                    break;
            }

            rankRow.SetActive(true);
            // The player's own row is drawn in Color1 on liebiaodi3; other rows use Color2 on
            // backgrounds that alternate by index parity.
            if (rank.role[0].userid == MeVo.instance.Id)
            {
                name.color = ColorConst.Color1_color;
                numLabel.color = ColorConst.Color1_color;
                zhanli.color = ColorConst.Color1_color;
                bg.spriteName = "liebiaodi3";
            }
            else
            {
                name.color = ColorConst.Color2_color;
                numLabel.color = ColorConst.Color2_color;
                zhanli.color = ColorConst.Color2_color;

                bg.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }

        private void onNameClick(GameObject go)
        {
            // The clicked label's parent is the row, and its name gives the index into
            // RankMsg.info.
            int index = int.Parse(go.transform.parent.name);
            PRank pr = RankMsg.info[index];
            Singleton<Role.OtherInfoView>.Instance.OpenView((pr.role[0]).userid);
            Singleton<TopListView>.Instance.CloseView();
        }
        /// <summary>
        /// Resets the scroll and hides all rows, keeping them for reuse.
        /// </summary>
        private void disableAllRankInfo()
        {
            scrollView.ResetPosition();
            foreach (GameObject go in rankInfoList)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Moves the highlight under the chosen row at its origin, records the index, then
        /// refreshes the left panel.
        /// </summary>
        private void SetSelectedPos(int pos)
        {
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }

        /// <summary>
        /// Does nothing new when the entry equals currentPRank. Otherwise the icon comes from the
        /// table entry's type, and the name is built as "Lv." + level + " " + name before
        /// GetPetName: level 7 gives "Lv.7 " followed by the pet name. A fresh TrumpVo is then
        /// passed to loadTrumpModel.
        /// </summary>
        private void SetSelectedRoleInfo(int pos)
        {
            PRank pr = RankMsg.info[pos];
            if (currentPRank != pr)
            {
                PTrump pTrump = pr.trump[0];
                uint id = pTrump.trumpId;
                SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(id);
                this.FindInChild<UISprite>("left/top/icon").spriteName = UIUtils.GetAttTypeImageName(sysTrump.type);
                UILabel name = this.FindInChild<UILabel>("left/top/name");
                string petName = TrumpLogic.GetPetName((int)pTrump.quality, "Lv." + pTrump.level + " " + (string.IsNullOrEmpty(pTrump.name) ? sysTrump.name : pTrump.name));
                name.text = petName;
                TrumpVo trumpModelVo = TrumpLogic.CreateTrumpVo(pTrump);
                loadTrumpModel(trumpModelVo);
            }
            currentPRank = pr;
        }

        private void showPetSkill(TrumpVo trump)
        {
            List<GameObject> goSkillList = new List<GameObject>();
            for (int i = 1; i <= 4; i++)
            {
                goSkillList.Add(this.FindChild("left/jineng/" + i));
                this.FindInChild<Button>("left/jineng/" + i).onPress = (go, value) => onPetSkillPress(go, value, trump);
            }
            UISprite sp;
            List<TrumpNormalSkillVo> normalSkillInfo = trump.normalSkillList;
            for (int i = 0; i < goSkillList.Count; i++)
            {
                sp = goSkillList[i].FindInChild<UISprite>("icon");
                UILabel LabelLock = goSkillList[i].FindInChild<UILabel>("Label");
                if (i == 0)
                {
                    SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(trump.talentSkill);
                    sp.SetItemIcon(skillVo.icon);
                    LabelLock.SetActive(false);
                }
                else if (i <= normalSkillInfo.Count && normalSkillInfo[i - 1].isOpen)
                {
                    sp.SetItemIcon(normalSkillInfo[i - 1].skillInfo.icon);
                    LabelLock.SetActive(false);
                }
                else
                {
                    sp.spriteName = string.Empty;
                    LabelLock.SetActive(true);

                }
            }
        }
        private void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (trumpModelVo == null) return;
            if (value)
            {
                int pos = int.Parse(go.name) - 1;
                if (pos >= 1)
                {
                    if (trumpModelVo.normalSkillList[pos - 1].isOpen)
                    {
                        TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[pos - 1], pos, -60 + pos * 45, -100);
                    }
                }
                else
                {
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60 + pos * 55, -100);
                }
            }
            else
            {
                TrumpSkillTips.Instance.CloseView();
            }
        }
        /// <summary>
        /// Disposes the shown model at once, records the request in loadingTrumpVo and sets the
        /// vo's load callback before CreatePet, so the result returns to onTrumpModelLoadBack.
        /// </summary>
        private void loadTrumpModel(TrumpVo trumpModelVo)
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            loadingTrumpVo = trumpModelVo;
            trumpModelVo.ModelLoadCallBack = onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Only the first model of the latest request that arrives after loadTrumpModel cleared
            // petDisplay is kept. Models of earlier requests are disposed.
            PetDisplay loaded = (PetDisplay)go;
            if (loaded.GetVo() != loadingTrumpVo)
            {
                loaded.Dispose();
                return;
            }
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }
        /// <summary>
        /// Places the model under the container at its origin, sets its yaw from show_angle and its
        /// uniform scale to model_radio times ModelDisplayScale: a model_radio of 1.5 with a scale
        /// constant of 0.8 gives 1.2 on each axis. The spin control turns the model's first child
        /// at speed 3; the model goes to the Mode layer and its collider is turned off.
        /// </summary>
        private void setModel()
        {
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3f;
            TrumpVo trumpModelVo = (TrumpVo)petDisplay.GetVo();
            float scaleConst = TrumpView.ModelDisplayScale(trumpModelVo.trumpId);
            petDisplay.GoBase.transform.parent = FindChild("left/modelbg/modelContianer").transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio * scaleConst, trumpModelVo.SysTrump.model_radio * scaleConst, trumpModelVo.SysTrump.model_radio * scaleConst);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        private void OnRoleRankInfoClick(GameObject obj)
        {
            // Row names hold the four-digit index set in SetRankInfo.
            int index = int.Parse(obj.name);
            SetSelectedPos(index);
        }

        /// <summary>
        /// Called by TopListView. A new type hides all rows and marks the list as new. A null
        /// message hides the add-more row, calls TopListView.AddMore and opens the waiting view.
        /// Otherwise the add-more row shows while page &lt; pageSum, e.g. page 2 of 4 but not page
        /// 4 of 4, and the panels are shown before the rows are filled.
        /// </summary>
        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }
            this.RankMsg = msg;
            this.type = type;

            if (RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<Waiting.WaitingView>.Instance.OpenView();
            }
            else
            {
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);
                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                SetRankInfo(type, RankMsg);

                //第一次进入，强制选中第一个
                if (RankMsg.info.Count > 0)
                {
                    // Row 0 is selected only for a new type, so further messages of the same type
                    // keep the selection.
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }
                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else
                {
                    // With no entries both panels and the highlight are hidden and TopListView's
                    // empty-state object is shown.
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
        }
    }
}

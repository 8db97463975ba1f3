/*
 * Drives the soul screen: the bag grid, the eight role holes, the soul-monster row, the counters
 * and a 3D model of the player. HandleAfterOpenView builds the hole ring and monster row, loads
 * the model and refreshes everything through UpdateAll. After that, SoulMode events (registered in
 * RegisterUpdateHandler) redraw only the part named by the update code or repository. Button
 * handlers check bag space and crystal counts locally, then send requests through SoulControl and
 * block the button with WaitingView until the server answers. The one-key eat works out its
 * candidate and expected experience on the client, then asks the player to confirm before sending.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;

using UnityEngine;

namespace Com.Game.Module.Soul
{
    public class SoulView : BaseView<SoulView>
    {
        /// <summary>
        /// Three auto-eat options, in the order GetAutoeatType numbers them 1 to 3.
        /// </summary>
        string[] autoEatTypes = new string[] { LanguageManager.GetWord("SoulView_1100"), LanguageManager.GetWord("SoulView_1200"), LanguageManager.GetWord("SoulView_1300") };

        RoleDisplay RoleModel;
        private Transform modelContianer;
        /// <summary>
        /// curPage is 1-based; maxPage fixes how many bag pages there are, and perPgae is the
        /// number of bag cells per page.
        /// </summary>
        private int curPage = 1,
            maxPage = 15,
            perPgae = 10;
        private UISprite modelRQBg;
        private UIGrid bagGrid,
            lockGrid;
        private Transform roleHoleParent;
        private byte autEatType = 0;

        private GameObject eatTypeView;
        private Button btn_eattypeSelect, btn_eattypeClose;
        private UIToggle togAutoEat;
        private UIGrid eattypeGrid;
        private UILabel labEattype;
        private UILabel txtBreakSoul,
            txtCostItemCount,
            txtFightPoint;
        public Button btnEat,
            btnOneKeyGet,
            btnGet,
            btnCatch,
            btnExchange;

        /// <summary>
        /// Built once by BuildSoulMonsterListUI and set back to null by Clear, which forces a
        /// rebuild on the next open.
        /// </summary>
        private List<SoulMonsterItem> soulMonsterList;

        /// <summary>
        /// The highlighted soul monster chosen by updateSoulMonsterList; onBtnGetClick reads its
        /// cost.
        /// </summary>
        private SoulMonsterItem curSoulMonster;
        /// <summary>
        /// One-shot callback run after the next bag update, then cleared.
        /// </summary>
        public Action GuideFunc = null;

        private Button pageLeft,
            pageRight;
        private UILabel pageLabel;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        public override ViewType viewType { get { return ViewType.CityView; } }

        public override int panelID { get { return 177; } }

        public override bool isDestroy { get { return false; } }
        /// <summary>
        /// Drops the guide callback, the model and the monster list so the next open starts fresh.
        /// </summary>
        public override void Clear()             
        {
            GuideFunc = null;
            destoryModel();
            soulMonsterList = null;
          base.Clear();
        }

        /// <summary>
        /// Looks up the widgets and wires the buttons. It also builds one auto-eat option per entry
        /// in autoEatTypes from the hidden template cell "0".
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("left/rules").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            modelContianer = FindInChild<Transform>("left/modeParent");
            modelRQBg = FindInChild<UISprite>("left/modeParent/rolebackground");
            txtBreakSoul = FindInChild<UILabel>("left/count");
            txtCostItemCount = FindInChild<UILabel>("left/curentOwn/count");
            txtFightPoint = FindInChild<UILabel>("left/fight");

            UISprite itemIcon = FindInChild<UISprite>("left/curentOwn/icon");
            itemIcon.SetItemIcon(BaseDataMgr.instance.getGoodsVo(900032).icon);

            FindInChild<UILabel>("right/capture/cost").text = Singleton<SoulMode>.Instance.CatchCost + "";
            roleHoleParent = FindInChild<Transform>("left/role");
            bagGrid = FindInChild<UIGrid>("right/Grid");

            btnEat = FindInChild<Button>("right/btn_eat");
            btnOneKeyGet = FindInChild<Button>("right/btn_getSoul_onekey");
            btnGet = FindInChild<Button>("right/btn_getSoul");
            btnCatch = FindInChild<Button>("right/capture/btn");
            btnExchange = FindInChild<Button>("left/btn_duihuan");

            btnEat.onClick = onOnekeyEat;
            btnOneKeyGet.onClick = onOnekeyGet;
            btnGet.onClick = onBtnGetClick;
            btnCatch.onClick = onBtnCatchClick;
            btnExchange.onClick = (go) => { SoulExchangeView.Instance.OpenView(); };

            eatTypeView = FindChild("right/eatypeview");
            btn_eattypeSelect = FindInChild<Button>("right/btn_eatype");
            labEattype = FindInChild<UILabel>("right/btn_eatype/label");
            btn_eattypeClose = FindInChild<Button>("right/eatypeview/btn_close");
            togAutoEat = FindInChild<UIToggle>("right/ckb_auto_eat");

            togAutoEat.value = false;

            eatTypeView.SetActive(false);

            btn_eattypeSelect.onClick = (go) =>
            {
                eatTypeView.SetActive(true);
            };
            btn_eattypeClose.onClick = (go) =>
            {
                eatTypeView.SetActive(false);
            };
            eattypeGrid = FindInChild<UIGrid>("right/eatypeview/list/grid");
            GameObject cell = FindChild("right/eatypeview/list/grid/0");
            cell.SetActive(false);

            // Each option is named by its index so selectEatType can parse the name back into that
            // index.
            for (int i = 0; i < autoEatTypes.Length; i++)
            {
                GameObject optionCell = NGUITools.AddChild(eattypeGrid.gameObject, cell);
                optionCell.SetActive(true);
                optionCell.name = i.ToString();
                NGUITools.FindInChild<UILabel>(optionCell, "Label").text = autoEatTypes[i];
                optionCell.GetComponent<UIWidgetContainer>().onClick = selectEatType;
            }
            eattypeGrid.Reposition();
            labEattype.text = autoEatTypes[0];
            pageLabel = FindInChild<UILabel>("right/page/pageNum");
            pageLeft = FindInChild<Button>("right/page/btnLeft");
            pageRight = FindInChild<Button>("right/page/btnRight");
            pageLeft.onClick = pageRight.onClick = onClickPageButton;
        }

        private void onClickPageButton(GameObject go)
        {
            // Paging wraps around: left from page 1 goes to maxPage (15), and right from 15 goes
            // back to 1.
            int newPage = curPage;
            if (go == pageLeft.gameObject)
            {
                newPage--;
            }
            else
            {
                newPage++;
            }
            if (newPage <= 0)
            {
                newPage = maxPage;//防止0页或者负数页码
            }
            else if (newPage > maxPage)
            {
                newPage = 1;
            }
            // Redraws only when the page actually changed.
            if (newPage != curPage)
            {
                curPage = newPage;
                updateBagSoulList();
            }
        }

        /// <summary>
        /// Only changes the label; GetAutoeatType reads the choice back from that label text.
        /// </summary>
        private void selectEatType(GameObject obj)
        {
            eatTypeView.SetActive(false);
            labEattype.text = autoEatTypes[int.Parse(obj.name)];
        }

        /// <summary>
        /// Returns 0 when auto-eat is off. Otherwise it returns the 1-based position of the label
        /// text in autoEatTypes, e.g. 2 for the second option, and 0 if the text matches none of
        /// them.
        /// </summary>
        private byte GetAutoeatType()
        {
            byte type = 0;
            if (togAutoEat.value)
            {
                for( int i=0; i < autoEatTypes.Length; i++)
                {
                    if (autoEatTypes[i] == labEattype.text)
                    {
                        type = (byte)(i+1);
                        break;
                    }
                }
            }
            return type;
        }

        /// <summary>
        /// The model and the hole ring are built before UpdateAll because updateRoleSoulList fills
        /// the hole children.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetLayer(FindChild("DragPanel"), LayerMask.NameToLayer("TopUI"));

            loadRoleMode();

            BuildRoleHolesUI();

            BuildSoulMonsterListUI();
            UpdateAll();
        }

        /// <summary>
        /// Redraws every part from SoulMode's current data, then sends request1(0) to the server.
        /// </summary>
        public void UpdateAll()
        {
            updateBagSoulList();
            updateLockedSoulList();
            updateRoleSoulList();
            updateFightpoint();
            updateSoulMonsterList();
            updateBreakSoulCount();
            updateHunJing();
            Singleton<SoulControl>.Instance.request1(0);
        }

        /// <summary>
        /// Hides the monster effects and releases the model; loadRoleMode creates a new one on the
        /// next open.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (soulMonsterList != null)
            {
                foreach (SoulMonsterItem item in soulMonsterList)
                {
                    item.HideEffect();
                }
            }
            destoryModel();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SoulMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam += ModeUpdateWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SoulMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam -= ModeUpdateWithParam;
        }

        /// <summary>
        /// Each plain update code refreshes one counter or the monster row, and events from other
        /// senders are ignored.
        /// </summary>
        private void ModeUpdate(object sender, int code)
        {
            if (sender == Singleton<SoulMode>.Instance)
            {
                if (code == Singleton<SoulMode>.Instance.UPDATE_8)
                {
                    updateHunJing();
                }
                else if (code == Singleton<SoulMode>.Instance.UPDATE_9)
                {
                    updateBreakSoulCount();
                }
                else if (code == Singleton<SoulMode>.Instance.UPDATE_10)
                {
                    updateSoulMonsterList();
                }
            }
        }

        /// <summary>
        /// UPDATE_1 carries the repository that changed, so only that list is redrawn.
        /// </summary>
        private void ModeUpdateWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<SoulMode>.Instance && code == Singleton<SoulMode>.Instance.UPDATE_1)
            {
                SoulRepos type = (SoulRepos)param;
                switch (type)
                {
                    case SoulRepos.bag:
                        // Ceiling division clamps the current page to the last page that still has
                        // souls. For example, 23 souls give (23+9)/10 = 3, so a view on page 5
                        // moves to page 3; an empty bag gives 0, which is raised to 1.
                        int np = (Singleton<SoulMode>.Instance.DicAllSoul[SoulRepos.bag].Count + perPgae - 1) / perPgae;
                        np = Math.Max(np, 1);
                        if (curPage > np)
                        {
                            curPage = np;
                        }
                        updateBagSoulList();
                        // The callback runs only after the bag cells hold the new data, so it can
                        // find them, e.g. through GetBagFirstSoul.
                        if (GuideFunc != null)
                        {
                            GuideFunc();
                            GuideFunc = null;
                        }
                        break;
                    case SoulRepos.locked:
                        updateLockedSoulList();
                        break;
                    case SoulRepos.role:
                        updateRoleSoulList();
                        updateFightpoint();
                        break;
                }
            }
        }

        /// <summary>
        /// Places the role hole cells on a circle of radius 140. Existing children are reused, and
        /// extra ones are cloned from the last cell.
        /// </summary>
        private void BuildRoleHolesUI()
        {
            int angle = 360;
            int index = 0;
            Vector3 PosOffset = Vector3.up * 140f;
            Transform go = null;
            // The angle runs 360, 315, …, 45, giving exactly eight holes (indices 0–7), which
            // matches the count in updateRoleSoulList.
            while (angle > 0)
            {
                if (index < roleHoleParent.transform.childCount)
                {
                    go = roleHoleParent.transform.GetChild(index);
                }
                else
                {
                    go = NGUITools.AddChild(roleHoleParent.gameObject, go.gameObject).transform;
                }
                // Rotating the up vector about Z puts index 0 straight up and steps clockwise. For
                // example, index 2 at angle 270 lands at (140, 0).
                go.localPosition = (Quaternion.AngleAxis(angle, Vector3.forward)) * PosOffset;
                go.name = index.ToString();
                index++;
                angle -= 45;
            }
        }

        /// <summary>
        /// Creates one SoulMonsterItem per configured soul-monster entry. Grid children are reused,
        /// and extra cells are cloned from the previous one.
        /// </summary>
        private void BuildSoulMonsterListUI()
        {
            // Built once for each panel; Clear lets it go with the role window's destroyed panel.
            if (soulMonsterList != null)
                return;
            soulMonsterList = new List<SoulMonsterItem>();

            UIGrid grid = NGUITools.FindInChild<UIGrid>(gameObject, "right/type");
            List<SysSoulColor> datas = Singleton<SoulMode>.Instance.GetSysSoulMonsterList();

            Transform cell = null;
            for (int i = 0; i < datas.Count; i++)
            {
                if (i < grid.transform.childCount)
                {
                    cell = grid.transform.GetChild(i);
                }
                else
                {
                    cell = NGUITools.AddChild(grid.gameObject, cell.gameObject).transform;
                }
                soulMonsterList.Add(new SoulMonsterItem(cell.gameObject, datas[i]));
            }
            grid.Reposition();
        }

        /// <summary>
        /// Lights the item whose color equals SoulMode.curLightSoulMonster and makes it
        /// curSoulMonster; if none match, curSoulMonster keeps its old value.
        /// </summary>
        public void updateSoulMonsterList()
        {
            bool isLight;
            foreach (SoulMonsterItem item in soulMonsterList)
            {
                isLight = (item.data.color == Singleton<SoulMode>.Instance.curLightSoulMonster);
                item.setLight(isLight);
                if (isLight)
                    curSoulMonster = item;
            }
        }


        private void updateBreakSoulCount()
        {
            txtBreakSoul.text = ColorUtils.SetTextColor(LanguageManager.GetWord("SoulView_100"), Singleton<SoulMode>.Instance.SoulChip.ToString());
        }


        private void updateFightpoint()
        {
            txtFightPoint.text = ColorUtils.SetTextColor(LanguageManager.GetWord("SoulView_200"), Singleton<SoulMode>.Instance.fightPoint.ToString());
        }

        private void updateHunJing()
        {
            txtCostItemCount.text = Singleton<SoulMode>.Instance.SoulSoulCrystal + "";
        }

        private void updateRoleSoulList()
        {
            updateSoulList(roleHoleParent, 8, SoulRepos.role);
        }

        private void updateLockedSoulList()
        {
        }

        private void updateBagSoulList()
        {
            updateSoulList(bagGrid.transform, 10, SoulRepos.bag);
        }

        /// <summary>
        /// Fills count cells under parent with a SoulItem each. Bag cells come from the current
        /// page; role cells are matched by soul position.
        /// </summary>
        private void updateSoulList(Transform parent, int count, SoulRepos masterType)
        {
            Transform cell = null;
            // Child 0 is the template for any missing cells, so parent needs at least one child.
            Transform Template = parent.transform.GetChild(0);
            for (int i = 0; i < count; i++)
            {
                if (i < parent.transform.childCount)
                {
                    cell = parent.transform.GetChild(i);
                }
                else
                {
                    cell = NGUITools.AddChild(parent.gameObject, Template.gameObject).transform;
                    cell.localScale = Template.localScale;
                }
                // Cell names are 1-based and line up with the pos values that the role lookup
                // matches.
                cell.name = (i + 1) + "";
                // AddMissingComponent keeps one SoulItem per cell across refreshes, and Init
                // rebinds it to new data.
                SoulItem comp = NGUITools.AddMissingComponent<SoulItem>(cell.gameObject);
                if (masterType == SoulRepos.bag)
                {
                    // A null soul past the end of the bag leaves the cell empty.
                    comp.Init(cell.gameObject, getSoulByPageAndIndex(curPage, i, Singleton<SoulMode>.Instance.DicAllSoul[masterType]), masterType);
                    pageLabel.text = curPage + "/" + maxPage;
                }
                else
                {
                    // Role positions are 1-based, so cell i shows the soul whose pos is i + 1; a
                    // hole with no soul gets null.
                    comp.Init(cell.gameObject, Singleton<SoulMode>.Instance.DicAllSoul[masterType].Find((PSoul p) => { return p.pos == i + 1; }), masterType);
                }
            }
            UIGrid parentGrid = parent.GetComponent<UIGrid>();
            if (parentGrid != null)
            {
                parentGrid.Reposition();
            }
        }

        /// <summary>
        /// Maps a page and slot to a flat index, e.g. page 2, slot 3 → 13. It returns null once the
        /// index passes the list end.
        /// </summary>
        private PSoul getSoulByPageAndIndex(int page, int index, List<PSoul> souls)
        {
            int realIndex = (page - 1) * perPgae + index;
            if (souls.Count > realIndex)
            {
                return souls[realIndex];
            }
            return null;
        }

        private void onBtnCatchClick(GameObject go)
        {
            //召唤
            string goodsName = string.Format(LanguageManager.GetWord("SoulView_300"), Singleton<SoulMode>.Instance.CatchCost, Singleton<SoulMode>.Instance.times, Singleton<SoulMode>.Instance.maxTimes);
            // The confirm dialog's checkbox starts unchecked every time.
            ConfirmView2.defultCkbValue = false;
            ConfirmMgr.Instance.ShowOkCancelAlert2(goodsName, "SoulCatch", delegate()
            {
                // Only runs if the player confirms; the catch button stays blocked until the
                // reply.
                Singleton<SoulControl>.Instance.request12();
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnCatch });
            });
        }

        /// <summary>
        /// Refuses when the bag already holds 10 × maxPage (150) souls.
        /// </summary>
        private void onBtnGetClick(GameObject go)
        {
            //召唤
            if (Singleton<SoulMode>.Instance.DicAllSoul[SoulRepos.bag].Count >= 10 * maxPage)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_400"));
                //召唤武魂提示信息
                return;
            }
            // When crystals fall short of the lit monster's cost, it opens the acquisition guide
            // for item 900032 if guide data exists for it, and shows a message otherwise.
            if (Singleton<SoulMode>.Instance.SoulSoulCrystal < (curSoulMonster.data.cost))
            {
                if (BaseDataMgr.instance.GetDataById<SysGuideProduct>(900032) != null)
                {
                    GoodsGuideToGetView.Instance.OpenTheView(900032);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulView_1000"));
                }
            }
            else
            {
                // Plays the lit monster's effect and sends the request, then blocks the button
                // until the server replies.
                curSoulMonster.showEffect();
                Singleton<SoulControl>.Instance.request6();
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnGet });
            }
        }

        /// <summary>
        /// Uses the same 150-soul bag limit as onBtnGetClick, and sends the current auto-eat type
        /// with the request.
        /// </summary>
        private void onOnekeyGet(GameObject go)
        {
            if (Singleton<SoulMode>.Instance.DicAllSoul[SoulRepos.bag].Count >= 10 * maxPage)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_500"));
                //召唤武魂提示信息
                return;
            }
            //发送数据，一键获得
            Singleton<SoulControl>.Instance.request11(GetAutoeatType());
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnOneKeyGet });
        }

        /// <summary>
        /// Picks the bag soul to feed, sums the experience the other qualifying souls would give
        /// it, and asks for confirmation before sending request5.
        /// </summary>
        private void onOnekeyEat(GameObject go)
        {
            List<PSoul> souls = Singleton<SoulMode>.Instance.DicAllSoul[SoulRepos.bag];
            PSoul best = null;
            SysSoul bestData = null, soulData = null;
            foreach (PSoul soul in souls)
            {
                bool isBetter = false; ;
                soulData = BaseDataMgr.instance.GetDataById<SysSoul>(soul.soulId);
                // Souls whose type is 100 never become the target.
                if (soulData.type == 100) continue;
                if (best == null)
                {
                    isBetter = true;
                }
                else
                {
                    // Compare to best.
                    if (soulData.color != bestData.color)
                    {
                        // A higher color always wins. When colors are equal, a strictly larger exp
                        // wins, so the first soul seen keeps ties.
                        isBetter = (soulData.color > bestData.color);
                    }
                    else if (soul.exp > best.exp)
                    {
                        isBetter = true;
                    }
                }
                // Make this our new best, if it is.
                if (isBetter)
                {
                    best = soul;
                    bestData = BaseDataMgr.instance.GetDataById<SysSoul>(best.soulId);
                }
            }
            if (best == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_600"));
                return;
            }

            // With no experience entry for the next level, the best soul cannot grow, so the
            // action stops here.
            SysSoulExp bestExp = BaseDataMgr.instance.GetSoulExpVo(bestData.color, best.lvl + 1u);
            if (bestExp == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_700"));
                return;
            }
            uint totalAddExp = 0;
            // The experience estimate is taken against this copy and not against the bag entry
            // best.
            PSoul cloneBest = best.DeepCopy();

            int color = 0;
            string colorName = "";
            getAutoEatColor(out color, out colorName);
            foreach (PSoul soul in souls)
            {
                if (soul == best) continue;

                SysSoul s = BaseDataMgr.instance.GetDataById<SysSoul>(soul.soulId);
                // A soul is counted when its color is below the threshold from getAutoEatColor, or
                // when its type is 100. With the threshold at 4, souls of colors below 4 and every
                // type-100 soul are counted, and the rest are skipped.
                if (s.color >= color && s.type != 100)
                    continue;
                totalAddExp += Singleton<SoulMode>.Instance.calcExpAdd(cloneBest, soul);
            }
            // Zero means nothing qualifies to feed, so no confirm dialog opens.
            if (totalAddExp == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_800"));
                return;
            }
            string confirmText = string.Format(LanguageManager.GetWord("SoulView_900"), ColorUtils.GetEquipColor((int)bestData.color, bestData.name + "Lv." + best.lvl),colorName,totalAddExp);
            ConfirmView2.defultCkbValue = false;
            ConfirmMgr.Instance.ShowOkCancelAlert2(confirmText, "SoulOneKeyEat" , delegate()
            {
                // The auto-eat type is read again when the player confirms, not when the dialog
                // opened.
                Singleton<SoulControl>.Instance.request5(best.id, GetAutoeatType());
            });
        }

        /// <summary>
        /// Maps the auto-eat type to a color threshold and its display name: type 1 → 3, type 2 →
        /// 4, type 3 → 5, and type 0 (auto-eat off) → 4.
        /// </summary>
        void getAutoEatColor(out int color, out string colorName)
        {
            int type = GetAutoeatType();
            color = 4;
            colorName = LanguageManager.GetWord("SoulView_1400");
            switch (type)
            {
                case 0:
                    color = 4;
                    colorName = LanguageManager.GetWord("SoulView_1500");
                    break;
                case 1:
                    color = 3;
                    colorName = LanguageManager.GetWord("SoulView_1600");
                    break;
                case 2:
                    color = 4;
                    colorName = LanguageManager.GetWord("SoulView_1700");
                    break;
                case 3:
                    color = 5;
                    colorName = LanguageManager.GetWord("SoulView_1800");
                    break;
            }

        }
        /// <summary>
        /// Returns the "icon" button of the first bag cell that holds a soul, or null if there is
        /// none.
        /// </summary>
        public Button GetBagFirstSoul()
        {
            Button btn = null;
            for (int i = 0; i < bagGrid.transform.childCount; i++)
            {
                GameObject go = bagGrid.transform.GetChild(i).gameObject;
                SoulItem item = go.GetComponent<SoulItem>();
                if (item != null && item.data != null)
                {
                    btn = NGUITools.FindInChild<Button>(go, "icon");
                    if (btn != null)
                        return btn;
                }
            }
            return null;
        }

        #region 初始化3D人物模型
        /// <summary>
        /// Creates the model only when none exists, so repeat opens reuse it until destoryModel
        /// clears it.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar,
                    MeVo.instance.fashionId, MeVo.instance.FashionStar, 0, MeVo.instance.WingStar, LoadRoleCallBack, 1);
            }
        }

        /// <summary>
        /// Runs when loading finishes. If the view's GameObject has been destroyed by then, the
        /// model is left unattached.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null)
            {
                return;
            }

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = this.modelContianer;
                NGUITools.SetActive(RoleModel.GoBase, true);
                // Scales the model up to UI units, centers it in the container and turns it 180
                // degrees about Y.
                RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));

                // Turns off the cloth's BoxCollider.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }

        }

        /// <summary>
        /// Safe to call repeatedly; after the first call RoleModel is null and nothing happens.
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
        #endregion

    }
}

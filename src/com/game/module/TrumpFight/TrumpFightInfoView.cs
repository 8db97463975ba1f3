/*
 * Shows the pet-arena window: the player's section, rank and score, a paged rank list per section
 * chosen by five toggles, the three lineup slots, and buttons for rewards, matching and the
 * lineup. Init looks up widgets and wires handlers, and HandleAfterOpenView fills the lineup and
 * asks TrumpFightControl for the player's info. Replies arrive as dataUpdated events from
 * TrumpFightMode and LingBaoGroupMode. Rank pages are cached per section in dic by appendPageList
 * and redrawn into a pool of cloned rows. The match button is enabled only while the viewed
 * section equals the player's section and the activity is open.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.Public.Rules;
using com.game.vo;
using com.game.Public.UICommon;
using com.game.consts;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using Proto;
using com.game.module.Trump;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.TrumpFight;

namespace Com.Game.Module.TrumpFight
{
    class TrumpFightInfoView : BaseView<TrumpFightInfoView>
    {
        public override string url
        {
            get { return "UI/TrumpFight/TrumpFightInfoView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Pool of rows cloned from template; index i holds rank row i and rows are reused across
        /// sections.
        /// </summary>
        List<GameObject> rankInfoList;
        UIGrid grid;

        /// <summary>
        /// Section whose list is shown; 0 after Init, so the first toggle selection always counts
        /// as a change and loads data.
        /// </summary>
        byte curSection;
        UILabel area;
        UILabel rank;
        UILabel score;

        UIToggle tog1, tog2, tog3, tog4, tog5;

        Button btn_award;
        Button btn_match;
        Button btn_embattle;

        GameObject template;
        /// <summary>
        /// The load-more row under the grid; it is visible only while the current section has pages
        /// left.
        /// </summary>
        GameObject addMore;

        GameObject matchOk;

        UIScrollView scrollView;

        /// <summary>
        /// Resets caches before wiring widgets. The labels and template stay hidden until data
        /// arrives, and the match button stays disabled until updateBtnState runs.
        /// </summary>
        protected override void Init()
        {
            rankInfoList = new List<GameObject>();
            trumps.Clear();
            curSection = 0;
            dic = new Dictionary<byte, PetBattleRankMsg_105_3>();

            matchOk = FindChild("matchOk");
            matchPanel = new TrumpMatchPanel();
            matchPanel.buildView(matchOk);
            matchPanel.Hide();

            grid = this.FindInChild<UIGrid>("rankPanel/container/grid");
            scrollView = this.FindInChild<UIScrollView>("rankPanel/container");
            this.FindInChild<Button>("btn_close").onClick = this.OnCloseClick;
            area = this.FindInChild<UILabel>("areaPanel/area");
            rank = this.FindInChild<UILabel>("rankPanel/self/numvalue");
            template = FindChild("rankPanel/container/grid/0");
            score = this.FindInChild<UILabel>("rankPanel/self/scorevalue");
            tog1 = this.FindInChild<UIToggle>("areaPanel/ckb_1");
            tog2 = this.FindInChild<UIToggle>("areaPanel/ckb_2");
            tog3 = this.FindInChild<UIToggle>("areaPanel/ckb_3");
            tog4 = this.FindInChild<UIToggle>("areaPanel/ckb_4");
            tog5 = this.FindInChild<UIToggle>("areaPanel/ckb_5");

            // One handler serves all five toggles and tells them apart through UIToggle.current.
            tog1.onStateChange = tog2.onStateChange = tog3.onStateChange = tog4.onStateChange = tog5.onStateChange = OnToggleChange;

            // Slots "embatlePanel/1" to "embatlePanel/3" each get a TrumpContainer initialised
            // with 0.5f, stored in slot order.
            for (int i = 1; i <= 3; i++)
            {
                GameObject slot = FindChild("embatlePanel/" + i);
                TrumpContainer container = slot.AddMissingComponent<TrumpContainer>().initContainer(0.5f);
                trumps.Add(container);
            }

            btn_award = this.FindInChild<Button>("btn_award");
            btn_match = this.FindInChild<Button>("btn_match");
            btn_embattle = this.FindInChild<Button>("btn_embattle");

            btn_award.onClick = OnViewAward;
            btn_match.onClick = OnMatch;
            btn_embattle.onClick = OnEmbattle;
            NGUITools.SetActive(area, false);
            NGUITools.SetActive(rank, false);
            NGUITools.SetActive(score, false);
            template.SetActive(false);

            this.FindInChild<Button>("rules").onClick = OpenDescView;

            addMore = FindChild("rankPanel/container/grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            addMore.SetActive(false);

            btn_match.isEnabled = false;
        }

        /// <summary>
        /// Requests the page after the last merged page of the shown section. Example: cached page
        /// 2 makes it request page 3, which appendPageList accepts only because 2 + 1 == 3. Nothing
        /// is requested before the section has a cached page.
        /// </summary>
        void AddMore(GameObject obj)
        {
            if (dic.ContainsKey(curSection))
            {
                int page = dic[curSection].page + 1;
                Singleton<TrumpFightControl>.Instance.RequestRankInfo(curSection, (byte)page); 
            }
        }

        void OpenDescView(GameObject go)
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 262);
        }

        Dictionary<byte, PetBattleRankMsg_105_3> dic;

        /// <summary>
        /// Subscriptions here must be mirrored in CancelUpdateHandler, or DataUpdated keeps running
        /// after the view is closed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpFightMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpFightMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// From LingBaoGroupMode only code 9 is handled, by refreshing the lineup. Any other sender
        /// is treated as TrumpFightMode and its codes are dispatched below.
        /// </summary>
        void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<LingBaoGroupMode>.Instance)
            {
                switch (code)
                {
                    case 9:
                        {
                            updateMyEmbattle();
                            break;
                        }
                }
            }
            else
            {
                TrumpFightMode mode = Singleton<TrumpFightMode>.Instance;

                switch (code)
                {
                    case TrumpFightMode.UPDATE_RANK_LIST:
                        {
                            // The page is merged first and the list is redrawn only for the shown
                            // section; a page for another section is cached until that section is
                            // selected.
                            appendPageList(mode.rankMsg);
                            if (dic.ContainsKey(curSection))
                            {
                                updateRank(dic[curSection]);
                            }
                            break;
                        }
                    case TrumpFightMode.UPDATE_MY_INFO:
                        {
                            updateMyAreaInfo(mode.mySection, mode.myRank, mode.myScore);
                            break;
                        }
                    case TrumpFightMode.START_MATCHING:
                        {
                            // The matching view's cancel callback asks the server to cancel
                            // matching.
                            Singleton<MatchingView>.Instance.OpenView(()=>
                            {
                                Singleton<TrumpFightControl>.Instance.RequestCancelMatch();
                            });
                            break;
                        }
                    case TrumpFightMode.STOP_MATCHING:
                        {
                            Singleton<MatchingView>.Instance.CloseView();
                            break;
                        }
                    case TrumpFightMode.MATCHING_RESULT:
                        {
                            Singleton<MatchingView>.Instance.CloseView();
                            matchPanel.Show();
                            matchPanel.updateMatchInfo();
                            break;
                        }
                    case TrumpFightMode.ACTIVE_CHANGED:
                        {
                            // When the activity closes, the match panel and matching view are
                            // hidden. The button state is recomputed in both cases.
                            if (!Singleton<TrumpFightMode>.Instance.isOpen)
                            {
                                matchPanel.Hide();
                                Singleton<MatchingView>.Instance.CloseView();
                            }
                            updateBtnState();
                            break;
                        }
                }
            }

        }

        /// <summary>
        /// The first message for a section becomes the cache entry itself, and later pages are
        /// appended into it. A page is accepted only if it is exactly one past the cached page.
        /// Example: cached page 1 with 10 rows plus page 2 with 10 rows gives 20 rows and page 2; a
        /// repeated page 2 is dropped.
        /// </summary>
        void appendPageList(PetBattleRankMsg_105_3 msg)
        {
            if (!dic.ContainsKey(msg.section))
            {
                dic[msg.section] = msg;
            }
            else
            {
                PetBattleRankMsg_105_3 m = dic[msg.section];
                if (m.page + 1 == msg.page)
                {
                    m.list.AddRange(msg.list);
                    m.page = msg.page;
                }
            }
        }

        /// <summary>
        /// Rows are only hidden, not destroyed, so the pool can be reused for the next section.
        /// </summary>
        void disableAllRankInfo()
        {
            scrollView.ResetPosition();
            foreach (GameObject go in rankInfoList)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Grows the row pool on demand. Rows beyond the list length keep their state; they are
        /// hidden by disableAllRankInfo on section switches, and a cached section's list only
        /// grows.
        /// </summary>
        void updateRankList(List<PPetBattleRank> rankList)
        {
            int len = rankList.Count;
            for(int i = 0; i<len; i++)
            {
                if(i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, template));
                    // Rows are named by zero-padded index, e.g. row 7 becomes "0007".
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                }
                setSingleRankInfo(rankInfoList[i], rankList[i], i);
            }
            grid.Reposition();
        }

        /// <summary>
        /// Indexes 0 to 2 show a rank sprite from GetRankSpriteName(index + 1) instead of a number.
        /// Other rows show index + 1, so index 5 reads "6".
        /// </summary>
        void setSingleRankInfo(GameObject rankRow, PPetBattleRank rank, int index)
        {
            UILabel _name = NGUITools.FindInChild<UILabel>(rankRow, "name");
            _name.text = rank.name;

            UILabel _area = NGUITools.FindInChild<UILabel>(rankRow, "area");
            UILabel _score = NGUITools.FindInChild<UILabel>(rankRow, "score");
            _area.text = "S" + rank.servId;
            _score.text = rank.score.ToString();

            UILabel _num = NGUITools.FindInChild<UILabel>(rankRow, "num");
            UISprite _background = NGUITools.FindInChild<UISprite>(rankRow, "background");
            UISprite _bg = NGUITools.FindInChild<UISprite>(rankRow, "bg");
            switch (index)
            {
                case 0:
                case 1:
                case 2:

                    // The sprite is assigned only while the background is inactive and has no
                    // children. A row already showing its rank sprite is left as it is.
                    if (!_background.gameObject.activeSelf && _background.gameObject.gameObject.transform.childCount == 0)
                    {
                        _background.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        NGUITools.SetActive(_background, true);
                    }

                    NGUITools.SetActive(_num, false);
                    break;
                default:
                    _num.text = (index + 1).ToString();
                    NGUITools.SetActive(_num, true);
                    NGUITools.SetActive(_background, false);
                    break;
            }

            rankRow.SetActive(true);

            // The player's own row gets Color1 and its own background sprite. Other rows get
            // Color2 and alternate backgrounds by index parity, so index 4 uses "liebiaodi1" and
            // index 5 uses "liebiaodi2".
            if (rank.roleId == MeVo.instance.Id)
            {
                _name.color = ColorConst.Color1_color;
                _area.color = ColorConst.Color1_color;
                _num.color = ColorConst.Color1_color;
                _score.color = ColorConst.Color1_color;
                _bg.spriteName = "liebiaodi3";
            }
            else
            {
                _name.color = ColorConst.Color2_color;
                _area.color = ColorConst.Color2_color;
                _num.color = ColorConst.Color2_color;
                _score.color = ColorConst.Color2_color;
                _bg.spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
            }


        }

        /// <summary>
        /// The lineup is filled from cached group data right away; the player's info comes back
        /// later as UPDATE_MY_INFO.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            updateMyEmbattle();
            Singleton<TrumpFightControl>.Instance.RequestMyInfo();
        }

        private void OnCloseClick(GameObject obj)
        {
            this.CloseView();
        }

        private void OnViewAward(GameObject go)
        {
            Singleton<TrumpFightReward>.Instance.OpenView();
        }

        private void OnMatch(GameObject go)
        {
            Singleton<TrumpFightControl>.Instance.RequestMatch();
        }

        private void OnEmbattle(GameObject go)
        {
            Singleton<TrumpEmbattle>.Instance.OpenView();
        }

        #region 信息渲染

        /// <summary>
        /// Section 0 and rank 0 show fixed words instead of numbers. The matching toggle is then
        /// selected. A section that matches none of the five RankSection constants returns before
        /// updateBtnState, so the button keeps its previous state.
        /// </summary>
        void updateMyAreaInfo(byte area, ushort rank, uint score)
        {
            this.area.text = (area == 0?LanguageManager.GetWord("TrumpFightInfoView_100"):string.Format(LanguageManager.GetWord("TrumpFightInfoView_200"), area));
            this.rank.text = (rank == 0 ? LanguageManager.GetWord("TrumpFightInfoView_300") : rank.ToString()); 
            this.score.text = score.ToString();
            NGUITools.SetActive(this.area, true);
            NGUITools.SetActive(this.rank, true);
            NGUITools.SetActive(this.score, true);

            mySection = area;

            if (area == (byte)RankSection.SECTION_1_C)
            {
                tog1.value = true;
            }
            else if (area == (byte)RankSection.SECTION_2_T)
            {
                tog2.value = true;
            }
            else if (area == (byte)RankSection.SECTION_3_T)
            {
                tog3.value = true;
            }
            else if (area == (byte)RankSection.SECTION_4_T)
            {
                tog4.value = true;
            }
            else if (area == (byte)RankSection.SECTION_5_T)
            {
                tog5.value = true;
            }
            else
            {
                return;
            }

            updateBtnState();

        }
        #endregion

        #region 信息响应

        int mySection;

        #region 上阵

        List<TrumpContainer> trumps = new List<TrumpContainer>();

        /// <summary>
        /// Only the first group of the trumpFight lineup is used. Example: two entries fill slots 0
        /// and 1 with colliders on, while slot 2 is cleared with setTrumpId(0) and its collider
        /// turned off.
        /// </summary>
        void updateMyEmbattle()
        {
            LingBaoGroupVO vo = Singleton<LingBaoGroupMode>.Instance.getGroupVOByType(TRUMP_GROUP_TYPE.trumpFight);

            List<LingBaoGroupItemVO> groupSlots = null;
            int count = 0;
            if (vo != null && vo.group != null && vo.group.Count > 0)
            {
                groupSlots = vo.group[0];
                count = groupSlots.Count;
            }
            for (int i = 0; i < trumps.Count; i++)
            {
                if (i < count)
                {
                    trumps[i].setTrumpVO(Singleton<TrumpMode>.Instance.GetTrumpById(groupSlots[i].lingbaoID), false);
                    trumps[i].GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    trumps[i].setTrumpId(0);
                    trumps[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        #endregion

        #region 查看榜
        private void OnToggleChange(bool state)
        {

            // Only the toggle turning on selects a section; the switch-off event is ignored.
            if (!state)
            {
                return;
            }

            if (UIToggle.current == tog1)
            {
                updateAreaInfo((byte)RankSection.SECTION_1_C);

            }
            else if (UIToggle.current == tog2)
            {
                updateAreaInfo((byte)RankSection.SECTION_2_T);
            }
            else if (UIToggle.current == tog3)
            {
                updateAreaInfo((byte)RankSection.SECTION_3_T);
            }
            else if (UIToggle.current == tog4)
            {
                updateAreaInfo((byte)RankSection.SECTION_4_T);
            }
            else if (UIToggle.current == tog5)
            {
                updateAreaInfo((byte)RankSection.SECTION_5_T);
            }
        }

        /// <summary>
        /// Data is reloaded only when the section changes. Cached pages are drawn at once;
        /// otherwise page 1 is requested and drawn when UPDATE_RANK_LIST arrives. The button state
        /// is refreshed in every case.
        /// </summary>
        void updateAreaInfo(byte area)
        {
            if (curSection != area)
            {
                curSection = area;
                disableAllRankInfo();
                if (!dic.ContainsKey(curSection))
                {
                    Singleton<TrumpFightControl>.Instance.RequestRankInfo(curSection, 1);
                }
                else
                {
                    updateRank(dic[curSection]);
                }
            }
            updateBtnState();
        }

        void updateBtnState()
        {
            // Example: viewing the player's own section while isOpen is true enables matching; any
            // other section disables it.
            btn_match.isEnabled = (curSection == mySection && isActive());
        }

        bool isActive()
        {
            return Singleton<TrumpFightMode>.Instance.isOpen;
        }

        void updateRank(PetBattleRankMsg_105_3 msg)
        {
            // Example: page 2 of sum 5 shows the load-more row, while page 5 of 5 hides it.
            addMore.SetActive(msg.page < msg.sum);
            updateRankList(msg.list);
        }

        #endregion

        TrumpMatchPanel matchPanel;
        #endregion
    }
}

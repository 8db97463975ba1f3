/*
 * Shows the King War screen in one of two modes, picked from the cached state: a qualifying mode
 * for the none, ranking and rankingEnd states, and a finals mode for the rest. Init binds the
 * widgets, then asks KingWarControl for page one of the matching rank list and the player's own
 * info. The replies arrive later through DataUpdated, whose codes route to showRank,
 * showMyPrimaryRankInfo, showFinalsRank or showFinalsInfo. Both rank lists share setRank and
 * setRankItem, which fill one grid and a separate "my row" from either row type. DataUpdated also
 * drives matchmaking by swapping between MatchingView and the match-found panel.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using Com.Game;
using Proto;
using com.game.utils;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.Rules;
using com.game.consts;
using com.game.module.hud;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarView : BaseView<KingWarView>
    {
        /// <summary>
        /// Right-hand panels: right_1 holds the qualifying stats and the grade tower, and right_2
        /// holds the three finals tiers. Both start hidden, and HandleAfterOpenView shows exactly
        /// one of them.
        /// </summary>
        private GameObject rightGo1;
        private GameObject rightGo2;
        private UILabel txtRankTitle;
        private UILabel txtMyRank;
        private UILabel txtMyPhase;
        private UILabel txtDesc;
        private Button btnFight;
        private Button btnCrossRank;
        private UIScrollView scrollView;
        private UIGrid grid;
        /// <summary>
        /// Row prefab that setRank clones when no row with a given index name exists yet. Init
        /// hides it so it does not show as a blank row before data arrives.
        /// </summary>
        private GameObject gridItemTemplate;
        private GameObject noneGo;
        private GameObject myRankItemInfo;
        /// <summary>
        /// The "more" entry is a child of the grid, so setRank's hide-all loop hides it too and
        /// must set it again afterwards.
        /// </summary>
        private UIWidgetContainer moreLab;
        //决赛右边ui
        private UILabel txtGradeScore;
        private UILabel txtCurGrade;
        private UILabel txtNextScore;
        private UILabel txtWin;
        private UILabel txtFail;
        private UILabel txtRatio;
        private UILabel txtMyRank2;
        private Button btnViewAwards;
        private GameObject towerGo;

        //匹配成功ui
        private GameObject matchOk;
        private UISprite enemyHead;
        private UILabel enemyName;

        /// <summary>
        /// Phase copied from KingWarMode in requestData and on DataUpdated code 1. isRankPhase, the
        /// button texts and onFightClick all read this copy, not the mode.
        /// </summary>
        private KingWarState state;

        public override String url
        {
            get { return "UI/KingWar/KingWarView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 122; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (target) =>
            {
                CloseView();
            };

            FindInChild<Button>("rule").onPress = (target, state) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            rightGo1 = FindChild("right_1");
            rightGo2 = FindChild("right_2");
            rightGo1.SetActive(false);
            rightGo2.SetActive(false);

            //匹配成功ui
            matchOk = FindChild("matchOk");
            // Both heads share one atlas. The player's own head and name are set once here from
            // MeVo, while the enemy's are filled in on DataUpdated code 7.
            var headMy = FindInChild<UISprite>("matchOk/headMy");
            enemyHead = FindInChild<UISprite>("matchOk/headEnemy");
            enemyHead.atlas = headMy.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            headMy.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            enemyName = FindInChild<UILabel>("matchOk/headEnemy/name");
            var myname = FindInChild<UILabel>("matchOk/headMy/name");
            myname.text = MeVo.instance.Name;
            matchOk.SetActive(false);
            NGUITools.SetLayer(matchOk, LayerMask.NameToLayer("Viewport"));

            btnCrossRank = FindInChild<Button>("left/btn_rank");
            btnFight = FindInChild<Button>("left/btn_fight");
            btnViewAwards = FindInChild<Button>("right_1/btn_see_awards");
            scrollView = FindInChild<UIScrollView>("left/rank/ScrollView");
            grid = FindInChild<UIGrid>("left/rank/ScrollView/Grid");
            gridItemTemplate = FindChild("left/rank/ScrollView/Grid/001");
            gridItemTemplate.SetActive(false);
            myRankItemInfo = FindChild("left/rank/myinfo");

            noneGo = FindChild("left/rank/none");
            // Clicking "more" asks for the next page of whichever list the current phase shows
            // (see GetMoreRankItem).
            moreLab = grid.FindInChild<UIWidgetContainer>("more");
            moreLab.onClick = GetMoreRankItem;


            txtRankTitle = FindInChild<UILabel>("left/rank/bg/hh");
            txtMyRank = FindInChild<UILabel>("left/rank/mypm");
            txtMyPhase = FindInChild<UILabel>("left/rank/myjf");
            txtDesc = FindInChild<UILabel>("left/desc");
            //决赛右边ui
            txtGradeScore = FindInChild<UILabel>("right_1/txts/score");
            txtCurGrade = FindInChild<UILabel>("right_1/txts/duanwei");
            txtNextScore = FindInChild<UILabel>("right_1/txts/nextScore");
            txtWin = FindInChild<UILabel>("right_1/txts/win");
            txtFail = FindInChild<UILabel>("right_1/txts/fail");
            txtMyRank2 = FindInChild<UILabel>("right_1/txts/rank");
            txtMyRank2.text = string.Empty;
            txtRatio = FindInChild<UILabel>("right_1/txts/ratio");
            towerGo = FindChild("right_1/tower");

            //决赛段位变化ui
            Singleton<KingWarPhaseUp>.Instance.gameObject = FindChild("PhaseUp");
            Singleton<KingWarPhaseUp>.Instance.gameObject.SetActive(false);


            btnCrossRank.onClick = onCrossRankClick;
            btnFight.onClick = onFightClick;
            btnViewAwards.onClick = onViewAwardsClick;

            // Requests go out last, after every field they will be rendered into has been bound.
            requestData();
        }

        private void requestData()
        {
            // Caches the phase, then requests page 1 of the rank list that phase uses, plus the
            // player's own info for it.
            state = Singleton<KingWarMode>.Instance.state;
            if (isRankPhase)
            {
                Singleton<KingWarControl>.Instance.request2(); //初赛我的段位
                Singleton<KingWarControl>.Instance.request3(1);//初赛排行榜数据
            }
            else
            {
                Singleton<KingWarControl>.Instance.request12(); //决赛我的信息
                Singleton<KingWarControl>.Instance.request13(1);//决赛排行榜数据
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Exactly one right panel is visible: right_1 in the qualifying states, right_2 in
            // finals and finalsEnd.
            rightGo1.SetActive(isRankPhase);//初赛右边展示
            rightGo2.SetActive(!isRankPhase);//决赛右边展示

            btnCrossRank.label.text = isRankPhase ? LanguageManager.GetWord("KingWarView_100") : LanguageManager.GetWord("KingWarView_200");//跨服排名："查看奖励"
            // Fight label by state: rankingEnd and finalsEnd get their own words, and every other
            // state, none included, shows the challenge word.
            if (state == KingWarState.rankingEnd) btnFight.label.text = LanguageManager.GetWord("KingWarView_300"); //参加天下第一争霸赛;
            else if (state == KingWarState.finalsEnd) btnFight.label.text = LanguageManager.GetWord("KingWarView_400");//天下第一争霸赛精彩回顾
            else btnFight.label.text = LanguageManager.GetWord("KingWarView_500");//挑战

            // Fight is disabled only in the none state. Each of the other four states has a branch
            // in onFightClick.
            btnFight.isEnabled = state == KingWarState.none ? false : true;
            // Renders whatever KingWarMode already holds. The data requested in Init re-renders
            // these parts through DataUpdated when it arrives.
            if (isRankPhase)
            {
                showRank(); //初赛排行
                showMyPrimaryRankInfo();//初赛我的信息
            }
            else
            {
                showFinalsRank();//决赛排行
                showFinalsInfo();//决赛我的信息
            }

            // Both end states clear the description. A state outside these five cases leaves the
            // previous text.
            switch (state)
            {
                case KingWarState.none:
                    txtDesc.text = LanguageManager.GetWord("KingWarView_600"); break;
                case KingWarState.ranking:
                    txtDesc.text = LanguageManager.GetWord("KingWarView_700"); break;
                case KingWarState.rankingEnd:
                    txtDesc.text = string.Empty; break;
                case KingWarState.finals:
                    txtDesc.text = LanguageManager.GetWord("KingWarView_800"); break;
                case KingWarState.finalsEnd:
                    txtDesc.text = string.Empty; break;
            }

            //段位发生变化
            if (Singleton<KingWarMode>.Instance.PhaseChangeInfo != null)
                Singleton<KingWarPhaseUp>.Instance.OpenView();

        }

        /// <summary>
        /// True for none, ranking and rankingEnd. The finals and finalsEnd states count as the
        /// finals mode.
        /// </summary>
        bool isRankPhase { get { return state == KingWarState.none || state == KingWarState.ranking || state == KingWarState.rankingEnd; } }

        //刷新 决赛我的信息？
        private void showFinalsInfo()
        {
            // Finals-only; code 12 can arrive in any phase, so other phases return here.
            if (isRankPhase) return;

            UILabel label1, label2, label3;
            GameObject item, titleGo;
            SysKingwarFinals sysKingFinals;
            SysTitleVo sysTitle;
            SysItemVo sysItem;
            int i = 0;

            // Fills the three finals tiers by pairing child "1".."3" of right_2 with
            // SysKingwarFinals rows 1..3. Each row names a title and its server-wide awards.
            for (int a = 0; a <3; a++)
            {
                item = NGUITools.FindChild(rightGo2, (a + 1).ToString());

                label1 = NGUITools.FindInChild<UILabel>(item, "name");
                label2 = NGUITools.FindInChild<UILabel>(item, "titleAttr/attr");
                label3 = NGUITools.FindInChild<UILabel>(item, "FWQAwards/desc");
                titleGo = NGUITools.FindChild(item, "title");

                sysKingFinals = BaseDataMgr.instance.GetDataById<SysKingwarFinals>((uint)(a + 1));
                sysTitle = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)sysKingFinals.title);
                // Destroys any title left from an earlier call before adding a new one, so
                // repeated refreshes from codes 12 and 13 do not stack titles.
                for (i = titleGo.transform.childCount - 1; i >= 0; i--)
                    UnityEngine.Object.Destroy(titleGo.transform.GetChild(i).gameObject);

                GameObject titleGameObject = HudView.Instance.AddTitleUI(titleGo);
                titleGameObject.transform.localPosition = new Vector3(4, -15, 0);
                PlayerDisplay.SetTitleInfo(titleGameObject, (uint)sysTitle.id, 0);

                label2.text = string.Empty;
                // Each parsed row is passed as [attribute id, kind, value]. Kind 0 prints the
                // value unchanged; any other kind divides it by 100 and appends a percent sign, so
                // [x, 1, 250] shows as 2.5%.
                int[][] attrs = StringUtils.GetArrayStringToInt2(sysTitle.attr);
                for (i = 0; i < attrs.Length; i++)
                {
                    int[] attr = attrs[i];
                    label2.text += VoUtils.GetRoleAttr(attr[0]);
                    if (attr[1] == 0) { 
                        label2.text = label2.text + attr[2] + "\n";
                    }else{
                        label2.text = label2.text + ((float)attr[2] / 100) + "%\n";
                    }
                    
                }

                label3.text = string.Empty;
                // Each award row is [item id, count]. A count of 5, for example, prints the item
                // name followed by X5, coloured by the item's colour grade.
                int[][] awards = sysKingFinals.server_awards;
                for (i = 0; i < awards.Length; i++) {
                    sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)awards[i][0]);
                    label3.text = label3.text + ColorUtils.GetEquipColor(sysItem.color, sysItem.name + "X" + awards[i][1]) + "\n";
                }
            }

            //设置排行榜的自己信息
            setRankItem(myRankItemInfo, new PCustomDataType.PKwFinalRank
            {
                rank = Singleton<KingWarMode>.Instance.FinalsRankInfo.myRank,
                kill = Singleton<KingWarMode>.Instance.FinalsInfo.kill,
                score = Singleton<KingWarMode>.Instance.FinalsInfo.score,
                name = MeVo.instance.Name,
                roleId = MeVo.instance.Id,
                serverId = (ushort)MeVo.instance.serverId,
            });

        }

        //刷新 初赛我的信息？
        private void showMyPrimaryRankInfo()
        {
            // Qualifying-only, mirroring the guard in showFinalsInfo.
            if (!isRankPhase) return;

            Proto.KingWarQualifyInfoMsg_65_2 info = Singleton<KingWarMode>.Instance.MyPrimaryInfo;
            // Phase 0 returns before the SysKingwarRank lookup. The right panel and the my row
            // then keep whatever they showed before.
            if (info.phase == 0) return;

            SysKingwarRank sysKing = BaseDataMgr.instance.GetDataById<SysKingwarRank>((uint)info.phase);

            txtGradeScore.text = info.score.ToString();
            txtNextScore.text = info.diff.ToString();
            txtWin.text = info.win.ToString();
            txtFail.text = info.lose.ToString();

            // With no games played, the ratio shows "--" instead of dividing by zero.
            if (info.win + info.lose == 0)
            {
                txtRatio.text = "--";
            }
            else
            {
                // Win share formatted as a percentage with one decimal: 3 wins and 1 loss give
                // 0.75, shown as 75.0 with the current culture's percent sign.
                float ratio = info.win > 0 ? info.win * 1f / (info.win + info.lose) : 0;
                txtRatio.text = string.Format("{0:P1}", ratio);
            }

            txtCurGrade.text = sysKing.name;

            // Only phase 1 writes the cross-server rank line. For other phases txtMyRank2 keeps
            // its earlier text, which Init set to empty.
            if (info.phase == 1)
            {
                txtMyRank2.text = LanguageManager.GetWord("KingWarView_900") + string.Format(LanguageManager.GetWord("KingWarView_1000"), info.crossRank);
            }
            // Lights the tower step for the current phase.
            setTower(towerGo, info.phase);

            //设置排行榜的自己信息
            setRankItem(myRankItemInfo, new PCustomDataType.PKwQualifyRank
            {
                rank = Singleton<KingWarMode>.Instance.PrimaryRankInfo.myRank,
                score = Singleton<KingWarMode>.Instance.MyPrimaryInfo.score,
                name = MeVo.instance.Name,
                roldId = MeVo.instance.Id,
                vip = MeVo.instance.vip,
                phase = Singleton<KingWarMode>.Instance.MyPrimaryInfo.phase,
            });
        }

        /// <summary>
        /// Greys every sprite under the tower, then whitens the step for the phase. Phase 1 lights
        /// "king" and its star, and phases 2 to 6 light S, A, B, C and D in that order. Any other
        /// value leaves the whole tower grey.
        /// </summary>
        public void setTower(GameObject towerGo, byte phase)
        {
            UISprite[] sprites = towerGo.GetComponentsInChildren<UISprite>();
            foreach (UISprite s in sprites)
            {
                s.color = Color.gray;
            }

            switch (phase)
            {
                case 1:
                    NGUITools.FindInChild<UISprite>(towerGo, "king").color = Color.white;
                    NGUITools.FindInChild<UISprite>(towerGo, "king/star").color = Color.white;
                    break;
                case 2:
                    NGUITools.FindInChild<UISprite>(towerGo, "S").color = Color.white;
                    break;
                case 3:
                    NGUITools.FindInChild<UISprite>(towerGo, "A").color = Color.white;
                    break;
                case 4:
                    NGUITools.FindInChild<UISprite>(towerGo, "B").color = Color.white;
                    break;
                case 5:
                    NGUITools.FindInChild<UISprite>(towerGo, "C").color = Color.white;
                    break;
                case 6:
                    NGUITools.FindInChild<UISprite>(towerGo, "D").color = Color.white;
                    break;
            }
        }

        //刷新 初赛排行
        private void showRank()
        {
            // Rewrites the shared column headers, because the grid is reused by the finals list
            // with different columns.
            FindInChild<UILabel>("left/rank/bg/hh").text = LanguageManager.GetWord("KingWarView_1100");
            FindInChild<UILabel>("left/rank/title/2").text =LanguageManager.GetWord("KingWarView_1200");
            FindInChild<UILabel>("left/rank/title/3").text = LanguageManager.GetWord("KingWarView_1300");
            FindInChild<UILabel>("left/rank/title/4").text = LanguageManager.GetWord("KingWarView_1400");
           
            
            
            Proto.KingWarQualifyRankMsg_65_3 info = Singleton<KingWarMode>.Instance.PrimaryRankInfo;
            // Rows are boxed to object so that both row types can share setRank. setRankItem tells
            // them apart by runtime type.
            List<System.Object> rankRows = info.list.ConvertAll(i => (System.Object)i);
            setRank(rankRows, info.myRank, info.page, info.pageSum);
        }

        //刷新 决赛排行
        private void showFinalsRank()
        {
            FindInChild<UILabel>("left/rank/bg/hh").text = LanguageManager.GetWord("KingWarView_1500");
            // Column 2's header uses a different word key when IsFantiVer is true.
            if (GameConst.IsFantiVer())
            {
                FindInChild<UILabel>("left/rank/title/2").text = LanguageManager.GetWord("KingWarView_2000");
            }
            else {
                FindInChild<UILabel>("left/rank/title/2").text = LanguageManager.GetWord("KingWarView_1600");
            }
            FindInChild<UILabel>("left/rank/title/3").text = LanguageManager.GetWord("KingWarView_1700");
            FindInChild<UILabel>("left/rank/title/4").text = LanguageManager.GetWord("KingWarView_1800");
            Proto.KingWarFinalRankMsg_65_13 info = Singleton<KingWarMode>.Instance.FinalsRankInfo;
            List<System.Object> rankRows = info.list.ConvertAll(i => (System.Object)i);
            setRank(rankRows, info.myRank, info.page, info.pageSum);
        }

        /// <summary>
        /// Shared renderer for both lists: writes my rank, hides every grid child, then shows and
        /// fills one row per entry in the list.
        /// </summary>
        private void setRank(List<System.Object> list, UInt16 myRank, byte page, byte pageSum)
        {

            // myRank is unsigned, so only 0 reaches the "not ranked" word.
            if (myRank <= 0)
                txtMyRank.text = LanguageManager.GetWord("PVPDuelRankView_100"); //我的排名-未上榜
            else
                txtMyRank.text = myRank.ToString(); //我的排名


            // Hides every child, the "more" entry and the template included, so rows left over
            // from a longer earlier list disappear.
            for (var i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            // An empty list shows the "none" placeholder and hides the my row.
            noneGo.SetActive(list.Count <= 0);
            myRankItemInfo.SetActive(!noneGo.activeSelf);
            // Runs after the hide loop so that "more" stays visible while pages remain. For
            // example, page 2 of 3 shows it and page 3 of 3 hides it.
            moreLab.SetActive(page < pageSum);
            for (var i = 0; i < list.Count; i++)
            {
                // Rows are found by a three-digit index name such as 000 or 012. They are cloned
                // from the template only when missing, so later refreshes reuse existing rows.
                Transform childTransform = grid.transform.Find(string.Format("{0:D3}", i));
                GameObject item;
                if (childTransform == null)
                {
                    item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                    item.name = string.Format("{0:D3}", i);
                }
                else
                {
                    item = childTransform.gameObject;
                }

                item.SetActive(true);
                setRankItem(item, list[i]);
            }
            // Reposition lays out only the now-active children, after all rows have been toggled.
            grid.Reposition();

            // Only page 1 scrolls back to the top, so loading later pages keeps the current scroll
            // position.
            if (page == 1)
                scrollView.ResetPosition();
        }

        //初赛，决赛 都使用此方法刷新每一行
        private void setRankItem(GameObject item, object data)
        {
            // Accepts either row type. Any other object, or null, leaves the name and both fields
            // empty and the rank column on the default word. It is also used for the standalone my
            // row.
            item.SetActive(true);
            string fieldName = string.Empty;
            string field1 = string.Empty;
            string field2 = string.Empty;
            // Default rank text, used when rank is 0. A positive rank replaces it with the number.
            string top = LanguageManager.GetWord("KingWarView_1900");
            int rankNo = 0;

            if (data != null && data is PCustomDataType.PKwQualifyRank)
            {
                var qualifyRank = data as PCustomDataType.PKwQualifyRank;
                if (qualifyRank.rank > 0)
                {
                    top = qualifyRank.rank.ToString();
                }

                fieldName = qualifyRank.name;//姓名
                // Qualifying columns: grade name from KingWarMode's phase table, then score.
                field1 = Singleton<KingWarMode>.Instance.PhaseNameDic[(byte)qualifyRank.phase]; //段位
                field2 = qualifyRank.score.ToString(); //积分
                rankNo = qualifyRank.rank;
            }
            else if (data != null && data is PCustomDataType.PKwFinalRank)
            {
                var finalRank = data as PCustomDataType.PKwFinalRank;
                if (finalRank.rank > 0)
                {
                    top = finalRank.rank.ToString();
                }

                // Finals columns: name followed by the server index in brackets, then score, then
                // kills.
                fieldName = finalRank.name + string.Format("({0})", RoleMode.Instance.GetServerIndex(finalRank.serverId));//姓名
                field1 = finalRank.score.ToString();//积分
                field2 = finalRank.kill.ToString(); //击杀
                rankNo = finalRank.rank;
            }

            NGUITools.FindInChild<UILabel>(item, "top").text = top;
            NGUITools.FindInChild<UILabel>(item, "name").text = fieldName;
            NGUITools.FindInChild<UILabel>(item, "txt1").text = field1;
            NGUITools.FindInChild<UILabel>(item, "txt2").text = field2;

            // Alternates the row background by rank parity: even ranks get liebiaodi1 and odd
            // ranks liebiaodi2. Rank 0 leaves the sprite unchanged.
            if (rankNo > 0)
            {
                NGUITools.FindInChild<UISprite>(item, "Sprite").spriteName = rankNo % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }

        //初赛排行榜点击更多，决赛排行榜点击更多
        private void GetMoreRankItem(GameObject go)
        {
            // Requests current page + 1. "More" is only visible while page < pageSum, and pageSum
            // is a byte, so the sum stays within 255 when triggered from it.
            if (isRankPhase)
                Singleton<KingWarControl>.Instance.request3((byte)(Singleton<KingWarMode>.Instance.PrimaryRankInfo.page + 1));
            else
                Singleton<KingWarControl>.Instance.request13((byte)(Singleton<KingWarMode>.Instance.FinalsRankInfo.page + 1));
        }

        //决赛查看奖励
        private void onCrossRankClick(GameObject go)
        {
            // In qualifying this button opens the cross-server ranking; in finals it opens the
            // finals awards.
            if (isRankPhase)
                Singleton<KingWarCrossRankView>.Instance.OpenView();
            else
                Singleton<KingWarAwardsShowView>.Instance.OpenView(KingWarAwardsShowView.ShowType.finals);
        }

        private void onFightClick(GameObject go)
        {
            // Each state has one action: ranking starts matchmaking, finals enters the battle, and
            // both end states open the matching top-3 view. The none state does nothing; its
            // button is also disabled.
            if (state == KingWarState.ranking) { ///初赛匹配
                Singleton<KingWarControl>.Instance.request5();
            }
            else if (state == KingWarState.rankingEnd) //初赛top3
            {
                Singleton<KingWarTop3View>.Instance.OpenView(KingWarTop3Type.rank);
            }
            else if (state == KingWarState.finals) //  决赛进入战场
            {
                Singleton<KingWarControl>.Instance.request16();
            }
            else if (state == KingWarState.finalsEnd) //决赛top3
            {
                Singleton<KingWarTop3View>.Instance.OpenView(KingWarTop3Type.finals);
            }
        }

        //初赛右边 查看奖励
        private void onViewAwardsClick(GameObject go)
        {
            // Always opens the qualifying awards; the button sits on right_1, which is shown only
            // in qualifying.
            Singleton<KingWarAwardsShowView>.Instance.OpenView(KingWarAwardsShowView.ShowType.initial);
        }


        #region view隐藏方法
        protected override void HandleBeforeCloseView()
        {
        }
        #endregion

        public override void RegisterUpdateHandler()
        {
            // Register and Cancel must stay paired on the same handler, otherwise a destroyed view
            // would keep receiving updates.
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Ignores updates from any sender other than KingWarMode and any code not listed
            // below.
            if (sender == Singleton<KingWarMode>.Instance)
            {
                switch (code)
                {
                    case 1://阶段改变
                        // Re-reads the phase. Entering none or an end state closes both
                        // matchmaking panels, then the whole view re-renders for the new phase.
                        state = Singleton<KingWarMode>.Instance.state;
                        if (state == KingWarState.none || state == KingWarState.rankingEnd || state == KingWarState.finalsEnd)
                        {
                            //匹配关闭
                            Singleton<MatchingView>.Instance.CloseView();
                            matchOk.SetActive(false);
                        }

                        HandleAfterOpenView(); break;
                    case 2: showMyPrimaryRankInfo(); break; //初赛-我的排名-更新
                    case 3: //初赛-排行榜
                        showRank();
                        showMyPrimaryRankInfo();
                        break;
                    case 5://开始匹配
                        // Opens MatchingView and passes it a callback that sends request6.
                        Singleton<MatchingView>.Instance.OpenView(() =>
                            {
                                Singleton<KingWarControl>.Instance.request6(); 
                            });
                        break;
                    case 6://匹配关闭
                        Singleton<MatchingView>.Instance.CloseView();
                        break;
                    case 7: //开始匹配成功
                        //匹配关闭
                        Singleton<MatchingView>.Instance.CloseView();
                        //打开匹配成功ui

                        matchOk.SetActive(true);
                        // Shows the match-found panel with the enemy's job head and name taken
                        // from KingWarMode.
                        enemyHead.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(Singleton<KingWarMode>.Instance.EnemyJob);
                        enemyName.text = Singleton<KingWarMode>.Instance.EnemyName;
                        break;
                    case 11:  //段位变化
                        Singleton<KingWarPhaseUp>.Instance.OpenView();
                        break;
                    case 12:  //决赛-我的信息
                        showFinalsInfo();
                        break;
                    case 13: //决赛-排名榜
                        showFinalsRank();
                        showFinalsInfo();
                        break;
                }
            }
        }

        public override void Update()
        {
        }
    }
}

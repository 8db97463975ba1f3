/*
 * Drives a game panel with a 4x4 board of gem tiles and two reward tracks, one for score and one
 * for gem level, kept in step with the shared GemRefineMode singleton. A swipe sends a move
 * request, and the reply arrives as data code 2 to SetRewardScore. That call first animates the
 * old layout, using CalcGameTween's slide-and-merge rule, while Update waits out the tween time.
 * The second SetRewardScore call then snaps every cell home and draws the new levels. SetSlider
 * fills each track and makes reached rewards claimable, and the reward handlers show the goods
 * granted.
 */
namespace com.game.module.GemRefine
{
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module.GemRefine;
using com.game.Public.Confirm;
using com.game.consts;
using com.game.vo;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using com.game.module.effect;

    public class GemRefineGameView : BaseView<GemRefineGameView>
    {
        /// <summary>
        /// Direction code of the move awaiting a reply (0 left, 1 right, 2 up, 3 down, as
        /// CacheAngel returns); -1 means none is pending.
        /// </summary>
        private int i_MoveDir = -1;
        /// <summary>
        /// Number of starts that cost nothing; later starts are priced by how far times exceeds
        /// this.
        /// </summary>
        private uint i_FreeStartNum = 3;
        public UISlider m_RewScoreSlider;
        public UIGrid m_RewScoreGrid;
        public UILabel lab_Score;
        public GameObject m_RewScoreGridItem;
        public UISlider m_RewGemSlider;
        public UIGrid m_RewGemGrid;
        public UILabel lab_Gem;
        public GameObject m_RewGemGridItem;
        public UILabel lab_free;
        public UILabel lab_bz;
        private List<RefineInfo> m_RewScroeList;
        private List<RefineInfo> m_RewGemList;
        /// <summary>
        /// Total height the reward rows are spread over; each grid's cellHeight is this divided by
        /// its reward count.
        /// </summary>
        private float i_SliderLength = 320.0f;

        public GameObject m_GameGrid;
        public GameObject m_GameItem;
        public GameObject m_GameBgItem;
        private List<GameCell> m_GameObjList;
        /// <summary>
        /// Spacing between board cells in local units; cell (row r, column c) sits at (c*95,
        /// -r*95).
        /// </summary>
        private float i_GameCellWidth = 95.0f;
        public float f_PlayTime = 0.2f;
        /// <summary>
        /// Set when a move is sent and cleared by the next SetRewardScore; while set, new swipes
        /// are ignored and Update does not count down.
        /// </summary>
        private bool b_SendMove = false;
        /// <summary>
        /// True while cell tweens play; blocks swipes, and SetRewardScore skips redrawing the board
        /// while it is set.
        /// </summary>
        private bool b_IsPlayTween = false;

        private string s_ConfirmStr;
        private SysPriceVo BackPrice;
        private SysPriceVo StartPrice;
        public float f_PlayCurrTime = 0.0f;


        public override string url
        {
            get { return "UI/GemRefine/GemRefineGameView.assetbundle"; }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // Requests the rank info before closing; btn_return below does the same.
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                Singleton<GemRefineMode>.Instance.SendGameRankInfo();
                this.CloseView();
            };
            // Cleared here so InitReward builds both reward lists again for this view instance.
            m_RewScroeList = m_RewGemList = null;
            m_RewScoreSlider = FindInChild<UISlider>("left/slider");
            m_RewScoreGrid = FindInChild<UIGrid>("left/Grid");
            m_RewScoreGridItem = FindChild("left/Grid/Item");
            m_RewScoreGridItem.SetActive(false);
            lab_Score = FindInChild<UILabel>("left/lab_value");

            m_RewGemSlider = FindInChild<UISlider>("right/slider");
            m_RewGemGrid = FindInChild<UIGrid>("right/Grid");
            m_RewGemGridItem = FindChild("right/Grid/Item");
            m_RewGemGridItem.SetActive(false);
            lab_Gem = FindInChild<UILabel>("right/lab_value");

            lab_free = FindInChild<UILabel>("lab_free");
            lab_bz = FindInChild<UILabel>("lab_bz");

            m_GameGrid = FindChild("body/2048/Grid");
            m_GameItem = FindChild("body/2048/Grid/item");
            m_GameBgItem = FindChild("body/2048/Grid/bg");
            m_GameObjList = new List<GameCell>();
            GameObject itemObj;
            GameCell gc;
            // Builds 16 cells row by row, so list index = row*4 + column, matching the layout of
            // gemList and TemGemList. Each spot gets a background copy under a tile copy; the
            // tile's tween starts from its home position so it can be snapped back later.
            for (var i = 0; i < 4; i++)
            {
                for (var j = 0; j < 4; j++)
                {
                    itemObj = NGUITools.AddChild(m_GameGrid, m_GameBgItem);
                    itemObj.transform.localPosition = new Vector3(j * i_GameCellWidth, i * -i_GameCellWidth, 0.0f);
                    itemObj = NGUITools.AddChild(m_GameGrid, m_GameItem);
                    itemObj.transform.localPosition = new Vector3(j * i_GameCellWidth, i * -i_GameCellWidth, 0.0f);
                    gc = new GameCell();
                    gc.ItemObj = itemObj;
                    gc.m_Tween.from = itemObj.transform.localPosition;
                    gc.m_Tween.duration = f_PlayTime;
                    m_GameObjList.Add(gc);
                }
            }
            // Back-out price row is looked up once and reused; diam[0] is the price while the game
            // runs, diam[1] once it is over.
            if (null == BackPrice)
            {
                BackPrice = BaseDataMgr.instance.GetSysPriceVos(4808);
            }
            FindInChild<Button>("btn_start").onClick = delegate(GameObject o)
            {
                // Free while times is below 3. After that, diam[times-3] is the diamond cost, e.g.
                // times 4 uses diam[1]. Past the end of the price array, only an OK alert is shown
                // and no start is sent.
                if (i_FreeStartNum > Singleton<GemRefineMode>.Instance.m_GemInfo.times)
                {
                    com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("GemRefineGameView_100"), string.Empty, delegate()
                    {
                        Singleton<GemRefineMode>.Instance.SendStart();
                    }, string.Empty, null, string.Empty);
                }
                else
                {
                    if (null == StartPrice)
                    {
                        StartPrice = BaseDataMgr.instance.GetSysPriceVos(4809);
                    }
                    // Cannot underflow here: this branch is reached only when times >=
                    // i_FreeStartNum.
                    uint temSub = Singleton<GemRefineMode>.Instance.m_GemInfo.times - i_FreeStartNum;
                    if (temSub < StartPrice.diam.Length)
                    {
                        string temStr = string.Format(LanguageManager.GetWord("GemRefineGameView_200"), StartPrice.diam[temSub]);
                        com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2(temStr, "GEMREFINESTART", delegate()
                        {
                            Singleton<GemRefineMode>.Instance.SendStart();
                        }, string.Empty, null, string.Empty, null);
                    }
                    else
                    {
                        com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkAlertClose(LanguageManager.GetWord("GemRefineGameView_300"), "OK", null, string.Empty);
                    }
                }
            };
            FindInChild<Button>("btn_return").onClick = delegate(GameObject o)
            {
                Singleton<GemRefineMode>.Instance.SendGameRankInfo();
                this.CloseView();
            };
            FindInChild<Button>("btn_back").onClick = delegate(GameObject o)
            {
                // The prompt and the price shown depend on isOver, using the same diam indexes as
                // lab_bz in SetRewardScore.
                if (Singleton<GemRefineMode>.Instance.m_GemInfo.isOver)
                {
                    s_ConfirmStr = string.Format(LanguageManager.GetWord("GemRefineGameView_400"), BackPrice.diam[1]);
                }
                else
                {
                    s_ConfirmStr = string.Format(LanguageManager.GetWord("GemRefineGameView_500"), BackPrice.diam[0]);
                }
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2(s_ConfirmStr, "GEMREFINEBACK", delegate()
                {
                    Singleton<GemRefineMode>.Instance.SendBackout();
                }, string.Empty, null, string.Empty, null);
            };
           
            GameObject mFindChild = FindChild("body/Drag");
            
            // A swipe counts only when no tween is playing, no move awaits a reply and the drag
            // vector is longer than 50. The direction is stored so the reply can animate the right
            // way.
            mFindChild.AddComponent<GemRefineDrag>().OnDragEndDelegate = delegate(Vector3 o_Target)
            {
                if ((!b_IsPlayTween) && (!b_SendMove) && (o_Target.magnitude > 50.0f))
                {
                    b_SendMove = true;
                    i_MoveDir = CacheAngel(o_Target);
                    Singleton<GemRefineMode>.Instance.SendMove((byte)i_MoveDir);
                }
            };
            
        }

        public override void RegisterUpdateHandler()
        {
            // Must stay paired with CancelUpdateHandler so the singleton's events do not keep
            // calling a closed view.
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GemRefineMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GemRefineMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            // Requests the board state and builds the reward rows right away. SetSlider indexes
            // both reward lists, so they must exist before a code 2 refresh arrives.
            Singleton<GemRefineMode>.Instance.SendGameInfo();
            InitReward();
        }

        public void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                // Board or score data changed, whether from a move reply or a plain info refresh.
                case 2:
                    SetRewardScore();
                    break;
                case 3:
                    com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("GemRefineGameView_700"), "OK", null, string.Empty);
                    break;
                // Rewards granted on a copy of the game info: every entry flagged 1 adds the goods
                // of the reward at the same index. The alert completes only if at least one item
                // was added, and the copy is cleared so it is shown just once.
                case 5:
                    if (null != Singleton<GemRefineMode>.Instance.m_GemInfoCopy)
                    {
                        int i = 0;
                        var temList = Singleton<GemRefineMode>.Instance.GemRewardByType(GemRefineMode.REWARDTYPE.SCORE);
                        for (int j = 0; j < Singleton<GemRefineMode>.Instance.m_GemInfoCopy.scoreReward.Count; j++)
                        {
                            if (1 == Singleton<GemRefineMode>.Instance.m_GemInfoCopy.scoreReward[j])
                            {
                                i++;
                                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(temList[j].reward[0], temList[j].reward[1]);
                            }
                        }
                        temList = Singleton<GemRefineMode>.Instance.GemRewardByType(GemRefineMode.REWARDTYPE.GEM);
                        for (int j = 0; j < Singleton<GemRefineMode>.Instance.m_GemInfoCopy.gemReward.Count; j++)
                        {
                            if (1 == Singleton<GemRefineMode>.Instance.m_GemInfoCopy.gemReward[j])
                            {
                                i++;
                                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(temList[j].reward[0], temList[j].reward[1]);
                            }
                        }
                        if (i > 0)
                        {
                            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                        }
                        Singleton<GemRefineMode>.Instance.m_GemInfoCopy = null;
                    }
                    break;
            }
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                // A single reward was claimed: its goods are shown by type and index, then fresh
                // game info is requested to update the reward flags.
                case 3:
                    Proto.GemProduceGetRewardMsg_107_6 temInfo = (param as Proto.GemProduceGetRewardMsg_107_6);
                    var temVo = Singleton<GemRefineMode>.Instance.GemRewardByIndex(temInfo.type, temInfo.index);
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(temVo.reward[0], temVo.reward[1]);
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                    Singleton<GemRefineMode>.Instance.SendGameInfo();
                    break;
            }
        }

        public override void Update()
        {
            // Runs only after the move reply has started the tween. The 0.05 s slack lets the
            // tweens finish before StopTween. The second SetRewardScore then finds both flags
            // false and redraws the board from the new gemList.
            if (b_IsPlayTween && !b_SendMove)
            {
                f_PlayCurrTime = f_PlayCurrTime + Time.deltaTime;
                if (f_PlayCurrTime > (f_PlayTime + 0.05f))
                {
                    f_PlayCurrTime = 0;
                    b_IsPlayTween = false;
                    StopTween();
                    SetRewardScore();
                }
            }
        }

        public void SetRewardScore()
        {
            // Refreshes both reward tracks and labels, then either starts the move animation or
            // redraws the board.
            SetSlider(GemRefineMode.REWARDTYPE.SCORE, m_RewScoreSlider);
            lab_Score.text = Singleton<GemRefineMode>.Instance.m_GemInfo.score.ToString();
            
            SetSlider(GemRefineMode.REWARDTYPE.GEM, m_RewGemSlider);
            lab_Gem.text = Singleton<GemRefineMode>.Instance.m_GemInfo.gemLvl.ToString() + LanguageManager.GetWord("GemRefineGameView_800");
            // Remaining free starts, e.g. times 1 gives "2"; compared first because the values are
            // unsigned.
            lab_free.text = i_FreeStartNum > Singleton<GemRefineMode>.Instance.m_GemInfo.times ? (i_FreeStartNum - Singleton<GemRefineMode>.Instance.m_GemInfo.times).ToString() : "0";
            if (Singleton<GemRefineMode>.Instance.m_GemInfo.isOver)
            {
                lab_bz.text = BackPrice.diam[1].ToString();
            }
            else
            {
                lab_bz.text = BackPrice.diam[0].ToString();
            }


            // First call after a move reply: only the animation starts, from the old layout, and
            // the cells keep their old gems until Update calls back here.
            if (b_SendMove)
            {
                b_SendMove = false;
                if (i_MoveDir != -1)
                {
                    b_IsPlayTween = true;
                    SetTweenPoint(i_MoveDir);
                    i_MoveDir = -1;
                }
            }
            else
            {
                // Snaps each tile back to its home position and shows the level at the same index;
                // skipped during a tween so the animation is not cut short.
                if ((!b_IsPlayTween) && (null != Singleton<GemRefineMode>.Instance.m_GemInfo.gemList))
                {
                    for (int i = 0; i < Singleton<GemRefineMode>.Instance.m_GemInfo.gemList.Count; i++)
                    {
                        m_GameObjList[i].ItemObj.transform.localPosition = m_GameObjList[i].m_Tween.from;
                        m_GameObjList[i].SetGem(Singleton<GemRefineMode>.Instance.m_GemInfo.gemList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Disables every cell tween so none keeps moving once the board is redrawn.
        /// </summary>
        public void StopTween()
        {
            foreach (GameCell mCell in m_GameObjList)
            {
                mCell.m_Tween.enabled = false;
            }
        }

        /// <summary>
        /// Animates the pre-move layout TemGemList in the swipe direction. Each line of four is
        /// scanned starting from the edge the tiles move toward, so tiles fill slots from that edge
        /// inward. The shared scan state is reset at the start of each line.
        /// </summary>
        private void SetTweenPoint(int dir)
        {
            var temGemList = Singleton<GemRefineMode>.Instance.TemGemList;
            GameCalcTweenData temData = new GameCalcTweenData();

            switch (dir)
            {
                // Left: each row scans columns 0 to 3, filling from column 0.
                case 0:
                    for (int i = 0; i < 4; i++)
                    {
                        temData.LaLvl = 0;
                        temData.MovePosX = 0;
                        temData.MovePosY = i;
                        for (int j = 0; j < 4; j++)
                        {
                            CalcGameTween(temGemList, temData, i, j, 1, 0);
                        }
                    }
                    break;
                // Right: each row scans columns 3 to 0, filling from column 3.
                case 1:
                    for (int i = 0; i < 4; i++)
                    {
                        temData.LaLvl = 0;
                        temData.MovePosX = 3;
                        temData.MovePosY = i;
                        for (int j = 3; j >= 0; j--)
                        {
                            CalcGameTween(temGemList, temData, i, j, -1, 0);
                        }
                    }
                    break;
                // Up: each column i scans rows 0 to 3, index j*4+i, filling from row 0, the top,
                // since rows go down in y.
                case 2:
                    for (int i = 0; i < 4; i++)
                    {
                        temData.LaLvl = 0;
                        temData.MovePosX = i;
                        temData.MovePosY = 0;
                        for (int j = 0; j < 4; j++)
                        {
                            CalcGameTween(temGemList, temData, j, i, 0, 1);
                        }
                    }
                    break;
                // Down: each column scans rows 3 to 0, filling from row 3.
                case 3:
                    for (int i = 0; i < 4; i++)
                    {
                        temData.LaLvl = 0;
                        temData.MovePosX = i;
                        temData.MovePosY = 3;
                        for (int j = 3; j >= 0; j--)
                        {
                            CalcGameTween(temGemList, temData, j, i, 0, -1);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles one cell of a scan: empty cells are skipped. A tile equal to the last unmerged
        /// tile slides onto that tile's slot and clears LaLvl, so it cannot merge twice. Any other
        /// tile slides to the next free slot and becomes the merge candidate. For a left move of
        /// row levels [1,1,0,2], cell 0 goes to column 0, cell 1 merges into column 0, and cell 3
        /// goes to column 1.
        /// </summary>
        private void CalcGameTween(List<byte> gemlist, GameCalcTweenData par, int i, int j, int Xdir, int Ydir)
        {
            int temNum = i * 4 + j;
            par.CuLvl = gemlist[temNum];
            if (par.CuLvl == 0)
            {
                return;
            }
            else if (par.CuLvl == par.LaLvl)
            {
                par.LaLvl = 0;
                // Steps back to the slot just used, then the shared advance at the end restores
                // the position, so the next tile lands right after the merged one.
                par.MovePosX -= Xdir;
                par.MovePosY -= Ydir;
                m_GameObjList[temNum].m_Tween.to = new Vector3(par.MovePosX * i_GameCellWidth, par.MovePosY * -i_GameCellWidth, 0);
                m_GameObjList[temNum].m_Tween.enabled = true;
                m_GameObjList[temNum].m_Tween.Replay(true);
            }
            else
            {
                par.LaLvl = par.CuLvl;
                m_GameObjList[temNum].m_Tween.to = new Vector3(par.MovePosX * i_GameCellWidth, par.MovePosY * -i_GameCellWidth, 0);
                m_GameObjList[temNum].m_Tween.enabled = true;
                m_GameObjList[temNum].m_Tween.Replay(true);
            }
            par.MovePosX += Xdir;
            par.MovePosY += Ydir;
        }

        /// <summary>
        /// Builds each reward track only once per view instance. The last gem reward row gets its
        /// own label text in place of the formatted value.
        /// </summary>
        public void InitReward()
        {
            if (null == m_RewScroeList)
            {
                var temList = Singleton<GemRefineMode>.Instance.GemRewardByType(GemRefineMode.REWARDTYPE.SCORE);
                m_RewScroeList = new List<RefineInfo>();
                InitReward(temList, m_RewScroeList, m_RewScoreGrid, "{0}");
            }
            if (null == m_RewGemList)
            {
                var temList = Singleton<GemRefineMode>.Instance.GemRewardByType(GemRefineMode.REWARDTYPE.GEM);
                m_RewGemList = new List<RefineInfo>();
                InitReward(temList, m_RewGemList, m_RewGemGrid, LanguageManager.GetWord("GemRefineGameView_900"));
                m_RewGemList[m_RewGemList.Count - 1].lab_Name.text = LanguageManager.GetWord("GemRefineGameView_1000");
            }
        }

        /// <summary>
        /// Walks the rewards from last to first, adding grid children in that reverse order.
        /// Inserting at index 0 leaves the list in the same order as rewardVos, so list index i
        /// matches reward index i and the status flags used in SetSlider.
        /// </summary>
        private void InitReward(List<SysGemRewardVo> rewardVos, List<RefineInfo> RewScroeList, UIGrid RewScoreGrid,string name)
        {
            for (int i = rewardVos.Count - 1; i >= 0; i--)
            {
                SysGemRewardVo temVo = rewardVos[i];
                RefineInfo temRefine = new RefineInfo();
                temRefine.ItemObj = NGUITools.AddChild(RewScoreGrid.gameObject, m_RewScoreGridItem);
                temRefine.ItemObj.SetActive(true);
                temRefine.lab_Name.text = string.Format(name, temVo.value.ToString());
                temRefine.m_Vo = temVo;

                // 图标
                
                temRefine.m_ItemContainer.setGoods(temVo.reward[0], 0, true);
                temRefine.m_ItemContainer.setItemCount(temVo.reward[1], true, false);
                temRefine.m_ItemContainer.isEnabled = true;
                temRefine.m_ItemContainer.updateGoodsSprite();

                RewScroeList.Insert(0,temRefine);
                
            }
            // E.g. 4 rewards spread over 320 gives rows 80 apart.
            RewScoreGrid.cellHeight = i_SliderLength / RewScroeList.Count;
            RewScoreGrid.Reposition();
        }
        
        /// <summary>
        /// Applies each reward's status flag and sets the fill. Each of n rewards is worth 1/n.
        /// Every threshold at or below the current value adds a full share, plus the fraction of
        /// the gap between the highest reached and lowest unreached thresholds. For thresholds 100,
        /// 200, 300, 400 and a value of 250: 0.5 + (50/100)*0.25 = 0.625.
        /// </summary>
        private void SetSlider(GemRefineMode.REWARDTYPE RewType, UISlider slider)
        {
            float value;
            List<RefineInfo> temList;
            List<byte> StatusCopy;
            var temVoList = Singleton<GemRefineMode>.Instance.GemRewardByType(RewType);
            if (RewType == GemRefineMode.REWARDTYPE.SCORE)
            {
                value = Singleton<GemRefineMode>.Instance.m_GemInfo.score;
                StatusCopy = Singleton<GemRefineMode>.Instance.m_GemInfo.scoreReward;
                temList = m_RewScroeList;
            }
            else
            {
                value = Singleton<GemRefineMode>.Instance.m_GemInfo.gemLvl;
                StatusCopy = Singleton<GemRefineMode>.Instance.m_GemInfo.gemReward;
                temList = m_RewGemList;
            }
            float temValue = 1.0f / temList.Count;
            float temSslider = 0.0f;
            // Stays UInt32.MaxValue when every threshold is reached, so the final partial term is
            // near 0. max stays 0 when none is reached, so the term becomes value/min.
            float min = UInt32.MaxValue;
            float max = 0;
            for (int i = 0; i < temList.Count; i++)
            {
                int test = StatusCopy[i];
                temList[i].SetObjType(test);
                // Flag 1 means claimable: the effect shows and a click claims the reward, in place
                // of the long-press tip. Any other flag turns the effect and click off.
                if (1 == test)
                {
                    // Copied into locals declared inside the loop so each click closure sends its
                    // own reward's type and value.
                    byte TemRewType = (byte)(int)RewType;
                    byte TemRewCode = (byte)temVoList[i].value;
                    SetRewardEffect(temList[i].m_ItemContainer, true);
                    temList[i].m_ItemContainer.isShowTipsForLongPress = false;
                    temList[i].m_ItemContainer.onClick = delegate(GameObject o)
                    {
                        Singleton<GemRefineMode>.Instance.SendGetReward(TemRewType, TemRewCode);
                    };
                }
                else
                {
                    SetRewardEffect(temList[i].m_ItemContainer, false);
                    temList[i].m_ItemContainer.isShowTipsForLongPress = true;
                    temList[i].m_ItemContainer.onClick = null;
                }

                if (temList[i].m_Vo.value <= value)
                {
                    temSslider += temValue;
                    max = max > temList[i].m_Vo.value ? max : temList[i].m_Vo.value;

                };
                if (temList[i].m_Vo.value > value)
                {
                    min = min < temList[i].m_Vo.value ? min : temList[i].m_Vo.value;
                }
            }
            temSslider += (value - max) / (min - max) * temValue;
            slider.value = temSslider;
        }

        /// <summary>
        /// Maps a swipe to a direction code along its dominant axis. Mostly up gives 2 and mostly
        /// down gives 3. Otherwise right gives 1 and left gives 0. A swipe that passes no test
        /// stays 0.
        /// </summary>
        protected int CacheAngel(Vector3 dir)
        {
            int InputTag = 0;
            float _up = Vector3.Dot(Vector3.up, dir.normalized);
            float _right = Vector3.Dot(Vector3.right, dir.normalized);
            if (_up > Mathf.Abs(_right))
            {
                InputTag = 2;
            }
            else if (-_up > Mathf.Abs(_right))
            {
                InputTag = 3;
            }
            else if (_right > 0.0f)
            {
                InputTag = 1;
            }
            else if (_right < 0.0f)
            {
                InputTag = 0;
            }
            return InputTag;
        }
        /// <summary>
        /// Shows or hides a child named "r_effect" on the container. If none exists and it should
        /// show, the effect prefab is loaded asynchronously and attached once.
        /// </summary>
        private void SetRewardEffect(ItemContainer ic, bool showEffect = true)
        {
            if (null == ic)
            {
                return;
            }
            GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (null != eff)
            {
                eff.SetActive(showEffect);
            }
            else if (showEffect)
            {
                string url = UrlUtils.GetUIEffectUrl("30054");
                AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject effectPrefab) =>
                {
                    // The load finishes later, so the callback quits if the view has closed. It
                    // looks for the child again in case an earlier load already added it.
                    if (!IsOpened)
                        return;
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (null != eff)
                    {
                        eff.SetActive(showEffect);
                    }
                    else if (null != effectPrefab)
                    {
                        // Kept inactive while it is re-parented under the container. The prefab's
                        // own scale is restored, since re-parenting can change it. Naming it
                        // "r_effect" lets later calls find and toggle it.
                        eff = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
                        CommonEffectControler.DoGameObject(eff, url);
                        eff.SetActive(false);
                        Vector3 vec = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = vec;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                }, null, true, true, false);
            }
        }

        /// <summary>
        /// One reward row: its root object, the item container showing the goods, the reward data
        /// and its label.
        /// </summary>
        private class RefineInfo
        {
            private GameObject m_ItemObj;
            public ItemContainer m_ItemContainer;
            public SysGemRewardVo m_Vo;
            public UILabel lab_Name;

            public GameObject ItemObj
            {
                get
                {
                    return m_ItemObj;
                }
                // Resolves the row's label and the container on its "gem" child, adding an
                // ItemContainer if there is none.
                set
                {
                    m_ItemObj = value;
                    lab_Name = NGUITools.FindInChild<UILabel>(m_ItemObj, null);
                    m_ItemContainer = NGUITools.FindInChild<ItemContainer>(m_ItemObj, "gem");
                    if (null == m_ItemContainer)
                    {
                        m_ItemContainer = NGUITools.FindChild(m_ItemObj, "gem").AddComponent<ItemContainer>();
                    }
                    m_ItemContainer.initContainer();
                    m_ItemContainer.updateGoodsSprite();
                }
            }

            /// <summary>
            /// Flag 0 grays the icon and background; 1 and any other value show them in color.
            /// </summary>
            public void SetObjType(int value)
            {
                if (0 == value)
                {
                    m_ItemContainer.spriteIcon.IsGray = true;
                    m_ItemContainer.spriteEffectBackground.IsGray = true;
                }
                else if (1 == value)
                {
                    m_ItemContainer.spriteIcon.IsGray = false;
                    m_ItemContainer.spriteEffectBackground.IsGray = false;
                }
                else
                {
                    m_ItemContainer.spriteIcon.IsGray = false;
                    m_ItemContainer.spriteEffectBackground.IsGray = false;
                }
            }
        }

        /// <summary>
        /// One board cell: the tile object, its position tween and the container showing the gem.
        /// </summary>
        private class GameCell
        {
            private GameObject m_ItemObj;
            public ItemContainer m_ItemContainer;
            public TweenPosition m_Tween;

            public GameObject ItemObj
            {
                get
                {
                    return m_ItemObj;
                }
                // Takes the first TweenPosition under the tile and sets up the gem container
                // showing the empty icon until SetGem is called.
                set
                {
                    m_ItemObj = value;
                    m_Tween = NGUITools.FindInChild<TweenPosition>(m_ItemObj, null);
                    m_ItemContainer = NGUITools.FindInChild<ItemContainer>(m_ItemObj, "gem");
                    if (null == m_ItemContainer)
                    {
                        m_ItemContainer = NGUITools.FindChild(m_ItemObj, "gem").AddComponent<ItemContainer>();
                    }
                    m_ItemContainer.initContainer();
                    m_ItemContainer.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true);
                    m_ItemContainer.updateGoodsSprite();
                }
            }

            /// <summary>
            /// Converts the level to an item id through GetGemID before drawing it.
            /// </summary>
            public void SetGem(uint GemLvl)
            {
                GemLvl = Singleton<GemRefineMode>.Instance.GetGemID(GemLvl);
                Singleton<ItemManager>.Instance.InitItem(m_ItemContainer, GemLvl, ItemType.BaseGoods);
            }

            public void PlayTween()
            {
                m_Tween.Play();
            }
        }

        /// <summary>
        /// Scan state shared along one line. LaLvl is the level of the last tile that can still
        /// merge (0 for none), CuLvl is the level being handled, and MovePosX/MovePosY is the next
        /// free slot.
        /// </summary>
        private class GameCalcTweenData
        {
            public byte LaLvl;
            public byte CuLvl;
            public int MovePosX;
            public int MovePosY;
        }
    }
}

/*
 * Vote page of the King panel: it shows up to three candidates from KingMode.VoteRoles, each with
 * a vote button, and hosts KingRankView in its "right" child in vote mode. Opening the page opens
 * the rank view and fills the candidate slots. KingMode data code 7 redraws the candidates and
 * code 8 redraws the vote counters. A vote calls requestVote and opens the waiting view; this
 * happens at once when GetVotePrice returns 0 and after an OK/Cancel confirmation otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Rules;
using com.game.Public.Confirm;
using com.game.Public.Message;
using PCustomDataType;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

namespace Assets.Scripts.com.game.module.King
{
    public class KingVoteView : BaseView<KingVoteView>
    {
        private List<GameObject> voteRoles;

        private UILabel labHasVote;
        private UILabel labRemainVote;

        protected override void Init()
        {
            FindInChild<Button>("left/help").onPress = (go, state)=>
            {
                RulesView.instance.ShowWindow(254);
            };
            voteRoles = new List<GameObject>();
            // The three slots are renamed "1", "2" and "3" so the vote button handler can recover
            // its slot from its parent's name.
            for (int i = 1; i <= 3; i++)
            {
                GameObject voteRole = FindChild("left/Heroes/Hero_" + i);
                voteRole.name = i.ToString();
                voteRoles.Add(voteRole);
            }

            labHasVote = this.FindInChild<UILabel>("left/todoy_has_vote");
            labRemainVote = this.FindInChild<UILabel>("left/todoy_remain_vote");
            // The rank view is bound to this page's "right" child before it is opened in
            // HandleAfterOpenView.
            Singleton<KingRankView>.Instance.gameObject = FindChild("right");
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        private void AddTimesOnClick(GameObject go)
        {
            
        }

        protected override void HandleAfterOpenView()
        {
            // The rank view is opened as a child of this page in vote mode, which selects its
            // vote-page offset and the "NGUI" layer.
            Singleton<KingRankView>.Instance.OpenView(gameObject, KingRankView.OpenMode.VoteViewMode);
            ShowVoteRoles();
        }       

        private void ShowVoteRoles()
        {              
            for (int i = 0; i < voteRoles.Count; i++)
            { 
                // Slots past the number of candidates are hidden; candidates past the third have
                // no slot and are not shown.
                if (i < Singleton<KingMode>.Instance.VoteRoles.Count)
                {
                    voteRoles[i].SetActive(true);
                    PKingVoteRole info = Singleton<KingMode>.Instance.VoteRoles[i];
                    NGUITools.FindInChild<UILabel>(voteRoles[i], "name").text = info.name;
                    NGUITools.FindInChild<UILabel>(voteRoles[i], "myvote").text = info.myVote.ToString();
                    NGUITools.FindInChild<UILabel>(voteRoles[i], "curvote").text = info.voteNum.ToString();
                    UISprite headSprite = NGUITools.FindInChild<UISprite>(voteRoles[i], "head/icon");
                    headSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    headSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);

                    Singleton<global::com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(info.level, NGUITools.FindChild(voteRoles[i], "head/reborn"),
                         NGUITools.FindChild(voteRoles[i], "head/noReborn"),"[4e321e]");
                    Button voteButton = NGUITools.FindInChild<Button>(voteRoles[i], "btn_vote");
                    // Assigning onClick replaces the handler from the previous redraw, so redraws
                    // do not stack handlers. The slot index is read from the button's parent name
                    // when clicked ("2" selects VoteRoles[1]), so the button must be a direct
                    // child of its slot.
                    voteButton.onClick = (GameObject obj) =>
                    {
                        int id = int.Parse(obj.transform.parent.name);                      
                        PKingVoteRole role = Singleton<KingMode>.Instance.VoteRoles[id - 1];

                        // Once the votes used equal the maximum, a message is shown and nothing is
                        // sent.
                        if (Singleton<KingMode>.Instance.VoteInfo.voteCount == Singleton<KingMode>.Instance.VoteInfo.voteMax)
                        {
                            MessageManager.Show(LanguageManager.GetWord("KingVoteView_100"));
                            return;
                        }
                        uint price = GetVotePrice();
                        if (price == 0)
                        {
                            // A free vote is sent at once, and the waiting view covers the page
                            // until the reply arrives.
                            Singleton<KingMode>.Instance.requestVote(role.id);
                            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                        }
                        else
                        {
                            // For a paid vote the price is formatted into the confirmation text,
                            // and the request is sent only if the player confirms.
                            string confirmText = string.Format(LanguageManager.GetWord("KingVoteView_200"), price);
                            ConfirmMgr.Instance.ShowOkCancelAlert(confirmText, "OK_CANCEL", delegate() {
                                Singleton<KingMode>.Instance.requestVote(role.id);
                                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                            });
                        }
                    };

                }
                else
                {
                    voteRoles[i].SetActive(false);
                }
            }


        }

        protected override void HandleBeforeCloseView()
        {
            // Closes the rank view this page opened.
            Singleton<KingRankView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<KingMode>.Instance)
            {
                // Code 8 refreshes only the counters; code 7 redraws the candidate slots.
                if (code == 8)
                {
                    ShowVoteInfo();
                }
                else if (code == 7)
                {
                    ShowVoteRoles();
                }
            }     
        }

        private void ShowVoteInfo()
        {
            labHasVote.text = string.Format(LanguageManager.GetWord("KingVoteView_300"), Singleton<KingMode>.Instance.VoteInfo.voteCount, Singleton<KingMode>.Instance.VoteInfo.voteMax);
            // The second label shows the price of the next vote, using the same rule as the vote
            // button.
            labRemainVote.text = string.Format(LanguageManager.GetWord("KingVoteView_400"), GetVotePrice());
        }

        private uint GetVotePrice()
        {
            // The first vote (count 0) is free, and 0 is also returned when all votes are used.
            // Otherwise the price is diam[voteCount - 1]: with 2 votes used, diam[1] is the price
            // of the third vote. The diam list must therefore have at least voteMax - 1 entries.
            if (Singleton<KingMode>.Instance.VoteInfo.voteCount == 0 || Singleton<KingMode>.Instance.VoteInfo.voteCount == Singleton<KingMode>.Instance.VoteInfo.voteMax)
            {
                return 0;
            }
            SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4806u);
            return price.diam[Singleton<KingMode>.Instance.VoteInfo.voteCount - 1];           
        }

        float lastCheck;
        public override void Update()
        {
            if (UnityEngine.Time.time - lastCheck < 10f)
            {
                lastCheck = UnityEngine.Time.time;
            }
        }
    }
}

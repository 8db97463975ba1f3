/*
 * Shows the King challenge screen. The left panel ranks players by repu for up to five servers.
 * The right panel shows the player's own repu, fight power, win-count text, remaining challenges
 * and up to four opponents. Init caches the widgets and renames the opponent slots by number; the
 * server toggles are also numbered by child name, so click handlers can turn a GameObject name
 * back into a list index. Opening the view selects the player's own server toggle, and that
 * toggle's state change draws the server's ranking and the player's own row. KingMode's
 * dataUpdated event redraws the right panel. The refresh and fight buttons send requests through
 * KingMode and open WaitingView, which KingControl closes.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.vo;
using com.game.data;
using System;
using com.game.utils;

using com.game.Public.Message;
using com.game.module.Club;
using com.game.Public.UICommon;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.Public.Rules;
using com.game.module.RoleReborn;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.King
{
    public class KingFightView : BaseView<KingFightView>
    {
        private List<UIToggle> serverToggles = null;
        private GameObject myRankInfo = null;

        private UIGrid grid = null;
        private UIScrollView scrollView = null;

        private GameObject itemObj = null;
        private List<GameObject> rankItems = null;

        private GameObject none = null;
        /// <summary>
        /// Index into KingMode.RepuRanks of the server whose ranking is shown. It runs from 0 to 4,
        /// matching the five server toggles.
        /// </summary>
        private int showServerIndex;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// The four opponent slots, renamed "1" to "4" in Init. A fight button reads its parent's
        /// name to find its opponent.
        /// </summary>
        private List<GameObject> enemyObjs;
        private UILabel labMyRepu;
        private UILabel labMyFight;
        private UILabel labRewardTip;
        private UILabel labRemainCount;
        private Button btnRefresh;

        protected override void Init()
        {
            this.FindInChild<Button>("left/help").onPress = (go, state) => { RulesView.instance.ShowWindow(254); };
            enemyObjs = new List<GameObject>();
            // Each slot is renamed to its 1-based number, e.g. Hero_3 becomes "3". The fight
            // button handler parses that name to reach KingEnemys[2].
            for (int i = 1; i <= 4; i++)
            {
                GameObject enemyObj = this.FindChild("right/Heroes/Hero_" + i);
                enemyObj.name = i.ToString();
                enemyObjs.Add(enemyObj);
            }

            serverToggles = new List<UIToggle>();
            // Toggles are found by the child names "1" to "5", and OnServerToggleChange parses
            // UIToggle.current.name, so these names must stay numeric.
            for (int i = 0; i < 5; i++)
            {
                UIToggle toggle1 =this.FindInChild<UIToggle>("left/Servers/" + (i + 1));
                serverToggles.Add(toggle1);
                toggle1.onStateChange = OnServerToggleChange;
            }

            rankItems = new List<GameObject>();
            // The first row in the grid is the clone template. It stays in the pool as
            // rankItems[0] and is hidden until data fills it.
            itemObj = FindChild("left/rank/ScrollView/Grid/001");

            itemObj.SetActive(false);
            rankItems = new List<GameObject>();
            rankItems.Add(itemObj);

            grid = this.FindInChild<UIGrid>("left/rank/ScrollView/Grid");
            scrollView = this.FindInChild<UIScrollView>("left/rank/ScrollView");
            // After each grid layout the scroll view resets its position, so a newly drawn list
            // starts from the beginning.
            grid.onReposition = scrollView.ResetPosition;

            var item = this.FindChild("right/item");
            var container = item.GetComponent<ItemContainer>();
            if (container == null)
            {
                container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
            }
            // The right-side item shows the MONEY_CONBAT goods icon. It is set once here and not
            // changed on data updates.
            container.setGoods(GoodsType.MONEY_CONBAT, 0, true);
            container.updateGoodsSprite();
            labMyRepu = this.FindInChild<UILabel>("right/MyRepu/Value");
            labMyFight = this.FindInChild<UILabel>("right/MyFightPoint/Value");
            labRewardTip = this.FindInChild<UILabel>("right/rewardtip");
            btnRefresh = this.FindInChild<Button>("right/btn_refresh");
            labRemainCount = this.FindInChild<UILabel>("right/Value");

            btnRefresh.onClick = RefreshOnClick;
            none = this.FindChild("left/rank/none");
            myRankInfo = this.FindChild("left/rank/myinfo");
        }

        void DefPetOnClick(GameObject go)
        {
        }

        void RefreshOnClick(GameObject go)
        {
            // The waiting screen stays up until KingControl receives an enemy list and closes it.
            Singleton<KingMode>.Instance.requestEnemys();

            Singleton<WaitingView>.Instance.OpenView();
        }
        void OnServerToggleChange(bool state)
        {
            // The handler runs both for the toggle turned off and for the one turned on; only the
            // one turned on redraws. For example, toggle "2" gives showServerIndex 1.
            if (state)
            {
                string servNo = UIToggle.current.name;
                showServerIndex = int.Parse(servNo) - 1;
                ShowRepuRank();
                ShowMyRankInfo();
            }
        }

        void ShowRepuRank()
        {
            // A missing or empty ranking hides every pooled row and shows the none marker instead.
            // RepuRanks must still have an entry at showServerIndex.
            if (Singleton<KingMode>.Instance.RepuRanks == null || Singleton<KingMode>.Instance.RepuRanks[showServerIndex].list.Count==0)
            {
                for (int i = 0; i < rankItems.Count; i++)
                {
                    rankItems[i].SetActive(false);
                }
                none.SetActive(true);
                return;
            }
            none.SetActive(false);
          
            var count = Singleton<KingMode>.Instance.RepuRanks[showServerIndex].list.Count;
            var totalItemCount = rankItems.Count;
            // Only grows the row pool. With the template plus 3 rows already pooled (4 rows) and
            // 10 entries, 6 clones are added. When there are fewer entries than rows the loop does
            // not run, and the extra rows are hidden below.
            for (int i = 0; i < count - totalItemCount; i++)
            {
                // Each clone takes the template's name and parent, a reset local transform and the
                // NGUI layer, so it is laid out like the template inside the grid.
                var newItemObj = GameObject.Instantiate(itemObj) as GameObject;
                newItemObj.gameObject.name = itemObj.gameObject.name;
                newItemObj.transform.parent = itemObj.transform.parent.transform;
                newItemObj.transform.localPosition = Vector3.zero;
                newItemObj.transform.localRotation = Quaternion.identity;
                newItemObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(newItemObj, LayerMask.NameToLayer("NGUI"));
                rankItems.Add(newItemObj);
            }
            for (int i = 0; i < rankItems.Count; i++)
            {
                if (i < count)
                {
                    SetRankItem(rankItems[i], Singleton<KingMode>.Instance.RepuRanks[showServerIndex].list[i]);
                }
                else
                {
                    rankItems[i].SetActive(false);
                }
            }
            // Lays out the active rows and, through the onReposition set in Init, resets the
            // scroll view.
            grid.Reposition();
        }

        private void SetRankItem(GameObject rankItem, PKingRepuRankInfo rankInfo)
        {
            rankItem.SetActive(true);
            // Rows are named by zero-padded rank, e.g. pos 7 becomes "0007", so name order matches
            // rank order up to 9999.
            rankItem.name = string.Format("{0:d4}", rankInfo.pos);
            var posLabel = NGUITools.FindInChild<UILabel>(rankItem, "top");
            var icon = NGUITools.FindInChild<UISprite>(rankItem, "icon");
            // Ranks 1 to 3 show a medal sprite and hide the number. Any other rank shows the
            // number and hides the sprite.
            switch (rankInfo.pos)
            {
                case 1:
                case 2:
                case 3:
                    icon.spriteName = UIUtils.GetRankSpriteName(rankInfo.pos);
                    NGUITools.SetActive(icon, true);
                    NGUITools.SetActive(posLabel, false);
                    break;
                default:
                    posLabel.text = rankInfo.pos.ToString();
                    NGUITools.SetActive(posLabel, true);
                    NGUITools.SetActive(icon, false);
                    break;
            }
            // The background alternates by rank parity: even ranks use one sprite and odd ranks
            // the other.
            NGUITools.FindInChild<UISprite>(rankItem, "Sprite").spriteName = rankInfo.pos % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            NGUITools.FindInChild<UILabel>(rankItem, "name").text = rankInfo.name;
            NGUITools.FindInChild<UILabel>(rankItem, "txt1").text = rankInfo.repu.ToString();
             // This is the reward config for the row's rank. goods[0] is passed as the goods id
             // and goods[1] as the shown count.
             var vo = Singleton<KingMode>.Instance.GetKingRankVo(rankInfo.pos,1);

            GameObject item = NGUITools.FindChild(rankItem, "item");
            ItemContainer container = item.GetComponent<ItemContainer>();
            if (container == null)
            {
                container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
            }
            container.setGoods(vo.goods[0],0, true);
            container.setItemCount(vo.goods[1],true,false);

            container.updateGoodsSprite();
        }

        private void ShowMyRankInfo()
        {
            var servId = Singleton<KingMode>.Instance.RepuRanks[showServerIndex].servId;
            // The own-rank row appears only when the selected server is the player's own server.
            if (servId != MeVo.instance.serverId)
            {
                myRankInfo.SetActive(false);
            }
            else
            {
                myRankInfo.SetActive(true);
                // A myRankPos of 0 or less means no rank, so a fallback text is shown instead of a
                // number.
                NGUITools.FindInChild<UILabel>(myRankInfo, "top").text = Singleton<KingMode>.Instance.myRankPos > 0 ? Singleton<KingMode>.Instance.myRankPos.ToString() : LanguageManager.GetWord("KingFightView_100");
                NGUITools.FindInChild<UILabel>(myRankInfo, "name").text = MeVo.instance.Name;
                NGUITools.FindInChild<UILabel>(myRankInfo, "txt1").text = Singleton<KingMode>.Instance.SelfInfo.repu.ToString();
                var vo = Singleton<KingMode>.Instance.GetKingRankVo(Singleton<KingMode>.Instance.myRankPos, 1);

                var item = NGUITools.FindChild(myRankInfo, "item");
                // When the player's rank has no reward config, the reward item is hidden instead
                // of being filled.
                if (vo != null)
                {
                    item.SetActive(true);
                    var container = item.GetComponent<ItemContainer>();
                    if (container == null)
                    {
                        container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                    }
                    container.setGoods(vo.goods[0], 0, true);
                    container.setItemCount(vo.goods[1], true, false);

                    container.updateGoodsSprite();
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            ShowMyInfo();
            // Defaults to the first server. The loop below moves the index to the player's own
            // server when that server is in the list.
            showServerIndex = 0;

            // Only as many toggles as there are RepuRanks entries are shown, at most five. Each is
            // labelled "S" plus the server id, e.g. S12.
            for(int i=0;i<5;i++)
            {
                if (i < Singleton<KingMode>.Instance.RepuRanks.Count)
                {
                    NGUITools.FindInChild<UILabel>(this.serverToggles[i].gameObject, "label").text = "S" + Singleton<KingMode>.Instance.RepuRanks[i].servId;
                    this.serverToggles[i].SetActive(true);

                    if (MeVo.instance.serverId == Singleton<KingMode>.Instance.RepuRanks[i].servId)
                    {
                        this.showServerIndex = i;
                    }
                }
                else
                {
                    this.serverToggles[i].SetActive(false);
                }
            }
            // Turning this toggle on fires OnServerToggleChange, which is the only place the
            // ranking and the own-rank row are drawn.
            serverToggles[showServerIndex].value = true;
        }
        
        protected override void HandleBeforeCloseView()
        {
           
        }

        /// <summary>
        /// Subscribes to KingMode updates. CancelUpdateHandler removes the same handler, so the two
        /// must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<KingMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<KingMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Events from other senders are ignored. Code 5 redraws the opponents, code 6 redraws
            // the self info, and any other code does nothing.
            if (sender == Singleton<KingMode>.Instance)

                switch (code)
                {
                    case 5:
                        ShowEnemys();
                        break;
                    case 6:
                        ShowMyInfo();
                        break;
                }
        }

        private void ShowEnemys()
        {
          
            // Fills one slot per opponent, up to the four slots. Slots without an opponent are
            // hidden.
            for (int i = 0; i < enemyObjs.Count; i++)
            {
                if (i < Singleton<KingMode>.Instance.KingEnemys.Count)
                {
                    enemyObjs[i].SetActive(true);
                    var enemy = Singleton<KingMode>.Instance.KingEnemys[i];
                    // The shown name comes from ArenaMode.GetChallengerName, using the player's
                    // sex together with the enemy's id and name.
                    NGUITools.FindInChild<UILabel>(enemyObjs[i], "name").text = Com.Game.Module.Arena.ArenaMode.GetChallengerName(MeVo.instance.sex, enemy.id, enemy.name);
                    NGUITools.FindInChild<UILabel>(enemyObjs[i], "repu").text = enemy.repu.ToString();
                    NGUITools.FindInChild<UILabel>(enemyObjs[i], "fightpoint").text = StringUtils.formatFight(enemy.fightPoint);
                    UISprite _headSprite = NGUITools.FindInChild<UISprite>(enemyObjs[i],"head/icon");
                    _headSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    _headSprite.spriteName =  Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(enemy.job);
                   
                    Singleton<RoleRebornControl>.Instance.setLvView(enemy.level, NGUITools.FindChild(enemyObjs[i], "head/reborn"), NGUITools.FindChild(enemyObjs[i], "head/noReborn"), "[4e321e]");

                    Button btn = NGUITools.FindInChild<Button>(enemyObjs[i], "btn_fight");
                    // The handler is replaced on each redraw. It looks up the opponent at click
                    // time from the slot's name, e.g. slot "2" challenges KingEnemys[1], so it
                    // always uses the current list.
                    btn.onClick = (obj) =>
                    {
                  
                        // A challenge needs SelfInfo.count above 0, the remaining value shown in
                        // ShowMyInfo. Otherwise only a message is shown.
                        if (Singleton<KingMode>.Instance.SelfInfo.count > 0)
                        {
                            var id = int.Parse(obj.transform.parent.name);
                            var enemy1 = Singleton<KingMode>.Instance.KingEnemys[id - 1];
                            Singleton<KingMode>.Instance.ApplyStartChallenge(enemy1.id);
                            // KingControl closes this waiting screen when the challenge reply
                            // arrives, whether it succeeds or fails.
                            Singleton<WaitingView>.Instance.OpenView();
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("KingFightView_200"), MessageManager.ShowType.NORMAL);
                        }
                    };
                }
                else
                {
                    enemyObjs[i].SetActive(false);
                }
            }
        }

        private void ShowMyInfo()
        {
            labMyRepu.text = Singleton<KingMode>.Instance.SelfInfo.repu.ToString();
            labMyFight.text = MeVo.instance.FightPointStr;
            labRewardTip.text = string.Format(LanguageManager.GetWord("KingFightView_300"), Singleton<KingMode>.Instance.SelfInfo.winCount);
            // Remaining challenges are shown as count/max, e.g. 3/5.
            labRemainCount.text = string.Format("{0}/{1}", Singleton<KingMode>.Instance.SelfInfo.count, Singleton<KingMode>.Instance.SelfInfo.max);
        }

        private float lastCheck = 0f;
        public override void Update()
        {
            if (Time.time - lastCheck < 10f)
            {
                lastCheck = Time.time;
            }
        }
    }
}

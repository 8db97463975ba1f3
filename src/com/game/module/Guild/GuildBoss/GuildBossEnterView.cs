/*
 * Shows the detail panel for one guild boss; ShowItem opens it with the GuildBossItem card that
 * supplies the boss data. On open it asks GuildBossControl for the damage ranking and fills the
 * rank list and boss info from GuildBossMode. It also hides the GuildBossView model, and closing
 * shows that model again. While registered, GuildBossMode's dataUpdated event redraws the rank
 * list when the rank update type arrives. The fight button leads through pet selection to the boss
 * map. The view is destroyed on close, which disposes its model.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Tips;
using Proto;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.manager;
using Com.Game.Module.Trump;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.consts;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossEnterView : BaseView<GuildBossEnterView>
    {
        /** 标题 */
        private UILabel labTitle;
        /** 返回按钮 */
        private Button btnClose;
        /** 模型背景 */
        private GameObject modelBg;
        /** 模型按钮 */
        private UIWidgetContainer btnShowTips;
        /** 血量条 */
        private UISlider sldHp;
        /** 血量文本 */
        private UILabel labHp;
        /** 五行图片 */
        private UISprite spriteWuhang;
        /** 名字 */
        private UILabel labName;
        /** 奖励 */
        private List<ItemContainer> items;
        /** 战斗按钮 */
        private Button btnFight;

        /** 排名列表 */
        private UIGrid gridRank;
        /// <summary>
        /// Template row, kept hidden as the first entry of rankObjs and cloned when more rows are
        /// needed.
        /// </summary>
        private GameObject rankItem;
        /// <summary>
        /// Pool of rank rows. It grows to the longest list seen and never shrinks; surplus rows are
        /// hidden.
        /// </summary>
        private List<GameObject> rankObjs;
        /** 无人上榜 */
        private GameObject noneObj;

        /// <summary>
        /// Boss model, created by the first UpdateBossInfo and disposed in Destroy.
        /// </summary>
        private BaseDisplay display;

        /// <summary>
        /// The card this view was opened for; ShowItem sets it before OpenView so the open handlers
        /// can read its GuildBossVo.
        /// </summary>
        private GuildBossItem item;

        public override string url
        {
            get
            { return "UI/Guild/GuildBossEnter.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        /// <summary>
        /// True makes Destroy run on close, releasing the model along with the view.
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("BG/title_bg/title");
            btnClose = FindInChild<Button>("btn_return");

            modelBg = FindChild("part_1/juesebg");
            btnShowTips = FindInChild<UIWidgetContainer>("part_1/juesebg");
            btnShowTips.onPress = OnShowTips;
            labHp = NGUITools.FindInChild<UILabel>(gameObject, "part_1/sld_gundongtiao/value");
            sldHp = NGUITools.FindInChild<UISlider>(gameObject, "part_1/sld_gundongtiao");
            labName = FindInChild<UILabel>("part_1/colour/name");
            spriteWuhang = FindInChild<UISprite>("part_1/colour/wuhang");

            noneObj = FindChild("part_3/none");
            noneObj.SetActive(false);

            items = new List<ItemContainer>();
            // Four reward slots, item1 to item4, shown at 0.4 scale; UpdateBossInfo fills them in
            // order.
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = FindChild("part_1/item" + i);
                ItemContainer item = go.AddMissingComponent<ItemContainer>();
                item.initContainer();
                items.Add(item);
                item.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            }

            btnFight = FindInChild<Button>("part_3/btn_fight");
            btnFight.onClick = FightOnClick;
            btnClose.onClick = CloseOnClick;

            gridRank = NGUITools.FindInChild<UIGrid>(gameObject, "part_3/ScrolView/grid");
            rankItem = NGUITools.FindChild(gameObject, "part_3/ScrolView/grid/item");

            // The icon is set once on the template, so every cloned row inherits it.
            UISprite sprite = FindInChild<UISprite>("part_3/ScrolView/grid/item/rongyi");
            sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sprite.spriteName = 900013u.ToString();

            rankItem.SetActive(false);
            rankObjs = new List<GameObject>();
            rankObjs.Add(rankItem);

            var scrollView = FindInChild<UIScrollView>("part_3/ScrolView");
            // Every grid reposition also resets the scroll view to its start.
            gridRank.onReposition += scrollView.ResetPosition;
        }

        private void OnShowTips(GameObject go, bool state)
        {
            if (state)
            {
                // The tips open at 0, 0 here, unlike the card, which passes its own position.
                Singleton<MonsterTipsView>.Instance.openViewByMonsterVo((uint)item.GuildBossVo.boss, Tips.PopupRule.A_AutoRule
                    , 0, 0, ViewLayer.TopUILabyer);
            }
            else
            {
                Singleton<MonsterTipsView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Must be used instead of a bare OpenView, because the open handlers read item.
        /// </summary>
        public void ShowItem(GuildBossItem item)
        {
            this.item = item;
            OpenView();
        }

        /// <summary>
        /// The scene change to the boss map runs only in the callback given to the pet selection
        /// list for the Temp group.
        /// </summary>
        private void FightOnClick(GameObject go)
        {
            Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.Temp, () =>
            {
                Singleton<MapMode>.Instance.changeScene((uint)item.GuildBossVo.map, false, 5f, 1.8f, 0u, null);
            });
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// The rank request may be throttled, so UpdateBossRank first draws any cached rank; a
        /// fresh reply redraws the list through UpdateBossRankHandle.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GuildBossControl>.Instance.RequestGuildBossRank(Singleton<GuildBossMode>.Instance.bossSeq);
            UpdateBossRank();
            UpdateBossInfo();
            Singleton<GuildBossView>.Instance.ShowModel(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GuildBossView>.Instance.ShowModel(true);
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so the handler does not stay on GuildBossMode once the
        /// view is gone.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated += UpdateBossRankHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated -= UpdateBossRankHandle;
        }

        /// <summary>
        /// Other update types from GuildBossMode are ignored.
        /// </summary>
        void UpdateBossRankHandle(object sender, int type)
        {
            if (Singleton<GuildBossMode>.Instance.UPDATE_BOSS_RANK == type)
            {
                UpdateBossRank();
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
        }

        /// <summary>
        /// Draws only when the cached rank belongs to the current boss sequence and info for that
        /// sequence exists; otherwise the rows stay as they were.
        /// </summary>
        private void UpdateBossRank()
        {
            //rankinfo
            if (Singleton<GuildBossMode>.Instance.bossRank != null
                && Singleton<GuildBossMode>.Instance.bossRank.seqId == Singleton<GuildBossMode>.Instance.bossSeq
                && Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
            {
                List<PCustomDataType.PGuildBossRank> rankInfos = Singleton<GuildBossMode>.Instance.bossRank.rankList;
                int m = rankObjs.Count;
                int n = rankInfos.Count;
                // The empty-list notice appears only when the rank list has zero entries.
                noneObj.SetActive((n == 0));
                // Clones just enough rows: with 1 pooled row and 5 entries, 4 clones are made;
                // with at least as many rows as entries, none are.
                for (int i = 0; i < n - m; i++)
                {
                    GameObject rankRow = Object.Instantiate(rankItem) as GameObject;
                    rankRow.gameObject.name = rankItem.gameObject.name;
                    rankRow.transform.parent = rankItem.transform.parent;
                    rankRow.transform.localPosition = Vector3.zero;
                    rankRow.transform.localRotation = Quaternion.identity;
                    rankRow.transform.localScale = new Vector3(1, 1, 1);
                    NGUITools.SetLayer(rankRow, LayerMask.NameToLayer("NGUI"));
                    rankObjs.Add(rankRow);
                }

                // Damage bars are scaled against the highest damage, with a floor of 10 so the
                // divisor is never zero. If every damage is 5, each bar shows 0.5.
                uint max = 10;
                for (int i = 0; i < rankInfos.Count; i++)
                {
                    if (max < rankInfos[i].damage)
                    {
                        max = rankInfos[i].damage;
                    }
                }

                GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];
                //显示排名奖励
                for (int i = 0; i < rankObjs.Count; i++)
                {
                    if (i < n)
                    {
                        rankObjs[i].SetActive(true);
                        rankObjs[i].name = rankInfos[i].rank.ToString();
                        UILabel labRank = NGUITools.FindInChild<UILabel>(rankObjs[i], "rank");
                        UISprite spriteRank = NGUITools.FindInChild<UISprite>(rankObjs[i], "rank");
                        // Ranks 1 to 3 use a medal sprite from UIUtils and higher ranks use the
                        // number label; both live on the same child.
                        if (rankInfos[i].rank > 3)
                        {
                            labRank.text = rankInfos[i].rank.ToString();
                            labRank.enabled = true;
                            spriteRank.enabled = false;
                        }
                        else
                        {
                            spriteRank.spriteName = UIUtils.GetRankSpriteName((byte)(rankInfos[i].rank));
                            labRank.enabled = false;
                            spriteRank.enabled = true;
                        }

                        UISprite spriteVip = NGUITools.FindInChild<UISprite>(rankObjs[i], "vip");
                        spriteVip.spriteName = "Vip_ch_" + rankInfos[i].vip;
                        spriteVip.MakePixelPerfect();
                        UILabel labName = NGUITools.FindInChild<UILabel>(rankObjs[i], "name");
                        labName.text = rankInfos[i].name;

                        UILabel labBlood = NGUITools.FindInChild<UILabel>(rankObjs[i], "sld_gundongtiao/value");
                        UISlider sldDamage = NGUITools.FindInChild<UISlider>(rankObjs[i], "sld_gundongtiao");
                        sldDamage.value = (rankInfos[i].damage * 1.0f) / (max);

                        labBlood.text = rankInfos[i].damage.ToString();
                        
                        // The reward comes from GuildBossMode for this boss id and this rank.
                        int reward = Singleton<GuildBossMode>.Instance.GetRankReward(item.GuildBossVo.id, rankInfos[i].rank);
                        UILabel labReward = NGUITools.FindInChild<UILabel>(rankObjs[i], "reward");
                        labReward.text = reward.ToString();

                        UISprite spriteBg = NGUITools.FindInChild<UISprite>(rankObjs[i], "bg");
                        // The local player's row is highlighted; other rows alternate between two
                        // backgrounds by index parity.
                        if (rankInfos[i].roleId == MeVo.instance.Id)
                        {
                            spriteBg.spriteName = "liebiaodi3";
                            labReward.color = ColorConst.Color1_color;
                            labBlood.color = ColorConst.Color1_color;
                            labRank.color = ColorConst.Color1_color;
                            labName.color = ColorConst.Color1_color;
                        }
                        else
                        {
                            spriteBg.spriteName = (i % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
                            labReward.color = ColorConst.Color2_color;
                            labBlood.color = ColorConst.Color2_color;
                            labRank.color = ColorConst.Color2_color;
                            labName.color = ColorConst.Color2_color;
                        }
                    }
                    else
                    {
                        // Pooled rows beyond the entry count are hidden, not destroyed.
                        rankObjs[i].SetActive(false);
                    }
                }
                // Reposition also triggers the scroll reset wired in Init.
                gridRank.Reposition();
            }
        }

        /// <summary>
        /// Needs info for the current boss sequence; without it, neither the HP, the model nor the
        /// rewards update.
        /// </summary>
        private void UpdateBossInfo()
        {
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
            {
                return;
            }
            GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];
            // HP is shown as a fraction and a truncated percent, the same way as on the card.
            sldHp.value = (bossInfo.bossHp * 1f) / bossInfo.bossHpFull;
            labHp.text = ((int)((bossInfo.bossHp * 100f) / bossInfo.bossHpFull)) + "%";
            //加载模型
            MonsterVo mvo = new MonsterVo();
            // mvo is built on every call so its MonsterVO data can fill the name and type sprite,
            // but a model is spawned only when none exists yet.
            mvo.Type = 400;
            mvo.monsterId = System.Convert.ToUInt32(item.GuildBossVo.boss);
            if (display == null) {
                mvo.Name = "monster";
                mvo.CurHp = 100000;
                mvo.ModelLoadCallBack += (dp) =>
                {
                    LoadMonsterCallback(dp, mvo.MonsterVO.model_radio);
                };
                display = MonsterDisplay.CreateMonster(mvo);
                display.GoBase.transform.parent = modelBg.transform;
            }
            // The title and the name label both show the monster's name from its data.
            string name = labName.text = labTitle.text = mvo.MonsterVO.name;
            labTitle.text = name;
            // spriteWuhang gets the image that UIUtils maps from the monster type.
            spriteWuhang.spriteName = UIUtils.GetAttTypeImageName(mvo.MonsterVO.type);
            //固定奖励
            int[] rewardArray = StringUtils.GetArrayStringToInt(item.GuildBossVo.show_reward);
            for (int i = 0; i < items.Count; i++) {
                if (i < rewardArray.Length) {
                    Singleton<ItemManager>.Instance.InitItem(items[i], (uint)rewardArray[i], ItemType.BaseGoods);
                    items[i].setGoods((uint)rewardArray[i], 0, true);
                } else {
                    Singleton<ItemManager>.Instance.InitItem(items[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                }
            }
            SysMapVo mdvo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)item.GuildBossVo.map);
        }

        /// <summary>
        /// The monsterId argument receives model_radio from UpdateBossInfo, so it works as a
        /// percent scale factor.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, int monsterId)
        {
            // If the view closed before the model finished loading, the model is disposed rather
            // than attached.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            display.GoBase.transform.parent = modelBg.transform;
            // Unlike the card, the model goes on the Viewport layer and sits at z -150 under the
            // model background.
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = new Vector3(0, 0, -150);
            if (item.GuildBossVo.id == 1)
            {
                // Same size rule as the card: model_radio 100 gives scale 60, and boss id 1 is
                // enlarged by 1.33.
                display.GoBase.transform.localScale = new Vector3(1f, 1f, 1f) * 60 * monsterId * 1f / 100 * 1.33f;
            }
            else
            {
                display.GoBase.transform.localScale = new Vector3(1f, 1f, 1f) * 60 * monsterId * 1f/100;
            }
            
            display.ChangeDire(3);
            // Removing the AI controller keeps monster AI from driving the display model.
            MonsterAiController mac = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != mac)
            {
                Object.Destroy(mac);
            }
        }
    }
}

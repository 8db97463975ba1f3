using System;
using System.Collections.Generic;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// The fight screen: joystick, skills, pets, the half-auto (entrust) button, the top bar with
    /// the dungeon's left time and the stop button, and the count of picked-up drops. On opening,
    /// the first BattleViewNode whose TryOpen claims the map adds its own part.
    /// </summary>
    public class BattleView : BaseView<BattleView>
    {
        private static List<BattleViewNode> nodes;

        public BattleSkillsView skillView;
        public BattlePetView PetView;
        public DungeonCopyView copyView;
        public BattleTimeBarView timeBarView;
        public Button btnJoystick;
        public Button HalfEntrustBtn;
        public Button _btnStop;
        public Button _btnStop2;
        public UILabel _topTimeLabel;
        public UILabel _topTimeLabel2;
        public GameObject guideText;
        public Transform smallChatParent;
        public int _guideStage;
        public bool Stop;

        private GameObject top;
        private GameObject top2;
        private GameObject dropItem;
        private UISprite dropIcon;
        private UILabel dropNumLabel;
        private uint dropItemId;
        private readonly Dictionary<uint, uint> dropNums = new Dictionary<uint, uint>();
        private NGUIJoystick joystick;
        private bool leftTimeRunning;
        private bool entrust;
        private float nextLeftTimeUpdate;

        public override string url
        {
            get { return "UI/Battle/BattleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.BaseLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        protected override void Init()
        {
            btnJoystick = FindInChild<Button>("joystick");
            joystick = btnJoystick.gameObject.AddMissingComponent<NGUIJoystick>();
            HalfEntrustBtn = FindInChild<Button>("btn_entrust");
            HalfEntrustBtn.onClick = OnHalfEntrustClick;
            top = FindChild("top");
            top2 = FindChild("top2");
            _btnStop = FindInChild<Button>("top/btn_stop");
            _btnStop2 = FindInChild<Button>("top2/btn_stop");
            _topTimeLabel = FindInChild<UILabel>("top/time");
            _topTimeLabel2 = FindInChild<UILabel>("top2/time");
            timeBarView = new BattleTimeBarView(FindChild("top/timebar"), FindChild("top2/timebar"));
            guideText = FindChild("guidetext");
            guideText.SetActive(false);
            smallChatParent = FindChild("chat").transform;
            dropItem = FindChild("dropitem");
            dropIcon = FindInChild<UISprite>("dropitem/icon");
            dropNumLabel = FindInChild<UILabel>("dropitem/num");
            skillView = new BattleSkillsView();
            skillView.buildView(FindChild("skills"));
            PetView = new BattlePetView();
            PetView.buildView(FindChild("pets"));
            // The copy's gold got (CopyMode's UPDATE_GOLD), shown once some comes.
            copyView = new DungeonCopyView();
            copyView.buildView(FindChild("DungeonCopyView"));
            // The bosses' parts load no prefab of their own: they sit in the fight screen's, hidden till their map.
            Singleton<Com.Game.Module.Boss.BossTipsView>.Instance.gameObject = FindChild("BossTipsView");
            Singleton<Com.Game.Module.Boss.BossTipsView>.Instance.CloseView();
            Singleton<com.game.module.SoulBoss.SoulBossTipsView>.Instance.gameObject = FindChild("SoulBossTipsView");
            Singleton<com.game.module.SoulBoss.SoulBossTipsView>.Instance.CloseView();
            // So do the parts of the guild rift, the star war, five refine, the duel rooms' brawl, the cross-server boss, the job duel, the king war (qualifier and finals), the team copy, the adventure, the territories' lord war, the guild battle's final and the guild's guard.
            Singleton<Assets.Scripts.com.game.module.GuildRift.GuildRiftFightView>.Instance.gameObject = FindChild("GuildRiftFightView");
            Singleton<Assets.Scripts.com.game.module.GuildRift.GuildRiftFightView>.Instance.CloseView();
            Singleton<com.game.module.StarWar.StarWarFightView>.Instance.gameObject = FindChild("StarWarFightView");
            Singleton<com.game.module.StarWar.StarWarFightView>.Instance.CloseView();
            Singleton<Com.Game.Module.FiveRefine.FiveRefineTipsView>.Instance.gameObject = FindChild("FiveRefineTipsView");
            Singleton<Com.Game.Module.FiveRefine.FiveRefineTipsView>.Instance.CloseView();
            Singleton<com.game.module.PVPLd.PVPLuanDouBattleView>.Instance.gameObject = FindChild("PVPLuanDouBattleView");
            Singleton<com.game.module.PVPLd.PVPLuanDouBattleView>.Instance.CloseView();
            Singleton<com.game.module.WildBoss.view.WildBossBattleView>.Instance.gameObject = FindChild("WildBossBattleView");
            Singleton<com.game.module.WildBoss.view.WildBossBattleView>.Instance.CloseView();
            Singleton<com.game.module.JobDuel.JobDuelFightView>.Instance.gameObject = FindChild("JobDuelFightView");
            Singleton<com.game.module.JobDuel.JobDuelFightView>.Instance.CloseView();
            Singleton<Assets.Scripts.com.game.module.KingWar.KingWarTipsView>.Instance.gameObject = FindChild("KingWarTipsView");
            Singleton<Assets.Scripts.com.game.module.KingWar.KingWarTipsView>.Instance.CloseView();
            Singleton<Assets.Scripts.com.game.module.KingWar.KingWarFinalFightView>.Instance.gameObject = FindChild("KingWarFinalFightView");
            Singleton<Assets.Scripts.com.game.module.KingWar.KingWarFinalFightView>.Instance.CloseView();
            Singleton<PKModeView>.Instance.gameObject = FindChild("PKModeView"); // the PK mode of a map that offers it
            Singleton<PKModeView>.Instance.CloseView();
            Singleton<Com.Game.Module.MPAutomaticKill.MPAutomaticKillFight>.Instance.gameObject = FindChild("MPAutomaticKillFight"); // the hanging dungeon's
            Singleton<Com.Game.Module.MPAutomaticKill.MPAutomaticKillFight>.Instance.CloseView();
            Singleton<Com.Game.Module.TeamCopy.TeamCopyTipsView>.Instance.gameObject = FindChild("TeamCopyTipsView");
            Singleton<Com.Game.Module.TeamCopy.TeamCopyTipsView>.Instance.CloseView();
            Singleton<Com.Game.Module.Adventure.AdventureFightView>.Instance.gameObject = FindChild("AdventureFightView");
            Singleton<Com.Game.Module.Adventure.AdventureFightView>.Instance.CloseView();
            Singleton<com.game.module.Manor.ManorWar>.Instance.gameObject = FindChild("ManorWar");
            Singleton<com.game.module.Manor.ManorWar>.Instance.CloseView();
            Singleton<com.game.module.GuildBattle.GuildWarPromotion>.Instance.gameObject = FindChild("GuildWarPromotion");
            Singleton<com.game.module.GuildBattle.GuildWarPromotion>.Instance.CloseView();
            Singleton<GuWuBattleView>.Instance.gameObject = FindChild("GuWuBattleView"); // the inspire of a map with embrave
            Singleton<GuWuBattleView>.Instance.CloseView();
            Singleton<Com.Game.Module.GuardShengZong.GuardFightView>.Instance.gameObject = FindChild("GuardFightView");
            Singleton<Com.Game.Module.GuardShengZong.GuardFightView>.Instance.CloseView();
            Singleton<Assets.Scripts.com.game.module.battle.SmallMapView>.Instance.gameObject = FindChild("SmallMapView"); // the small map, shown with the fight screen
            Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelBattleView>.Instance.gameObject = FindChild("StateLevelBattleView"); // the realm trial's finished banner
            Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelBattleView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<Com.Game.Module.Copy.CopyMode>.Instance.dataUpdated += OnCopyUpdated;
            Singleton<Com.Game.Module.Role.SkillMode>.Instance.dataUpdated += OnPetsUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Copy.CopyMode>.Instance.dataUpdated -= OnCopyUpdated;
            Singleton<Com.Game.Module.Role.SkillMode>.Instance.dataUpdated -= OnPetsUpdated;
        }

        /// <summary>The pets have changed (SkillMode's 3: the map's pet groups read, 38.13, or a switch, 38.24): the pets part draws the groups and the fighting group's pets come out, on a change read or on the screen's opening (sender null) after the groups were read.</summary>
        private void OnPetsUpdated(object sender, int code)
        {
            if (code == 3 && Singleton<LingBaoGroupMode>.Instance.nowPetGroup > 0)
            {
                PetView.UpdateGroup(true);
                AppMap.Instance.me.ResetAllPet();
            }
        }

        private void OnCopyUpdated(object sender, int code)
        {
            Com.Game.Module.Copy.CopyMode copy = Singleton<Com.Game.Module.Copy.CopyMode>.Instance;
            if (code == copy.UPDATE_GOLD)
            {
                copyView.Show();
                copyView.SetInfo(com.game.consts.StoreShopConst.getMoneyNameByMoneyType(com.game.consts.StoreShopConst.MoneyType.Gold), copy.Gold);
            }
        }

        protected override void HandleAfterOpenView()
        {
            Stop = false;
            dropNums.Clear();
            dropItem.SetActive(false);
            CloseTopView(false);
            SetChatActive(true);
            timeBarView.initData();
            timeBarView.setEnble(true);
            UpdateLeftTime();
            skillView.Show();
            skillView.HandleAfterOpenView();
            PetView.Show();
            OnPetsUpdated(null, 3);
            Singleton<Assets.Scripts.com.game.module.battle.SmallMapView>.Instance.OpenView();
            copyView.Hide();
            HideHalfAiStatus();
            foreach (BattleViewNode node in Nodes)
            {
                if (node.TryOpen(this))
                {
                    break;
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            StopLeftTime();
            skillView.Hide();
            PetView.Hide();
            Singleton<LingBaoGroupMode>.Instance.nowPetGroup = -1; // the fight's pet groups end with it: the next fight map's pets come out once, on their groups read (38.13)
            Singleton<Assets.Scripts.com.game.module.battle.SmallMapView>.Instance.CloseView();
            foreach (BattleViewNode node in Nodes)
            {
                if (node.IsOpened)
                {
                    node.CloseView();
                }
            }
        }

        /// <summary>Every view that can add its part to the fight screen (each implementer's Singleton instance).</summary>
        private static List<BattleViewNode> Nodes
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new List<BattleViewNode>();
                    foreach (Type t in typeof(BattleViewNode).Assembly.GetTypes())
                    {
                        if (!t.IsAbstract && !t.IsInterface && typeof(BattleViewNode).IsAssignableFrom(t))
                        {
                            nodes.Add((BattleViewNode)typeof(Singleton<>).MakeGenericType(t).GetProperty("Instance").GetValue(null));
                        }
                    }
                }
                return nodes;
            }
        }

        public override void Update()
        {
            if (!IsOpened)
            {
                return;
            }
            skillView.Update();
            PetView.Update();
            // The stick walks the player, as the city screen's JoystickView does.
            com.u3d.bases.display.controler.MeControler me = AppMap.Instance.me == null ? null : AppMap.Instance.me.Controller as com.u3d.bases.display.controler.MeControler;
            if (me != null)
            {
                me.MoveDirAngle = NGUIJoystick.IsPressed ? joystick.position : Vector2.zero;
            }
            if (leftTimeRunning && Time.time >= nextLeftTimeUpdate)
            {
                nextLeftTimeUpdate = Time.time + 1f;
                int left = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                timeBarView.update(left);
            }
        }

        public void OpenTopView()
        {
            top.SetActive(true);
            top2.SetActive(false);
        }

        /// <summary>Hides the first top bar; the second one (its own time and stop button) shows instead, unless showSecond is false.</summary>
        public void CloseTopView(bool showSecond = true)
        {
            top.SetActive(false);
            top2.SetActive(showSecond);
        }

        public void SetChatActive(bool value)
        {
            smallChatParent.gameObject.SetActive(value);
        }

        /// <summary>The dungeon's left time counts down on the time bar again, once a second.</summary>
        public void UpdateLeftTime()
        {
            leftTimeRunning = true;
            nextLeftTimeUpdate = 0f;
        }

        public void StopLeftTime()
        {
            leftTimeRunning = false;
        }

        public void SetDropItemPos(Vector3 pos)
        {
            dropItem.transform.localPosition = pos;
        }

        /// <summary>The drop counter shows the item whose id is the icon's name.</summary>
        public void SetDropItemIocn(string icon)
        {
            dropIcon.spriteName = icon;
            dropItemId = uint.Parse(icon);
            ShowDropNum();
        }

        /// <summary>Counts a picked-up drop; the counter shows the total of the item it was set to.</summary>
        public void AddItemNum(uint goodsId, uint count)
        {
            uint old;
            dropNums.TryGetValue(goodsId, out old);
            dropNums[goodsId] = old + count;
            if (goodsId == dropItemId)
            {
                ShowDropNum();
            }
        }

        private void ShowDropNum()
        {
            uint dropCount;
            dropNums.TryGetValue(dropItemId, out dropCount);
            dropItem.SetActive(true);
            dropNumLabel.text = dropCount.ToString();
        }

        public Vector2 getJoystickPositon()
        {
            return joystick == null ? Vector2.zero : joystick.position;
        }

        /// <summary>The stop button pauses the fight (time stands still) and a second tap resumes it.</summary>
        public void StopGame(GameObject go)
        {
            Stop = !Stop;
            Time.timeScale = Stop ? 0f : 1f;
        }

        private void OnHalfEntrustClick(GameObject go)
        {
            AiControllerBase ai = AppMap.Instance.me.Controller.AiController;
            entrust = !ai.isHalfAi;
            ai.SetHalfAi(entrust);
            HalfEntrustBtn.SetHighLightState(entrust);
        }

        public void HideHalfAiStatus()
        {
            HalfEntrustBtn.SetHighLightState(false);
        }

        /// <summary>After delay seconds, the hero's half-auto fight goes on again if the player had turned it on; with showStatus its button lights.</summary>
        public void CheckContinueEntrust(bool showStatus = true, float delay = 0f)
        {
            vp_Timer.In(delay, () =>
            {
                if (AppMap.Instance.me == null || AppMap.Instance.me.Controller == null)
                {
                    return;
                }
                if (entrust)
                {
                    AppMap.Instance.me.Controller.AiController.SetHalfAi(true);
                }
                if (IsOpened)
                {
                    HalfEntrustBtn.SetHighLightState(showStatus && entrust);
                }
            });
        }
    }
}

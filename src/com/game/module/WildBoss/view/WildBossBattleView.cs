/*
 * Shows the battle overlay for wild boss, crystal and cross boss maps; BattleView attaches it by
 * calling TryOpen. It shows the current target name from WildBossMode, plus resource rob progress
 * and crystal counts pushed by ResourceFightMode. One handler serves both modes and branches on
 * the sender. During a started cross boss fight, Update shows a countdown in place of the battle's
 * own timer. It also hands the timer back once the fight is no longer started.
 */
using PCustomDataType;
using UnityEngine;
using com.game.module.battle;
using com.game.module.map;
using com.game.manager;
using com.game.data;
using com.game.consts;
using Assets.Scripts.com.game.module.WaBao;
using com.game.module.test;
using com.net;
using Proto;
using com.game.module.ResourceFight;
using Assets.Scripts.com.game.utils.Tile;
using com.game.vo;
using com.game.utils;
using com.game.module.CrossBoss;


namespace com.game.module.WildBoss.view
{
    public class WildBossBattleView : BaseView<WildBossBattleView>, BattleViewNode
    {
        private BattleView battle;

        UILabel lab_roleNum;
        UILabel lab_rewardRate;
        Button btn_Wabao;


        UILabel[] resourceLabs;
        UILabel resourceTitle;
        UILabel crystalCount;

        UILabel crossBossTime;
        GameObject crossBossGo;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            lab_roleNum = FindInChild<UILabel>("lab_roleNum");
            lab_roleNum.text = LanguageManager.GetWord("WildBossBattleView_500");
            lab_rewardRate = FindInChild<UILabel>("lab_rewardRate");

            btn_Wabao = FindInChild<Button>("WabaoTips");
            btn_Wabao.SetActive(false);

            // These are four fixed labels, resources/0 to resources/3, filled by index from the
            // resource rob state.
            resourceLabs = new UILabel[4];
            for (int i = 0; i < 4; i++)
            {
                resourceLabs[i] = FindInChild<UILabel>("resources/" + i);   
            }

            resourceTitle = FindInChild<UILabel>("resources/title");
            crystalCount = FindInChild<UILabel>("crystal/count");
            crossBossTime = FindInChild<UILabel>("crossBoss/Label");
            crossBossGo = FindChild("crossBoss");

        }

        protected override void HandleAfterOpenView()
        {
            crossBossGo.SetActive(false);
            // Crystal maps show the crystal counter and hide the role count label. Other maps do
            // the reverse.
            FindChild("crystal").SetActive(MapParser.Instance.IsCrystal);
            NGUITools.SetActive(lab_roleNum, !MapParser.Instance.IsCrystal);
            // Replays the stored target name, so the label is correct on opening without waiting
            // for the next event.
            OnDataUpdatedWithParam(Singleton<WildBossMode>.Instance, WildBossMode.UPDATE_TARGET_STATE, Singleton<WildBossMode>.Instance.bossTargetName);

            for (int i = 0; i < 4; i++)
            {
                // The resource lines stay blank until ResourceFightMode sends code 2.
                resourceLabs[i].text = null;
            }

            resourceTitle.text = null;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam += this.OnDataUpdatedWithParam;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam -= this.OnDataUpdatedWithParam;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
        }


        private void OnDataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<WildBossMode>.Instance)
            {
                switch (code)
                {
                    // The hurt rate code is received but leaves the overlay unchanged.
                    case WildBossMode.UPDATE_HURT_RATE:
                        break;
                    case WildBossMode.UPDATE_TARGET_STATE:
                        lab_rewardRate.text = ColorConst.RedText(param.ToString());
                        break;
                    default:
                        break;
                }
            }else if (sender == Singleton<ResourceFightMode>.Instance)
            {
                // Code 2 carries a PResourceRobItemState, and the found branch reads four entries
                // from its state list.
                if (code == 2)
                {
                    PResourceRobItemState data = (PResourceRobItemState)param;
                    if (data.type == 1) //找到资源
                    {
                        resourceTitle.text = LanguageManager.GetWord("WildBossBattleView_600");
                        for (int i = 0; i < 4; i++)
                        {
                            PResourceRobItemStateInfo oneData = data.state[i];
                            SysTrapVo trap = BaseDataMgr.instance.GetDataById<SysTrapVo>(oneData.id);
                            // Each line reads name:cur/sum. For example, a trap with cur 3 and sum
                            // 10 shows "name:3/10".
                            resourceLabs[i].text = trap.name + ":"+oneData.cur+ "/"+oneData.sum;
                        }
                    }else //没找到资源
                    {
                        // Only the first entry is used here. With sum 10 and cur 3, the text ends
                        // in 7.
                        resourceTitle.text = LanguageManager.GetWord("WildBossBattleView_700") + (data.state[0].sum - data.state[0].cur);
                    }
                }else if (code == 3)
                {
                    // Code 3 carries the crystal count as its parameter.
                    crystalCount.text = LanguageManager.GetWord("WildBossBattleView_800") + param.ToString();
                }
            }
        }



        public bool TryOpen(BattleView battle)
        {
            // Any other map type closes the overlay and returns false to the caller.
            if (MapParser.Instance.IsWildBoss || MapParser.Instance.IsCrystal || MapParser.Instance.IsCrossBoss)
            {
                this.battle = battle;
                this.battle.OpenTopView();
                // The half-entrust button is hidden on crystal maps only.
                this.battle.HalfEntrustBtn.SetActive(!MapParser.Instance.IsCrystal);
                OpenView();

                // The battle timer is stopped right away on wild boss and crystal maps. On cross
                // boss maps it is stopped only after the fight has started, and until then it
                // keeps running.
                if (!MapParser.Instance.IsCrossBoss || Singleton<CrossBossMode>.Instance.IsStart)
                {
                    this.battle.StopLeftTime();
                    this.battle.timeBarView.setEnble(false);
                }
                return true;
            }
            CloseView();
            return false;

        }

        private void WabaoClick(GameObject go)
        {
            Singleton<DiggerModle>.Instance.Request67_2();
        }



        public override void Update()
        {
            if (MapParser.Instance.IsCrossBoss)
            {
                if (Singleton<CrossBossMode>.Instance.IsStart)
                {
                    // nextShowTipsTime starts at 0 and each refresh advances it by one second.
                    // After a gap, the countdown therefore refreshes on consecutive frames until
                    // the value passes Time.time, and then once a second.
                    if (Time.time > nextShowTipsTime)
                    {
                        crossBossGo.SetActive(true);
                        nextShowTipsTime++;
                        // Remaining time is EndTime minus realtimeSinceStartup, clamped to 0 so an
                        // overrun shows zero rather than a negative time.
                        float write_time = Singleton<CrossBossMode>.Instance.EndTime - Time.realtimeSinceStartup;
                        if (write_time < 0)
                        {
                            write_time = 0;
                        }
                        crossBossTime.text = LanguageManager.GetWord("WildBossBattleView_900") + TimeUtil.GetTimeHhmmss3((int)write_time);
                    }
                }else if (crossBossGo.activeSelf)
                {
                    crossBossGo.SetActive(false);
                    battle.UpdateLeftTime();
                    battle.timeBarView.setEnble(true);

                }
            }
        }

        private float nextShowTipsTime;
    }




}

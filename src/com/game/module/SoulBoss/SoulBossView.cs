/*
 * Shows the soul boss panel. On open it asks SoulBossMode for boss info, and each SoulBossMode
 * update redraws the hp bar and rebuilds the boss model inside modelContianer. The OK button
 * starts the fight through SoulBossMode, and the rule button shows rules from the guide limit row
 * with the panel's id. Models load asynchronously, so the load callback checks whether the view is
 * still open before placing the model.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.SoulBoss
{
    public class SoulBossView : BaseView<SoulBossView>
    {
        public Button btn_close;
        public Button btn_ok;
        public Button btn_run;
        public UISlider bar_hp;
        public UILabel bla_hp;
        private MonsterDisplay MonModel;

        private GameObject modelBg;

        public override string url { get { return "UI/SoulBoss/SoulBossView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        public override int panelID { get { return 239; } }

        protected override void Init()
        {
            bar_hp = FindInChild<UISlider>("bar_hp");
            bla_hp = FindInChild<UILabel>("bar_hp/lab");
            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = delegate (GameObject e) { Singleton<SoulBossMode>.Instance.SoulBossFight(); };

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject e) { CloseView(); };

            btn_run = FindInChild<Button>("rule");
            btn_run.onClick = delegate (GameObject e)
            {
                // Row 239 is the same id as panelID; a missing row would throw when rules are
                // clicked.
                SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(239);
                Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("SoulBossView_100"), vo.rules, null);
            };

            modelBg = FindChild("modelContianer");
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<SoulBossMode>.Instance.SoulBossInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SoulBossMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SoulBossMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Hp 0 shows an empty bar and a text label in place of a percentage.
            if (Singleton<SoulBossMode>.Instance.BossInfo.hp == 0)
            {
                bar_hp.value = 0;
                bla_hp.text = LanguageManager.GetWord("SoulBossView_200");
            }
            else
            {
                bar_hp.value = (float)Singleton<SoulBossMode>.Instance.BossInfo.hp / Singleton<SoulBossMode>.Instance.BossInfo.hpFull;
                // The percentage is truncated and floored at 1 while the boss lives: hp 5 of 1000
                // gives 0.005, which would print 0, so 1% is shown.
                int persent = (int)(bar_hp.value * 100);
                bla_hp.text = (persent == 0 ? 1 : persent) + "%";
            }

            // Every update rebuilds the model from BossInfo.bossId, even if the boss has not
            // changed.
            MonsterVo vo = new com.game.vo.MonsterVo();
            vo.Type = 400;
            vo.monsterId = Singleton<SoulBossMode>.Instance.BossInfo.bossId;
            loadMonsterMode(vo);
        }

        private void loadMonsterMode(MonsterVo monsterVo)
        {
            // Any previous model is disposed first, so only one boss model exists at a time; the
            // following null check then always passes.
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                // The callback captures monsterVo so the finished display can be sized from that
                // monster's config row.
                monsterVo.ModelLoadCallBack = (BaseDisplay dp) => { LoadMonsterCallback(dp, monsterVo); };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
                MonModel.GoBase.transform.parent = modelBg.transform;
            }
        }

        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            // A model that finishes loading after the view closed is disposed instead of being
            // placed.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
            display.GoBase.transform.parent = this.FindChild("modelContianer").transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = Vector3.zero;
            // Scale is 100 × model_radio × 0.01 on each axis, so a model_radio of 150 gives a
            // scale of 150.
            display.GoBase.transform.localScale = new Vector3(100, 100, 100) * vo.model_radio * 0.01f;
            display.ChangeDire(3);
            // Any MonsterAiController on the display's controller object is destroyed, so no
            // monster AI component stays on the preview model.
            com.u3d.bases.controller.MonsterAiController controller = display.Controller.gameObject.GetComponent<com.u3d.bases.controller.MonsterAiController>();
            if (null != controller)
            {
                Object.Destroy(controller);
            }
        }
    }
}

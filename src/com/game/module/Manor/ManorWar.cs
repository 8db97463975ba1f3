/*
 * Runs the manor-war battle HUD, which shows both sides' kill scores, the player's own kills, a
 * boss HP bar and one skill button bound to skill slot 8. TryOpen attaches the view to the battle
 * only on manor-war maps. ManorMode events then fill in the scores and kill count. Update redraws
 * the slot-8 cooldown shade every frame. Once a second it also either picks the first monster on
 * the map or refreshes that monster's HP.
 */
using Assets.Scripts.com.game.module;
using Com.Game.Module.Manager;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.hud;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using Proto;
using UnityEngine;

namespace com.game.module.Manor
{
    class ManorWar : BaseView<ManorWar>, BattleViewNode
    {
        UILabel jifen_l;
        UILabel jifen_r;
        UILabel myKill;
        Button skillBtn;
        UILabel cdTime;
        UISprite skillCd;
        UISlider hpSlider;
        UILabel labHp;
        UISprite skillIcon;

        MonsterDisplay monster;
        protected override void Init()
        {
            jifen_l = FindInChild<UILabel>("top/jifen_l");
            // The true-type font is cleared so the score labels draw with the HUD's bitmap fight
            // font.
            jifen_l.trueTypeFont = null;
            jifen_l.bitmapFont = HudView.Instance.FightFont;
            jifen_r = FindInChild<UILabel>("top/jifen_r");
            jifen_r.trueTypeFont = null;
            jifen_r.bitmapFont = HudView.Instance.FightFont;
            myKill = FindInChild<UILabel>("topL/myKill");

            skillBtn = FindInChild<Button>("skill/btn");
            cdTime = FindInChild<UILabel>("skill/btn/CD/txt");
            skillCd = FindInChild<UISprite>("skill/btn/CD/CD_shade");
            skillIcon = FindInChild<UISprite>("skill/btn/icon");

            hpSlider = FindInChild<UISlider>("top/hp");
            labHp = FindInChild<UILabel>("top/hp/txt");

            skillBtn.onClick = OnSkill;
        }
        protected override void HandleAfterOpenView()
        {
            // Slot 8 of the learned skill list gives the icon, so that list needs at least nine
            // entries when the view opens.
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(AppMap.Instance.me.Controller.SkillController.LearnedSkillList[8]);
            skillIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            skillIcon.spriteName = skillVo.icon.ToString();
        }
        private void OnSkill(GameObject go)
        {
            AppMap.Instance.me.Controller.SkillController.RequestUseSkill(8);
            // The skill request and the UI effect at the button position both happen on every
            // click, whatever the cooldown.
            EffectMgr.Instance.CreateUIEffect("30071", go.transform.position);
        }

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsManorWar)
            {
                // Resetting monster on each open makes Update pick a fresh target from the current
                // map's monsterList.
                battle.OpenTopView();
                OpenView();
                monster = null;
                return true;
            }
            CloseView();
            return false;
        }
        float nextTime;
        public override void Update()
        {
            ShowCD();
            // The cooldown shade updates every frame, but the HP work is throttled to once a
            // second through nextTime. The first tick only picks the monster, so HP appears from
            // the following tick.
            if (gameObject.activeSelf && Time.realtimeSinceStartup > nextTime)
            {
                nextTime = Time.realtimeSinceStartup + 1;
                if (monster == null)
                {
                    if (AppMap.Instance.monsterList.Count > 0)
                    {
                        monster = AppMap.Instance.monsterList[0];
                    }
                }
                else
                {
                    MonsterVo vo = monster.GetMeVoByType<MonsterVo>();
                    labHp.text = vo.CurHp + "/" + vo.Hp;
                    // The 1f factor forces float division; for example, CurHp 300 and Hp 1200 give
                    // 0.25, where integer division would give 0.
                    hpSlider.value = 1f * vo.CurHp / vo.Hp;
                }
            }
        }
        void ShowCD()
        {
            float[] CdRemainTime = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
            float[] CdRemainTimeRadio = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
            float[] CDTotalTime = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
            float[] CDTotalTimeRadio = AppMap.Instance.me.Controller.SkillController.TotalCdTimeRadio;
            int[] CostMp = AppMap.Instance.me.Controller.SkillController.SkillMpCost;


            // All five arrays are indexed at slot 8, the same slot the button uses.
            if (CdRemainTime[8] > 0)
            {
                if (CdRemainTimeRadio[8] != 1)
                {
                    NGUITools.SetActive(cdTime, false);
                }
                else
                {
                    NGUITools.SetActive(cdTime, true);
                    // Whole seconds are rounded up by adding 1 before truncating, so 2.3 s left
                    // shows "3".
                    cdTime.text = (int)(CdRemainTime[8] + 1) + string.Empty;
                }
                // The shade fraction is remaining time over total time, further divided by the
                // total ratio entry for slot 8.
                skillCd.fillAmount = CdRemainTime[8] / CDTotalTime[8] / CDTotalTimeRadio[8];
            }
            else
            {
                // With no cooldown, the shade stays full while the skill's MP cost is more than
                // the player's current MP, and clears once MP is enough.
                skillCd.fillAmount = CostMp[8] > MeVo.instance.CurMp ? 1 : 0;
                NGUITools.SetActive(cdTime, false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // The handler added here is removed in CancelUpdateHandler, and the two calls must
            // stay matched.
            Singleton<ManorMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ManorMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case ManorMode.UPDATE_MANOR_WAR_INFO:
                    // Each code brings its own payload type: the war-info message for scores and a
                    // plain value for the player's own kills.
                    ManorManorWarInfoMsg_104_6 msg = (ManorManorWarInfoMsg_104_6)param;
                    // Attacker kills go to the left label and defender kills to the right label,
                    // both colored yellow by HeadInfoItemManager.
                    jifen_l.text = (string)HeadInfoItemManager.Instance.ConvertToColorStr(msg.attackKill.ToString(), HeadInfoItemManager.Instance.GetColor(HeadInfoItemManager.NumColor.Color_yellow));
                    jifen_r.text = (string)HeadInfoItemManager.Instance.ConvertToColorStr(msg.defendKill.ToString(), HeadInfoItemManager.Instance.GetColor(HeadInfoItemManager.NumColor.Color_yellow));
                    break;
                case ManorMode.UPDATE_SELF_KILL:
                    myKill.text = param.ToString();
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Battle node for the GuWu damage bonus on maps whose embrave config parses to a non-empty list.
 * On open it hides its controls and asks MapControl for the current bonus. The reply arrives as
 * MapMode code 40005 with a GuWuVO, which shows the controls, sets the countdown and writes the
 * bonus to MeVo.HurtAdd_GW. Update ticks the countdown while the label is visible and zeroes the
 * bonus at zero; closing the view also zeroes it. A click builds a confirm prompt from the embrave
 * numbers and sends the request only on OK.
 */
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using com.game.utils;
using com.game.vo;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game.module.map;

namespace com.game.module.battle
{
    /// <summary>
    /// Carried as the parameter of MapMode code 40005. hurtRate is shown divided by 100, so 1500
    /// appears as 15%.
    /// </summary>
    public class GuWuVO
    {
        /// <summary>
        /// 鼓舞伤害
        /// </summary>
        public uint hurtRate;
        /// <summary>
        /// 持续时间
        /// </summary>
        public int time;
        /// <summary>
        /// 地图id
        /// </summary>
        public uint mapID;
    }
    public class GuWuBattleView : BaseView<GuWuBattleView>,BattleViewNode
    {
        private Button btn_guwu;
        private UILabel lab_time;
        /// <summary>
        /// The default only matters before the first reply, and the label stays hidden until then,
        /// so Update does nothing.
        /// </summary>
        private int durationTime = 80;
        private GuWuVO vo;
        int guwuNum = 0;
        private float lastTime;

        protected override void Init()
        {
            btn_guwu = FindInChild<Button>("btn_guwu");
            btn_guwu.onClick = OnGuWuClick;
            lab_time = FindInChild<UILabel>("lab_time");
        }

        protected override void HandleAfterOpenView()
        {
            ShowView(false);
            Singleton<MapControl>.Instance.RequestGuWuInfo((uint)MapParser.Instance.MapVo.id);
        }

        protected override void HandleBeforeCloseView()
        {
            // Zeroed on close so the bonus does not outlast this view.
            MeVo.instance.HurtAdd_GW = 0;
        }

        private void ShowView(bool val)
        {
            btn_guwu.SetActive(val);
            NGUITools.SetActive(lab_time, val);
        }

        private void OnGuWuClick(GameObject go)
        {

            // The prompt reads entries 0 to 3. The shown bonus is strs[1]*strs[3]/100, for example
            // 500*3/100 = 15, while strs[1] alone is shown divided by 100, here 5.
            int[] strs = StringUtils.GetStringToInt(MapParser.Instance.MapVo.embrave);
            if (strs == null || strs.Length == 0) return;
            float add = strs[1] * strs[3] /100f;
            string tips = LanguageManager.GetWord("GuWuBattleView_100") + strs[0] + LanguageManager.GetWord("GuWuBattleView_200") + strs[1] / 100f + LanguageManager.GetWord("GuWuBattleView_800") + add +
                LanguageManager.GetWord("GuWuBattleView_900") + strs[2] + LanguageManager.GetWord("GuWuBattleView_400");
            ConfirmMgr.Instance.ShowCommonAlert(tips, "OK_CANCEL", () => { Singleton<MapControl>.Instance.RequestGuWu((uint)MapParser.Instance.MapVo.id); }, LanguageManager.GetWord("GuWuBattleView_500"), null, LanguageManager.GetWord("GuWuBattleView_600"));
        }

        public override void Update()
        {
            // Ticks at most once per second of game time. Starting from 3, it shows 3s, 2s, 1s,
            // 0s. At 0 it clears the bonus and hides the label, and the count then drops to -1,
            // which stops further ticks.
            if (durationTime >= 0 && lab_time.gameObject.activeInHierarchy && (Time.time - lastTime) > 1)
            {
                lastTime = Time.time;
                lab_time.text = string.Format("{0}s", durationTime);
                if (durationTime == 0)
                {
                    MeVo.instance.HurtAdd_GW =0;
                    btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + "0%"; 
                    NGUITools.SetActive(lab_time, false);
                }
                else
                {
                    NGUITools.SetActive(lab_time, true);
                }
                durationTime--;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }

        private void DataHandlerParm(object sender, int code, object param)
        {
            switch (code)
            {
                // Other codes are ignored. Each reply restarts the countdown from vo.time.
                case 40005:
                    vo = param as GuWuVO;
                    ShowView(true);
                    durationTime = vo.time;
                    btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + vo.hurtRate/100f + "%";
                    MeVo.instance.HurtAdd_GW = vo.hurtRate;
                    break;

            }
        }

        #region BattleViewNode 成员

        public bool TryOpen(BattleView battle)
        {
            // Uses the same embrave parse as the click, so the node opens only when there are
            // numbers to show.
            int[] strs = StringUtils.GetStringToInt(MapParser.Instance.MapVo.embrave);
            if (strs != null && strs.Length > 0)
            {
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        #endregion
    }
}

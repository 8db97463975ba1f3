/*
 * Runs the revive countdown dialog shown after death on a map. OpenView turns the revive delay
 * into an absolute deadline before the view opens. HandleAfterOpenView then picks the price tier,
 * fills the item or diamond cost labels, and may revive at once when auto-revive is on and
 * affordable. Update counts down each frame while isShowTime is set, and on expiry either revives
 * or leaves the copy, depending on the map's free_revive flag. The confirm button revives directly
 * or asks for confirmation first.
 */
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using com.game.consts;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;

namespace com.game.Public.Revive
{
    public class ReviveView : BaseView<ReviveView>
    {
        private UILabel lab_time;
        private UILabel lab_cost;
        private UILabel lab_num;
        private UILabel labdesc;

        private UIToggle ckb;

        /// <summary>
        /// Assigned only in the use_revive branch of HandleAfterOpenView. OnReviveNowClick and the
        /// auto-revive check read it to decide whether the item is available.
        /// </summary>
        private ushort itemCount = 0;
        /// <summary>
        /// Absolute deadline in Time.realtimeSinceStartup seconds, not a duration.
        /// </summary>
        private float reviveTime;
        private bool isShowTime;
        private uint reviveCost;

        public override string url
        {
            get { return "UI/WildBoss/ReviveView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            labdesc = this.FindInChild<UILabel>("lab");
            lab_time = this.FindInChild<UILabel>("lab_time");
            lab_cost = this.FindInChild<UILabel>("lab_cost");
            lab_num = this.FindInChild<UILabel>("lab_num");
            ckb = this.FindInChild<UIToggle>("ckb");
            // The toggle starts from the saved AutoRevive setting, and every change is written
            // back through OnCKBChange.
            ckb.value = SystemSettingMode.Instance.AutoRevive;
            ckb.onStateChange = OnCKBChange;
            FindInChild<Button>("btn_queding").onClick = OnReviveNowClick;
        }

        private void OnCKBChange(bool state)
        {
            SystemSettingMode.Instance.AutoRevive = state;
        }

        protected override void HandleAfterOpenView()
        {
            isShowTime = true;

            // The revive count indexes the cost table, clamped to its last entry. With costs {10,
            // 20, 50} and reviveNum 5, the index is 2 and the cost is 50.
            if (MapMode.Instance.reviveNum >= MapParser.Instance.MapVo.revive_cost.Length)
            {
                reviveCost = MapParser.Instance.MapVo.revive_cost[MapParser.Instance.MapVo.revive_cost.Length - 1];
            }
            else
            {
                reviveCost = MapParser.Instance.MapVo.revive_cost[MapMode.Instance.reviveNum];
            }

            // The cost label is visible only on wild boss maps.
            NGUITools.SetActive(lab_cost, MapParser.Instance.IsWildBoss);

            if (MapParser.Instance.MapVo.free_revive)
            {
                labdesc.text = LanguageManager.GetWord("ReviveView_200");
            }
            else
            {
                labdesc.text = LanguageManager.GetWord("ReviveView_300");
            }

            if (MapParser.Instance.MapVo.use_revive)
            {
                this.FindInChild<UISprite>("icon").SetItemIcon(100076);
                PCustomDataType.PGoods pg = GoodsMode.Instance.GetPGoodsByGoodsId(100076);
                itemCount = pg == null ? (ushort)0 : pg.count;
                lab_num.text = itemCount + "/1";
                if (itemCount == 0) lab_num.color = ColorConst.RED_COLOR;
            }
            else
            {
                lab_num.text = reviveCost.ToString();
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First) < reviveCost) { lab_num.color = ColorConst.RED_COLOR; }
            }

            // This shows the raw deadline value for now. Update replaces it with the remaining
            // seconds on the next frame because isShowTime is set.
            lab_time.text = reviveTime + "s";
            // With several cost tiers the checkbox is hidden and no auto-revive is attempted. With
            // a single tier, auto-revive fires only when the item is owned or enough bound-first
            // diamonds are held.
            if (MapParser.Instance.MapVo.revive_cost.Length > 1)
            {
                ckb.SetActive(false);
            }
            else
            {
                if (SystemSettingMode.Instance.AutoRevive)
                {
                    if (itemCount > 0 || MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First) >= reviveCost)
                        OnReviveNowClick(null);
                }
            }
        }

        public override void Update()
        {
            if (!isShowTime) return;

            // For example, with a deadline of 115.4 and a current time of 100, t is 15.4 and the
            // label shows "15s". A negative t is shown as 0.
            float t = reviveTime - Time.realtimeSinceStartup;
            lab_time.text = (t > 0 ? (int)t : 0) + "s";
            if (t <= 0)
            {
                // The flag is cleared before acting, so the expiry branch runs once.
                isShowTime = false;
                if (MapParser.Instance.MapVo.free_revive)
                    RoleMode.Instance.ReLife(4);
                else
                    CopyMode.Instance.ApplyQuitCopy();
            }
        }

        private void OnReviveNowClick(GameObject go)
        {
            // If the item is owned, or the map doesn't use items, the revive happens immediately.
            // Otherwise a confirmation showing reviveCost is shown, and OnRevive runs only when
            // the player accepts.
            if (itemCount > 0 || !MapParser.Instance.MapVo.use_revive)
                OnRevive();
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(
                    string.Format(LanguageManager.GetWord("ReviveView_400"), reviveCost),
                    "Revive_item",
                    delegate { OnRevive(); }
                    );
            }
        }

        private void OnRevive()
        {
            RoleMode.Instance.ReLife();
        }

        public override void OpenView()
        {
            // The deadline must be set before base.OpenView so that HandleAfterOpenView and Update
            // read it. A positive per-player reviveTime overrides the map's revive delay. For
            // example, at time 100 with a player value of 0 and a map value of 15, the deadline is
            // 115.
            reviveTime = Time.realtimeSinceStartup + (MeVo.instance.reviveTime > 0 ? MeVo.instance.reviveTime : MapParser.Instance.MapVo.revive);
            base.OpenView();
        }
    }
}

/*
 * Shows one investment plan with a price, a description, a buy button and a list of reward rows.
 * When the view opens it looks up the SysInvestmentVo for defaultPlanId and builds a PlanVo for
 * every investment config row in the same group. UpdateGridItems then copies the player's
 * PInvestment records from InvestPlanMode into those PlanVo objects. It also grows the pool of
 * InvestPlanItem rows by cloning the template row and gives each row its PlanVo. The buy button
 * either starts a real-money payment or asks InvestPlanControl to buy, and InvestPlanMode's
 * UPDATE_INVEST_INFO code re-runs UpdateGridItems. OpenView(id) stores the id before the base
 * open, so the later lookup reads that row.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.DailyGoal;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.RoleReborn;

namespace com.game.module.InvestPlan
{
    /// <summary>
    /// State for one row. planId, need, rewardId, num and the two descriptions come from config;
    /// plan and hasGet are copied from the matching server PInvestment record in UpdateGridItems.
    /// </summary>
    public class PlanVo
    {
        public ushort planId;
        /// <summary>
        /// Set only when the parsed need string has at least two numbers; otherwise it stays null.
        /// </summary>
        public int[] need;
        public int plan;
        /// <summary>
        /// rewardId and num are the first and second numbers of the goods string; both stay 0 when
        /// it has fewer than two.
        /// </summary>
        public uint rewardId;
        public uint num;
        public byte hasGet;
        public string des_a;
        public string des_b;
    }

    class InvestPlanView : BaseView<InvestPlanView>
    {
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        /// <summary>
        /// Pool of row controllers. Entry 0 wraps the template object found in Init, and later
        /// entries wrap clones of it. Rows are never removed from the pool; surplus rows are only
        /// hidden.
        /// </summary>
        private List<InvestPlanItem> investItemList;
        private Button btnBuy;
        private UILabel buyCost;
        private UISprite icon_lingshi;
        private UILabel lblDes;
        private uint defaultGroupId = 1;
        /// <summary>
        /// Config id of the plan shown. OpenView(id) replaces it, and it is used both to find the
        /// SysInvestmentVo and to fetch the server's purchase records.
        /// </summary>
        private ushort defaultPlanId = 1001;
        /// <summary>
        /// When true, the next UpdateGridItems skips grid.Reposition, so the current scroll layout
        /// is kept, and then clears the flag.
        /// </summary>
        public bool getingReward = false;
        private SysInvestmentVo investVo = null;
        private List<PlanVo> _planVos;
        /// <summary>
        /// True when the first price entry starts with 1. Then the price is formatted as RMB
        /// without the currency icon, and the buy button starts a payment instead of an in-game
        /// purchase.
        /// </summary>
        bool isPayOrBuy = false;
        /// <summary>
        /// Recomputed by every UpdateGridItems: true when InvestPlanMode holds at least one record
        /// for defaultPlanId.
        /// </summary>
        public bool hasBuy = false;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
            baseGridItem = NGUITools.FindChild(gameObject, "scrollView/grid/item");

            investItemList = new List<InvestPlanItem>();
            InvestPlanItem item = new InvestPlanItem();
            // The template row itself becomes the first pooled row, so it shows data instead of
            // being kept hidden.
            item.Init(baseGridItem);
            investItemList.Add(item);

            btnBuy = FindInChild<Button>("head/btn_queding");
            btnBuy.onClick += onBuyClicked;
            buyCost = FindInChild<UILabel>("head/lingshi");
            icon_lingshi = FindInChild<UISprite>("head/icon_lingshi");
            lblDes = FindInChild<UILabel>("head/info");

            // Resetting the scroll view after each reposition keeps its bounds matching the new
            // row layout.
            grid.onReposition += scrollView.ResetPosition;
        }

        /// <summary>
        /// Returns the third number of a price entry. With a single entry it is used whatever its
        /// pay mode. Otherwise the first entry whose second number equals GameConfig.Money_Pay_MODE
        /// wins, and 0 is returned if none matches. Example: {{1,2,30},{1,3,60}} with
        /// Money_Pay_MODE 3 gives 60.
        /// </summary>
        int GetPriceByPayMode(int[][] src)
        {
            if (src.Length == 1)
            {
                return src[0][2];
            }
            else
            {
                for (int i = 0; i < src.Length; i++)
                {
                    if (src[i][1] == GameConfig.Money_Pay_MODE)
                        return src[i][2];
                }
            }
            return 0;
        }

        protected override void HandleAfterOpenView()
        {
            investVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>((uint)defaultPlanId);
            // A missing config row returns early and leaves the previous labels and list in place.
            if (investVo == null)
                return;

            isPayOrBuy = investVo.price[0][0] == 1;

            if (isPayOrBuy)
            {
                NGUITools.SetActive(icon_lingshi, false);
                buyCost.text = StringUtils.showRMB(GetPriceByPayMode(investVo.price));
            }
            else
            {
                NGUITools.SetActive(icon_lingshi, true);
                buyCost.text = GetPriceByPayMode(investVo.price).ToString();
            }

            // In TW_CHECK mode the remark is clipped to one line; otherwise the label is forced
            // visible.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                lblDes.maxLineCount = 1;
                lblDes.text = investVo.remark;
            }
            else
            {
                NGUITools.SetActive(lblDes, true);
                lblDes.text = investVo.remark;
            }

            // The list is rebuilt on every open, so the purchase state copied into older PlanVo
            // objects is dropped and copied again by UpdateGridItems.
            _planVos = new List<PlanVo>();
            var values = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values;
            foreach (SysInvestmentVo vo in values)
            {
                // Only rows in the opened plan's group are kept, in dictionary enumeration order;
                // that order decides which grid row shows which plan.
                if (investVo.group != vo.group)
                    continue;
                PlanVo planVo = new PlanVo();
                planVo.planId = (ushort)vo.id;
                planVo.des_a = vo.desc_a;
                planVo.des_b = vo.desc_b;
                int[] need = StringUtils.GetArrayStringToInt(vo.need);
                if (need.Length >= 2)
                {
                    planVo.need = need;
                }
                int[] goods = StringUtils.GetArrayStringToInt(vo.goods); ;
                if (goods.Length >= 2)
                {
                    planVo.rewardId = (uint)goods[0];
                    planVo.num = (uint)goods[1];
                }
                _planVos.Add(planVo);
            }
            UpdateGridItems();

            getingReward = false;
        }

        public void OpenView(ushort id)
        {
            defaultPlanId = id;
            base.OpenView();
        }

        private void onBuyClicked(GameObject go)
        {
            // Players below vip_limit get an error and nothing is bought, except in TW_CHECK mode
            // where the VIP check is skipped.
            if (MeVo.instance.vip < investVo.vip_limit && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                MessageManager.ShowError(LanguageManager.GetWord("InvestPlanView_700"));
                return;
            }
            if (isPayOrBuy)
            {
                int payId = GetPriceByPayMode(investVo.price);
                // The single value from GetPriceByPayMode fills both of the first two GoToPay
                // arguments.
                PayView.Instance.GoToPay(payId, payId, "1", investVo.title, true);
            }
            else
            {
                // The view is redrawn only when InvestPlanMode raises UPDATE_INVEST_INFO, not by
                // this call.
                InvestPlanControl.Instance.BuyInvestPlan(defaultPlanId);
            }
        }

        public override void RegisterUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView() { }

        public override void DataUpdated(object sender, int code)
        {
            // Other InvestPlanMode codes, such as the pay ranking update, are ignored here.
            if (code == InvestPlanMode.Instance.UPDATE_INVEST_INFO)
            {
                UpdateGridItems();
            }
        }

        /// <summary>
        /// Expects _planVos to have been built by HandleAfterOpenView. It sets the button state,
        /// pools enough rows, merges server state and then binds the rows.
        /// </summary>
        private void UpdateGridItems()
        {
            hasBuy = false;
            List<PCustomDataType.PInvestment> listdata = InvestPlanMode.Instance.getListPlanById(defaultPlanId);
            // Any record for the plan counts as bought: the button gets the bought label and is
            // disabled. Each label pair depends on isPayOrBuy.
            if (listdata != null && listdata.Count > 0)
            {
                hasBuy = true;
                btnBuy.label.text = isPayOrBuy ?LanguageManager.GetWord("InvestPlanView_800"):LanguageManager.GetWord("InvestPlanView_400");
                NGUITools.SetButtonEnabled(btnBuy, false);
            }
            else
            {
                btnBuy.label.text = isPayOrBuy ? LanguageManager.GetWord("InvestPlanView_900") : LanguageManager.GetWord("InvestPlanView_500");
                NGUITools.SetButtonEnabled(btnBuy, true);
            }

            int investTotal = investItemList.Count;
            int planTotal = _planVos.Count;

            // Creates only the shortfall. With 1 pooled row and 5 plans, 4 clones are made; with
            // at least as many rows as plans, none are made.
            for (int i = 0; i < planTotal - investTotal; i++)
            {
                GameObject gg = GameObject.Instantiate(baseGridItem) as GameObject;
                gg.gameObject.name = baseGridItem.gameObject.name;
                gg.transform.parent = baseGridItem.transform.parent.transform;
                gg.transform.localPosition = Vector3.zero;
                gg.transform.localRotation = Quaternion.identity;
                gg.transform.localScale = Vector3.one;
                // Clones go under the template's parent with a reset transform and the NGUI layer,
                // so the grid lays them out like the original.
                NGUITools.SetLayer(gg, LayerMask.NameToLayer("NGUI"));
                InvestPlanItem item = new InvestPlanItem();
                item.Init(gg);
                investItemList.Add(item);
            }

            for (int i = 0; i < _planVos.Count; i++)
            {
                if (hasBuy)
                {
                    // Matching is by id over every record, so with duplicate ids the last record
                    // wins. Plans without a record keep their current values, which are 0 on a
                    // freshly built list.
                    foreach (PCustomDataType.PInvestment planinfo in listdata)
                    {
                        if (_planVos[i].planId == planinfo.id)
                        {
                            _planVos[i].hasGet = planinfo.state;
                            _planVos[i].plan = planinfo.n;
                        }
                    }
                }
            }

            for (int i = 0; i < investItemList.Count; i++)
            {
                if (i < planTotal)
                {
                    investItemList[i].SePlanInfo(_planVos[i]);
                }
                else
                {
                    // Rows beyond the plan count are hidden, not destroyed.
                    investItemList[i].guildGameObejct.SetActive(false);
                }
            }

            if (!getingReward)
                grid.Reposition();
            getingReward = false;
        }
    }
}

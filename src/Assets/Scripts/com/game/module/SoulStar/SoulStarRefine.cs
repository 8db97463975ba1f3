/*
 * Shows the refine panel for one selected star-soul item and sends refine and lock requests to
 * SoulStarControl. updateView or onSelect stores the item in goods, which later clicks and
 * callbacks read. onSelect works out the current and next bonus, the refine material and cost, and
 * caches isfull, isEnough, materialId, count and need for the refine paths. Manual refine sends
 * one request per click. Auto refine is a throttled loop driven by UpdateAutoRefine: b_IsSend
 * blocks new sends until DataUpdatedWithParam clears it when SoulStarMode raises an update.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.Role;
using com.game.module.SoulStar;
using com.game.Public.Confirm;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.SoulStar
{
    public class SoulStarRefine : SimpleView, ISoulStarSubView
    {
        UILabel soulName;
        UILabel curBaseAttr;
        UILabel nextBaseAttr;
        UILabel attachAttr;
        UILabel stoneNum;
        UILabel money;
        UILabel rate;

        List<UISprite> stars;
        UISprite icon;
        UISprite lockIcon;
        UILabel lockLabel;
        UIToggle autoBuy;
        Button btn, btn_lock, btn_Auto;
        PCustomDataType.PGoods goods;

        /// <summary>
        /// Set by onSelect when the bag holds at least the required material count; the refine
        /// paths read it to choose between refining, auto-buying or showing an error.
        /// </summary>
        private bool isEnough = false;
        private uint materialId;
        private UIGrid starGrid;
        private GameObject bottom;

        private GameObject infoPanel;
        /// <summary>
        /// True when the refine table entry for the current star and level has zero gold; both
        /// refine paths stop on it before sending anything.
        /// </summary>
        private bool isfull;

        //自动强化
        private bool b_IsAuto = false;
        /// <summary>
        /// Set when an auto-refine request has gone out and cleared by data-update codes 3 and 7,
        /// so at most one auto request is outstanding at a time.
        /// </summary>
        private bool b_IsSend = false;
        /// <summary>
        /// Countdown in seconds between auto-refine attempts; it starts at 0, so the first attempt
        /// after auto mode is switched on is not delayed.
        /// </summary>
        private float f_AutoTime = 0f;
        public int count; //当前星魂石数量
        public uint need; //需求星魂石数量

        protected override void Init()
        {
            infoPanel = FindChild("infoPanel");
            bottom = FindChild("infoPanel/bottom");
            soulName = this.FindInChild<UILabel>("infoPanel/soulName");
            stoneNum = this.FindInChild<UILabel>("infoPanel/bottom/stoneNum");
            rate = this.FindInChild<UILabel>("infoPanel/bottom/rate");
            money = this.FindInChild<UILabel>("infoPanel/bottom/money");
            starGrid = this.FindInChild<UIGrid>("infoPanel/grid");
            stars = new List<UISprite>();
            // Exactly eight star sprites are bound, star1 to star8; onSelect indexes 0 to 7, so
            // the prefab must have all eight.
            for (int i = 1; i <= 8; i++)
            {
                stars.Add(this.FindInChild<UISprite>("infoPanel/grid/star" + i));
            }

            curBaseAttr = this.FindInChild<UILabel>("infoPanel/curBaseAttr");
            nextBaseAttr = this.FindInChild<UILabel>("infoPanel/nextBaseAttr");
            attachAttr = this.FindInChild<UILabel>("infoPanel/attachAttr");

            icon = this.FindInChild<UISprite>("infoPanel/bottom/icon1");

            autoBuy = this.FindInChild<UIToggle>("infoPanel/bottom/autoBuy");
            btn = this.FindInChild<Button>("btn_cuiLian");
            btn.onClick = onClickRefine;
            btn_Auto = this.FindInChild<Button>("btn_autocuiLian");
            btn_Auto.onClick = OnClickAutoRefine;
            btn_lock = this.FindInChild<Button>("infoPanel/btn_lock");
            btn_lock.onClick = onLockClick;

            lockIcon = this.FindInChild<UISprite>("infoPanel/btn_lock/lock");
            lockLabel = this.FindInChild<UILabel>("infoPanel/btn_lock/label");

            this.FindInChild<Button>("rules").onClick = OpenDescView;
        }

        private void OpenDescView(GameObject go)
        {
            global::com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 252, null);
        }

        protected override void OnRegiest()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        protected override void OnRemove()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Every time the view is shown, auto refine starts switched off.
        /// </summary>
        public override void Show()
        {
            b_IsAuto = false;
            base.Show();
        }

        /// <summary>
        /// Nothing is handled until an item is selected. Code 5 carries an updated item and only
        /// replaces goods when the id matches, then redraws the lock button. Codes 3 and 7 only
        /// clear the send flag, and 7 also stops auto mode.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object data)
        {
            if (goods == null)
            {
                return;
            }
            switch (code)
            {
                case 5:
                    PCustomDataType.PGoods g = (PCustomDataType.PGoods) data;
                    if (g.id == goods.id)
                    {
                        goods = g;
                        if (goods.starSoul[0].isLocked)
                        {
                            lockIcon.spriteName = "suo2";
                            lockIcon.SetDimensions(38, 45);
                            lockLabel.text = LanguageManager.GetWord("SoulStarRefine_400");
                        }
                        else
                        {
                            lockIcon.spriteName = "suo3";
                            lockIcon.SetDimensions(51, 45);
                            lockLabel.text = LanguageManager.GetWord("SoulStarRefine_500");
                        }
                    }
                    break;
                case 3:
                    b_IsSend = false;
                    break;
                case 7:
                    b_IsSend = false;
                    b_IsAuto = false;
                    break;
            }
        }

        void onLockClick(GameObject go)
        {
            if (goods == null)
            {
                return;
            }
            // Only the first star-soul entry's lock flag is read; the request asks for the
            // opposite state, and the button is redrawn when code 5 comes back.
            bool lockState = !goods.starSoul[0].isLocked;
            Singleton<SoulStarControl>.Instance.requestLock(goods.id, lockState);
        }

        public void OnClickAutoRefine(GameObject o)
        {
            b_IsAuto = !b_IsAuto;
        }

        /// <summary>
        /// Counts down with Time.deltaTime, so it expects to be called once per frame; this limits
        /// attempts to one every 0.2 s. For example, the first call drops the timer from 0 below
        /// zero, resets it to 0.2 and tries at once.
        /// </summary>
        public void UpdateAutoRefine()
        {
            if (b_IsAuto)
            {
                f_AutoTime -= Time.deltaTime;
                if (f_AutoTime > 0) return;
                f_AutoTime = 0.2f;

                if (!b_IsSend)
                {
                    Debug.Log("Send");
                    // Auto mode is switched off before any check and switched back on only when a
                    // request is actually sent or the auto-buy callback fires. A full item, no
                    // selection or a material shortfall therefore ends the loop.
                    b_IsAuto = false;
                    b_IsSend = false;
                    if(isfull)
                    {
                        global::com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("SoulStarRefine_300"));
                        return;
                    }
                    if (goods == null)
                    {
                        return;
                    }
                    bool isAuto = autoBuy.value;
                    if (isAuto && !isEnough)
                    {
                        // The purchase callback re-arms auto mode and sends the refine with the
                        // captured isAuto, so refining continues after the buy.
                        Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_refine" + materialId, true, delegate { b_IsAuto = true; b_IsSend = true; Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto); });
                    }
                    else
                    {
                        if (!isEnough)
                        {
                            global::com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("SoulStarRefine_600"));
                            return;
                        }
                        b_IsAuto = true;
                        b_IsSend = true;
                        Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto);
                    }
                }
            }
            else
            {
                // Leaving auto mode also drops any pending-send flag, so the next start is not
                // blocked.
                b_IsSend = false;
            }
            // Called on every tick, so the button labels and the manual button follow b_IsAuto
            // even when the loop ends during this call.
            UpdateAutoRefineState();
        }

        /// <summary>
        /// While auto mode is on, the manual refine button is hidden, so a manual request cannot
        /// overlap an auto one.
        /// </summary>
        public void UpdateAutoRefineState()
        {
            if (b_IsAuto)
            {
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarRefine_700");
                btn.SetActive(false);
            }
            else
            {
                btn.SetActive(true);
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarRefine_800");
            }
        }

        /// <summary>
        /// Same checks as the auto path but sends a single request. When auto-buy is ticked and
        /// material is short, the refine is sent from the purchase callback instead.
        /// </summary>
        void onClickRefine(GameObject go)
        {
            if (isfull)
            {
                global::com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("SoulStarRefine_300"));
                return;
            }
            if (goods == null)
            {
                return;
            }
            bool isAuto = autoBuy.value;
            if (isAuto && !isEnough)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_refine" + materialId, true, delegate { Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto); });
            }
            else
            {
                Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto);
            }
        }


        /// <summary>
        /// A null argument clears the selection and hides the whole info panel, which makes the
        /// click handlers and update callbacks return early.
        /// </summary>
        public void updateView(object data = null)
        {
            if (data == null)
            {
                goods = null;
                infoPanel.SetActive(false);
            }
            else
            {
                onSelect((PCustomDataType.PGoods) data);
            }
        }

        /// <summary>
        /// Assumes the item has at least one starSoul entry and that its SysItemVo.attr parses to
        /// at least two ints: arr[0] is passed to VoUtils.GetRoleAttr and arr[1] is the per-level
        /// amount. For example, 10 per level at level 3 with carve rate 1.2 shows +36.
        /// </summary>
        public void onSelect(PCustomDataType.PGoods goods)
        {
            infoPanel.SetActive(true);
            this.goods = goods;
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            int lvl = (int) goods.starSoul[0].smeltLvl;
            soulName.text = Singleton<SoulStarMode>.Instance.GetSoulName(goods); 
            for (int i = 0; i < 8; i++)
            {
                // The star count comes from parsing vo.value; for example "5" shows star1 to star5
                // and hides the other three before the grid is repositioned.
                NGUITools.SetActive(stars[i], i < int.Parse(vo.value));
            }
            starGrid.Reposition();
            int[] arr = StringUtils.GetArrayStringToInt(vo.attr);
            curBaseAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(arr[0]), Mathf.RoundToInt(arr[1] * lvl * Singleton<SoulStarMode>.Instance.getCarveRate(goods.starSoul[0].carveColor)));
            int nextAttr = 0;
            SysStarSoulRefineVo rvo = Singleton<SoulStarMode>.Instance.getRefineVo(int.Parse(vo.value), lvl);
            isfull = rvo.gold == 0;
            if (!isfull)
            {
                // The next bonus is the per-level bonus times (level + 1) times the carve-colour
                // rate. For example, 10 per level at level 3 with rate 1.5 gives +60.
                nextAttr = Mathf.RoundToInt(arr[1] * (lvl + 1) * Singleton<SoulStarMode>.Instance.getCarveRate(goods.starSoul[0].carveColor));
                nextBaseAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(arr[0]), nextAttr);

                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(rvo.goods_re[0]);
                string iconName = itemVo.icon.ToString();
                icon.atlas = ItemManager.Instance.GetAtlasFromeIconId(iconName);
                icon.spriteName = iconName;

                // goods_re is read as [material item id, required count]; for example 3 in the bag
                // against a need of 5 turns the count red and leaves isEnough false.
                materialId = rvo.goods_re[0];
                count = (int)GoodsMode.Instance.getGoodsCountInBag(materialId);
                need = rvo.goods_re[1];
                isEnough = count >= need;
                if (isEnough)
                {
                    stoneNum.text = string.Format("[279800]{0}[-][4e321e]/{1}[-]", count, need);
                }
                else
                {
                    stoneNum.text = string.Format("[ff0000]{0}[-][4e321e]/{1}[-]", count, need);
                }

                money.text = rvo.gold.ToString();

                // proAdd is stored in hundredths; for example 250 becomes 2.5 and is appended as a
                // green "+2.5%" after the base rate, which is rvo.pro / 100.
                float proAdd = (float)goods.starSoul[0].proAdd / 100;
                string tmprate = string.Format("[ba926e]{0}[-]", string.Format(LanguageManager.GetWord("SoulStarRefine_200"), (rvo.pro / 100)));
                if (proAdd != 0)
                {
                    tmprate += string.Format("[279800]{0}[-]", "+" + proAdd + "%");
                }
                rate.text = tmprate;
                bottom.SetActive(true);
            }
            else
            {
                // At full level the material, cost and rate section is hidden and only the
                // next-attribute text changes, so materialId, count and need keep their last
                // values.
                nextBaseAttr.text = LanguageManager.GetWord("SoulStarRefine_100");
                bottom.SetActive(false);
            }
            attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]", -1, 0);
            if (goods.starSoul[0].isLocked)
            {
                lockLabel.text = LanguageManager.GetWord("SoulStarRefine_900");
                lockIcon.spriteName = "suo2";
                lockIcon.SetDimensions(38, 45);
            }
            else
            {
                lockLabel.text = LanguageManager.GetWord("SoulStarRefine_1000");
                lockIcon.spriteName = "suo3";
                lockIcon.SetDimensions(51, 45);
            }
        }
    }
}

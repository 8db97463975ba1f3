/*
 * Drives the soul-star carving panel. When a star item is selected, it shows the item's name, star
 * count, current and best-possible base attribute, carving material in the bag and rate label. It
 * sends carve requests through SoulStarControl.requestCarve. Manual carving opens a waiting view
 * tied to the button. Automatic carving is a flag that UpdateAutoRefine checks every 0.2 seconds;
 * that method reads Time.deltaTime, so its owner must call it every frame. The goods, isfull,
 * isEnough and materialId fields that ShowInfo sets are shared by both paths, and SoulStarMode
 * events with codes 3, 7 and 9 clear the in-flight flag, stop auto mode or refresh the panel.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.module.SoulStar;
using com.game.utils;
using Proto;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.Role;
using Com.Game.Module.Waiting;
using com.u3d.bases.display;
using PCustomDataType;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.SoulStar
{
    public class SoulStarCarve : SimpleView, ISoulStarSubView
    {
        private UILabel soulName;
        private UILabel curBaseAttr;
        private UILabel perfectAttr;
        private UILabel attachAttr;
        private UILabel stoneNum;
        private UILabel money;
        private UILabel rate;
        private List<UISprite> stars;
        private UISprite icon;
        private UISprite lockIcon;
        private UIToggle autoBuy;
        private Button btn_Auto;

        /// <summary>
        /// The selected star item, null while nothing is selected; the click, auto-tick and event
        /// handlers check it before using it.
        /// </summary>
        private PGoods goods;
        /// <summary>
        /// True when the bag holds at least need of materialId; ShowInfo recomputes it only while
        /// the item can still be carved.
        /// </summary>
        private bool isEnough = false;
        /// <summary>
        /// Carving material for the current star count, taken from GetSoulCarveGoodsId; it is also
        /// passed to the mall auto-buy view and the where-to-get guide.
        /// </summary>
        private uint materialId;

        private UIGrid starGrid;

        private GameObject bottom;
        private GameObject infoPanel;
        /// <summary>
        /// Set in ShowInfo when no carve config row exists for the next colour; it blocks both
        /// carve buttons and hides the bottom material area.
        /// </summary>
        private bool isfull = false;
        private Button btn;
        private ItemContainer item;
        private UILabel labRate;

        private int showAddIndex = -1;
        /// <summary>
        /// b_IsAuto means auto-carving is on, b_IsSend marks a request that still awaits its result
        /// event, and f_AutoTime counts down to the next auto attempt.
        /// </summary>
        private bool b_IsAuto = false;
        private bool b_IsSend = false;
        private float f_AutoTime = 0;
        private bool b_showAdd = false;
        private float f_ShowAddTime = 0f;
        private int showAddNum;
        /// <summary>
        /// Bag count and required amount of the material as last shown; need is always set to 1.
        /// </summary>
        public int count;
        public uint need;

        protected override void Init()
        {
            infoPanel = FindChild("infoPanel");
            bottom = FindChild("infoPanel/bottom");

            soulName = FindInChild<UILabel>("infoPanel/soulName");
            stoneNum = FindInChild<UILabel>("infoPanel/bottom/stoneNum");
            rate = FindInChild<UILabel>("infoPanel/bottom/rate");
            money = FindInChild<UILabel>("infoPanel/bottom/money");
            labRate = FindInChild<UILabel>("infoPanel/rate");
            // The rate label uses the config row of the highest carve colour, dividing its
            // probability by 100 before formatting; a missing row for MaxCarveColor would throw
            // here.
            SysStarCarveVo vo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>((uint)Singleton<SoulStarMode>.Instance.MaxCarveColor);
            labRate.text = string.Format(LanguageManager.GetWord("SoulStarCarve_100"), vo.probability / 100);

            starGrid = FindInChild<UIGrid>("infoPanel/grid");
            stars = new List<UISprite>();
            // Exactly eight star sprites, star1 to star8, are cached, and ShowInfo indexes all
            // eight, so the prefab must contain them.
            for (int i = 1; i <= 8; i++)
                stars.Add(FindInChild<UISprite>("infoPanel/grid/star" + i));

            curBaseAttr = FindInChild<UILabel>("infoPanel/curBaseAttr");
            perfectAttr = FindInChild<UILabel>("infoPanel/nextBaseAttr");
            attachAttr = FindInChild<UILabel>("infoPanel/attachAttr");

            icon = FindInChild<UISprite>("infoPanel/bottom/icon1");
            autoBuy = FindInChild<UIToggle>("infoPanel/bottom/autoBuy");

            btn = FindInChild<Button>("btn_carve");
            btn.onClick = onClickRefine;
            btn_Auto = FindInChild<Button>("btn_autocarve");
            btn_Auto.onClick = OnClickAutoRefine;
            FindInChild<Button>("rules").onClick = OpenDescView;

            // Icon container for the selected item, kept empty until onSelect fills it through
            // ShowItem.
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            item.Clear();
        }

        private void OpenDescView(UnityEngine.GameObject go)
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 283, null);
        }

        protected override void OnRegiest()
        {
            // These subscriptions are undone in OnRemove; the two must stay paired, or a removed
            // view keeps receiving events.
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateItemHander;
        }
        protected override void OnRemove()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateItemHander;
        }
        void UpdateItemHander(object sender, int code)
        {
            // Only GoodsMode's UPDATE_GOODS is handled, so a bag change refreshes the material
            // count and its colour for the current item.
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && goods != null)
                {
                    ShowInfo(goods);
                }
            }
        }

        public override void Show()
        {
            // Showing the panel again always starts with auto-carving off.
            b_IsAuto = false;
            b_showAdd = false;
            base.Show();
        }

        private void DataUpdatedWithParam(object sender, int code, object data)
        {
            // Events that arrive while no item is selected are ignored.
            if (goods == null)
            {
                return;
            }

            switch (code)
            {
                // Code 3 only clears the in-flight flag, so the next auto tick may send again.
                case 3:
                    b_IsSend = false;
                    break;
                // Code 7 clears the in-flight flag and ends auto mode; its payload must be a boxed
                // ushort or the cast throws.
                case 7:
                    ushort hp = (ushort)data;
                    b_IsSend = false;
                    b_IsAuto = false;
                    break;
                // Code 9 refreshes the panel with the name tip. When its bool payload is true, the
                // item icon is rebuilt too, and the item selected in SoulStarView gets its first
                // star soul's carve colour as its effect.
                case 9:
                    bool isFumo = (bool)data;
                    b_IsSend = false;
                    ShowInfo(goods, true);
                    if (isFumo)
                    {
                        ShowItem();
                    }
                    if (Singleton<SoulStarView>.Instance.curSelectItem != null)
                    {
                        Singleton<SoulStarView>.Instance.curSelectItem.setSoulEffect(Singleton<SoulStarView>.Instance.curSelectItem.GoodsInfo.starSoul[0].carveColor);
                    }
                    break;
            }
        }

        public void OnClickAutoRefine(GameObject o)
        {
            // Turning auto on is refused once the item is at full colour, but turning it off is
            // always allowed.
            if (isfull && !b_IsAuto)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SoulStarCarve_200"));
                return;
            }
            b_IsAuto = !b_IsAuto;
        }

        public void UpdateAutoRefine()
        {
            if (b_IsAuto)
            {
                // After each attempt f_AutoTime is reset to 0.2, so attempts happen at most five
                // times a second.
                f_AutoTime -= Time.deltaTime;
                if (f_AutoTime > 0)
                    return;
                f_AutoTime = 0.2f;
                if (!b_IsSend)
                {
                    Debug.Log("Send");
                    // Auto mode is dropped before each attempt and switched back on only where a
                    // request is actually sent. A full item, a missing selection, the guide path
                    // or an open purchase dialog all leave it off.
                    b_IsAuto = false;
                    b_IsSend = false;
                    if (isfull)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("SoulStarCarve_300"));
                        b_IsAuto = false;
                        return;
                    }
                    else if (goods == null)
                    {
                        return;
                    }
                    bool isAuto = autoBuy.value;

                    if (isAuto && !isEnough)
                    {
                        // When material is short and auto-buy is ticked, the mall dialog runs
                        // first; auto mode and the in-flight flag are restored only in its
                        // callback, just before the request.
                        Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_carve" + materialId, true, () =>
                        {
                            b_IsAuto = true;
                            b_IsSend = true;
                            Singleton<SoulStarControl>.Instance.requestCarve(goods.id, isAuto);
                        });
                    }
                    else if (isEnough)
                    {
                        b_IsAuto = true;
                        b_IsSend = true;
                        Singleton<SoulStarControl>.Instance.requestCarve(goods.id, isAuto);
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(materialId);
                        b_IsAuto = false;
                        return;
                    }
                }
            }
            else
            {
                // Outside auto mode the in-flight flag is cleared, so re-enabling auto can send on
                // the next tick.
                b_IsSend = false;
            }
            // Reached only when auto is off or an attempt finished without an early return; the
            // early returns above skip this label refresh.
            UpdateAutoRefineState();
        }

        public void UpdateAutoRefineState()
        {
            // While auto runs, the manual button is hidden and the auto button shows its stop
            // text; otherwise both revert.
            if (b_IsAuto)
            {
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarCarve_400");
                btn.SetActive(false);
            }
            else
            {
                btn.SetActive(true);
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarCarve_500");
            }
        }

        private void onClickRefine(GameObject go)
        {
            if (isfull)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SoulStarCarve_600"));
                return;
            }
            else if (goods == null)
            {
                return;
            }
            // The same three-way choice as the auto path: buy then carve, carve from stock, or
            // open the where-to-get guide. The waiting view opened against btn is closed by
            // SoulStarControl when the carve reply arrives.
            bool isAuto = autoBuy.value;
            if (isAuto && !isEnough)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_carve" + materialId, true, () =>
                {
                    Singleton<WaitingView>.Instance.DelayOpenView(btn);
                    Singleton<SoulStarControl>.Instance.requestCarve(goods.id, isAuto);
                });
            }
            else if (isEnough)
            {
                Singleton<WaitingView>.Instance.DelayOpenView(btn);
                Singleton<SoulStarControl>.Instance.requestCarve(goods.id, isAuto);
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(materialId);
            }
        }

        public void updateView(object data = null)
        {
            // A null argument clears the selection and hides the info panel; anything else must be
            // a PGoods.
            if (data == null)
            {
                goods = null;
                infoPanel.SetActive(false);
                return;
            }
            onSelect((PGoods)data);
        }

        private void setGoods(PGoods goods)
        {
            this.goods = goods;
        }
        public void onSelect(PGoods goods)
        {
            // goods is set before ShowInfo and ShowItem run, and ShowInfo sets the isfull,
            // isEnough and materialId values that the buttons read.
            infoPanel.SetActive(true);
            setGoods(goods);
            ShowInfo(goods);
            ShowItem();
        }

        private void ShowInfo(PGoods goods, bool showTip = false)
        {
            // Only the first star soul is read, so goods.starSoul must hold at least one entry.
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            SysStarCarveVo carveVo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(goods.starSoul[0].carveColor);
            int smeltLv = goods.starSoul[0].smeltLvl;

            // The item's value field is parsed as the star count; a non-numeric value throws, and
            // counts above 8 still show only eight stars.
            uint star = uint.Parse(vo.value);
            string name = Singleton<SoulStarMode>.Instance.GetSoulName(goods);
            soulName.text = name;
            if (showTip)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("SoulStarCarve_700"), name), MessageManager.ShowType.NORMAL);
            }

            for (int i = 0; i < 8; i++)
            {
                NGUITools.SetActive(stars[i], i < star);
            }
            starGrid.Reposition();

            // attr parses to integers, with index 0 the attribute id and index 1 the base value.
            // Current value is base × smelt level × carve rate, rounded: base 50, smeltLvl 3 and
            // rate 1.2 give 180.
            int[] baseAttrs = StringUtils.GetArrayStringToInt(vo.attr);
            this.curBaseAttr.text = string.Format("{0}：+{1}",
                VoUtils.GetRoleAttr(baseAttrs[0]),
                Mathf.RoundToInt(baseAttrs[1] * smeltLv * Singleton<SoulStarMode>.Instance.getCarveRate(goods.starSoul[0].carveColor)));

            SysStarCarveVo carveVoNext = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(goods.starSoul[0].carveColor + 1u);
            // A missing config row for the next colour marks the item as fully carved.
            isfull = carveVoNext == null;

            SysStarCarveVo highestVo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>((uint)Singleton<SoulStarMode>.Instance.MaxCarveColor);

            // The best-possible value uses the highest colour's attr_percent in ten-thousandths
            // and truncates: base 50, smeltLvl 3 and attr_percent 5000 give 50 × 3 × 1.5 = 225.
            perfectAttr.text = string.Format("{0}：+{1}",
                VoUtils.GetRoleAttr(baseAttrs[0]),
                (int)(baseAttrs[1] * smeltLv * (1 + (float)highestVo.attr_percent / 10000)));

            if (!isfull)
            {
                // The material depends on the star count, not the current colour.
                materialId = Singleton<SoulStarMode>.Instance.GetSoulCarveGoodsId(star);

                SysItemVo itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(materialId);
                string iconId = itemData.icon.ToString();
                icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(iconId);
                icon.spriteName = iconId;

                // The count is shown as count/need, green when at least need and red otherwise.
                count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(materialId);
                need = 1;
                isEnough = count >= need;
                if (isEnough)
                    stoneNum.text = string.Format("[279800]{0}[-][4e321e]/{1}[-]", count, need);
                else
                    stoneNum.text = string.Format("[ff0000]{0}[-][4e321e]/{1}[-]", count, need);

                bottom.SetActive(true);
            }
            else
            {
                // At full colour the material row is hidden, and materialId and isEnough keep
                // their previous values.
                bottom.SetActive(false);

            }
            // Attached smelt properties are rendered by SoulStarMode with white and grey colour
            // tags.
            attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]");
        }

        private void ShowItem()
        {

            // Fills the ItemContainer from goods without a tooltip, toggles its equiped marker
            // from SoulStarMode.IsEquiped and applies the first star soul's carve colour as its
            // effect.
            item.setTipsActive(false);
            item.setGoods(goods.goodsId, 0, false);
            item.GoodsInfo = goods;
            item.updateGoodsSprite();

            NGUITools.FindChild(item.gameObject, "equiped").SetActive(Singleton<SoulStarMode>.Instance.IsEquiped(goods));
            item.setSoulEffect(goods.starSoul[0].carveColor);
        }
    }
}

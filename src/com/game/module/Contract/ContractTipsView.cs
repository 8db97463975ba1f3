/*
 * Shows a tip pop-up for one contract record. OpenView stores the SysContractVo and a signed flag,
 * optionally anchors the pop-up to a clicked object, and then opens the view. Init looks up and
 * wires the widgets. HandleAfterOpenView fills them from the stored record and picks one of three
 * layouts: already signed, item already in the bag, or a combine layout with cost text. The
 * buttons send sign, VIP-sign or combine requests through the ContractControl singleton and close
 * the pop-up. The combine list and gold cost worked out while filling the view are kept in fields
 * for OnComposite.
 */
using UnityEngine;
using System.Collections;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.module.test;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using System.Collections.Generic;
using PCustomDataType;
using com.game.vo;

namespace com.game.module.Contract
{

    public class ContractTipsView : BaseView<ContractTipsView>
    {
        public override string url { get { return "UI/Tips/ContractTipsView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override bool IsAdaptive { get { return false; } }
        public override ShowTweenType isShowTween { get { return ShowTweenType.ALPHA; } }

        /// <summary>
        /// The view is kept rather than destroyed on close, so every widget state that
        /// HandleAfterOpenView sets must be reset on the next open.
        /// </summary>
        public override bool isDestroy { get { return false; } }

        private UIGrid menuBtns;
        private Button btn_vipSign;
        private UILabel lab_name;
        private UILabel lab_desc;
        private UILabel lab_desc2;
        private Button btn_sign;
        private ItemContainer item;
        private UIWidgetContainer mask;
        private UILabel lab_attr;
        private UISprite spr_diban;
        private Button btn_close;
        private UILabel lab_sign;
        private UILabel lab_cost;

        private CoroutineTask coroutineTask;

        /// <summary>
        /// Materials chosen by ContractMode.CalcCompMatNeed while the view is filled; OnComposite
        /// sends this list, and a null or empty list blocks the combine request.
        /// </summary>
        private List<POneKeyGemUpgrade> compositeList;

        /// <summary>
        /// Gold needed for that combine, set by the same call and checked again in OnComposite.
        /// </summary>
        private int moneyCost;

        private SysContractVo contractVO;

        /// <summary>
        /// True when the caller opens the tip for a contract that is already signed; it hides the
        /// button menu and shows lab_sign.
        /// </summary>
        private bool isSign;

        protected override void Init()
        {
            this.mask = FindInChild<UIWidgetContainer>("mask");
            this.mask.onClick = delegate(GameObject e) 
            {
                this.CloseView();
            };
            
            this.btn_close = FindInChild<Button>("btn_close");
            this.btn_close.onClick = delegate(GameObject e)
            {
                this.CloseView();
            };
            this.menuBtns = FindInChild<UIGrid>("btnMenu");
            this.lab_name = FindInChild<UILabel>("lab_name");
            this.lab_desc = FindInChild<UILabel>("lab_desc");
            this.lab_desc2 = FindInChild<UILabel>("lab_desc2");
            // lab_desc2 starts hidden; HandleAfterOpenView decides its visibility on each open.
            this.lab_desc2.SetActive(false);
            this.item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            this.item.setTipsActive(false);
            this.lab_attr = FindInChild<UILabel>("lab_attr");
            this.spr_diban = FindInChild<UISprite>("spr_diban");
            this.btn_sign = FindInChild<Button>("btnMenu/btn_sign");
            this.btn_vipSign = FindInChild<Button>("btnMenu/btn_vipSign");
            // These are only defaults: whenever the contract is not signed, HandleAfterOpenView
            // replaces btn_sign.onClick with OnSignClick or OnComposite.
            this.btn_sign.onClick = this.OnSignClick;
            this.btn_vipSign.onClick = this.OnVipSignClick;
            lab_cost = btn_vipSign.FindInChild<UILabel>("lab_cost");

            lab_sign = FindInChild<UILabel>("lab_sign");
        }

        protected override void HandleAfterOpenView()
        {
            // goods[0] is the item shown for this contract, and its item record supplies the name,
            // colour and description.
            this.item.setGoods(contractVO.goods[0]);
            item.updateGoodsSprite();
            SysItemVo itemVO = BaseDataMgr.instance.GetDataById<SysItemVo>(contractVO.goods[0]);
            this.lab_name.text = itemVO.name;
            this.lab_name.color = GoodsConst.ConvertColor(itemVO.color);
            // att[0] is a property id and att[1] its value, so att {id, 50} renders as the
            // property name followed by +50.
            string attrName = PlayerConst.getPropertyNameById((PropertyConst)(int)contractVO.att[0], true);
            this.lab_attr.text = attrName + "+" + contractVO.att[1];
            this.lab_attr.color = lab_name.color;
            // Despite its name, this is true when at least one of the item is already in the bag,
            // and that selects the plain sign layout below.
            bool compositeNotEnough = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemVO.id) > 0;
            this.lab_sign.SetActive(isSign);
            // Both buttons are re-enabled before the checks below because the reused view may have
            // disabled them on an earlier open.
            this.btn_sign.isEnabled = true;
            btn_vipSign.isEnabled = true;
            menuBtns.SetActive(!isSign);
            // lab_desc appears only for an unsigned contract with none of the item in the bag;
            // lab_desc2 covers the other two cases and shows the item description.
            lab_desc.SetActive(!isSign && !compositeNotEnough);
            lab_desc2.SetActive(isSign || compositeNotEnough);
            lab_desc2.text = itemVO.desc;
            if (!isSign)
            {
                // Both buttons are hidden first, and then only the ones the chosen layout needs
                // are shown again.
                btn_sign.SetActive(false);
                btn_vipSign.SetActive(false);
                if (compositeNotEnough)
                {
                    btn_sign.label.text = LanguageManager.GetWord("ContractTipsView_100");
                    btn_sign.onClick = this.OnSignClick;
                    btn_sign.SetActive();
                }
                else
                {
                    btn_sign.SetActive();
                    btn_vipSign.SetActive();
                    lab_cost.text = contractVO.diam.ToString();
                    btn_sign.label.text = LanguageManager.GetWord("ContractTipsView_200");
                    btn_sign.onClick = this.OnComposite;

                    int needMatNum = 0;
                    moneyCost = 0;
                    // needMatNum and moneyCost are filled through ref; moneyCost is zeroed first
                    // so that a value from an earlier open cannot survive if the call leaves it
                    // unchanged.
                    compositeList = Singleton<ContractMode>.Instance.CalcCompMatNeed((uint)itemVO.id, ref needMatNum, ref moneyCost);
                    List<PGoods> contracts = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Contract, (byte)contractVO.type);
                    int[] formula = StringUtils.GetArrayStringToInt(itemVO.formula);
                    string format = string.Empty;
                    // Without a formula the text names the item itself with count 1; otherwise
                    // formula[0] is an item id and formula[1] a count, so formula {a, 3} names
                    // item a and 3.
                    if (formula == null || formula.Length == 0)
                    {
                        format = string.Format(LanguageManager.GetWord("ContractTipsView_300"), itemVO.name, 1);
                    }
                    else
                    {
                        format = string.Format(LanguageManager.GetWord("ContractTipsView_400"), BaseDataMgr.instance.GetDataById<SysItemVo>((uint)formula[0]).name, formula[1]);
                    }
                    // A positive needMatNum means lower-tier contracts are missing, so the text
                    // names the tier-1 item of this type with the missing count and combining is
                    // disabled.
                    if (needMatNum > 0)
                    {
                        SysContractVo lowVO = BaseDataMgr.instance.GetContractVO((int)contractVO.type, 1);
                        string containerName = BaseDataMgr.instance.GetDataById<SysItemVo>(lowVO.goods[0]).name;
                        format += string.Format(LanguageManager.GetWord("ContractTipsView_500"), containerName, needMatNum);
                        btn_sign.isEnabled = false;
                    }
                    else
                    {
                        string goldColor = string.Empty;
                        // With gold 500 and moneyCost 800 the cost line gets the [ff0000] prefix;
                        // with enough gold no prefix is added.
                        if (MeVo.instance.gold < (ulong)moneyCost)
                        {
                            goldColor = "[ff0000]";
                        }
                        format += "\n" + goldColor + LanguageManager.GetWord("ContractTipsView_600") + moneyCost;
                    }

                    lab_desc.text = format;

                    // VIP levels below 6 disable the VIP-sign button and put 6 into its label
                    // text.
                    if (MeVo.instance.vip < 6)
                    {
                        btn_vipSign.label.text = string.Format(LanguageManager.GetWord("ContractTipsView_700"), 6);
                        btn_vipSign.isEnabled = false;
                    }
                    else
                    {
                        btn_vipSign.label.text = LanguageManager.GetWord("ContractTipsView_800");
                        btn_vipSign.onClick = this.OnVipSignClick;
                    }
                }
            }
            // Reposition runs after every SetActive call so that the grid lays out only the
            // buttons left visible.
            this.menuBtns.Reposition();
        }

        /// <summary>
        /// 点击空白处关闭页面
        /// </summary>
        private void OnGlobalClickHandler(GameObject e)
        {
            // Clicks that arrive while the view is closed, or that have no target object, are
            // ignored.
            if (!this.IsOpened || e == null)
                return;
            // A click outside this view's hierarchy closes it; a click inside starts
            // AddGlobalClick, which registers this handler again.
            if (!CommonMode.IsChild(this.gameObject, e))
            {
                this.CloseView();
            }
            else
            {
                coroutineTask = CoroutineManager.StartCoroutine(AddGlobalClick());
            }
        }

        IEnumerator AddGlobalClick()
        {
            // Yielding once delays the registration until a later frame.
            yield return 1;
            UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler);
        }

        private void OnSignClick(GameObject go)
        {
            // The first argument is true here and false in OnVipSignClick; type and lvl identify
            // the contract.
            Singleton<ContractControl>.Instance.ReqContractDo(true, contractVO.type, contractVO.lvl);
            CloseView();
        }

        private void OnComposite(GameObject go)
        {
            if (compositeList != null && compositeList.Count > 0)
            {
                // When isGoldEnough returns false the request is not sent and the view stays open.
                if (GoodsConst.isGoldEnough(moneyCost))
                {
                    Singleton<ContractControl>.Instance.ReqComposite(compositeList);
                    CloseView();
                }
            }
            else
            {
                Public.Message.MessageManager.Show(LanguageManager.GetWord("ContractTipsView_900"));
            }
        }

        private void OnVipSignClick(GameObject go)
        {
            // The diamond price checked here is contractVO.diam, the same value shown in lab_cost.
            if (GoodsConst.isDiamEnough((int)contractVO.diam))
            {
                Singleton<ContractControl>.Instance.ReqContractDo(false, contractVO.type, contractVO.lvl);
                CloseView();
            }
        }

        public void OpenView(SysContractVo contractVO, GameObject container = null, bool isSign = false)
        {
            this.contractVO = contractVO;
            this.isSign = isSign;
            if (container != null)
            {
                // Only the x and y of the container's world position are passed on to place the
                // pop-up.
                SetClickWorldPos(container.transform.position.x, container.transform.position.y);
            }
            // Every field is assigned before the base OpenView call.
            popupRule = Com.Game.Module.Tips.PopupRule.A_AutoRule;
            OpenView();
        }

        public override float GetPanelWidth()
        {
            return spr_diban.width;
        }

        public override float GetPanelHeight()
        {
            // The height adds the close button's background to the base sprite, while the width
            // uses the base sprite alone.
            return spr_diban.height + btn_close.background.height;
        }
    }
}

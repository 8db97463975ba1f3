/*
 * Shows a tooltip for one gem, in one of two modes: a gem waiting to be inlaid (isUesd false) or a
 * gem already inlaid in a slot (isUesd true). ShowTips stores the equipment, gem and slot, then
 * opens the view. HandleAfterOpenView fills the name, the attribute, the composition cost and a
 * glow effect. The two buttons send inlay, remove or compose requests using those stored values,
 * then close the tooltip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;

using com.game.utils;
using com.game.vo;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.module.Role;
using com.game.module.effect;
using com.game.manager;
using Com.Game.Module.Role;

namespace com.game.module.Alchemy.Gem
{
    public class GemTipsView : BaseView<GemTipsView>
    {
        private GameObject effectGo;
        private ItemContainer icTips;
        private UILabel txtTipsRuneName;
        private UILabel txtTipsRuneDesc;
        private UILabel txtTipsRuneAttr;
        public Button btnOprate;
        private Button btnCompostion;
        private UISprite tipsbg;
        /// <summary>
        /// The equipment passed to ShowTips; its id is sent with the inlay, remove and
        /// inlaid-compose requests.
        /// </summary>
        private PCustomDataType.PGoods _pGoods;

        bool isUesd;//是否是使用按钮
        uint gemGoodsID;//宝石id

        /// <summary>
        /// The slot index sent with the inlay request.
        /// </summary>
        uint gemID;//记录哪个槽
        public override string url
        {
            get { return "UI/Tips/GemTips/GemTipsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            tipsbg = this.FindInChild<UISprite>("diban");
            this.icTips = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            this.icTips.setTipsActive(false);
            txtTipsRuneName = this.FindInChild<UILabel>("name");
            txtTipsRuneDesc = this.FindInChild<UILabel>("desc");
            txtTipsRuneAttr = this.FindInChild<UILabel>("attr");
            this.btnOprate = this.FindInChild<Button>("btn_2");
            this.btnCompostion = this.FindInChild<Button>("btn_1");
            FindInChild<Button>("btn_close").onClick = (e) => CloseView();
            btnOprate.onClick = this.onBtnOprateClick;
            btnCompostion.onClick = this.onBtnCompostionClick;
        }

        protected override void HandleAfterOpenView()
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(gemGoodsID);
            icTips.setGoods(gemGoodsID);
            // The operate button label depends on the mode set by ShowTips.
            if (isUesd)
            {
                btnOprate.label.text = LanguageManager.GetWord("RuneView_900");
            }
            else
            {
                btnOprate.label.text = LanguageManager.GetWord("RuneView_800");
            }
            icTips.setItemCount(0);
            icTips.updateGoodsSprite();
            txtTipsRuneName.text = ColorUtils.GetEquipColor(itemVo.color, itemVo.name);
            int[] attr = StringUtils.GetArrayStringToInt(itemVo.attr);
            // attr[0] picks the attribute name through VoUtils and attr[1] is shown after a plus
            // sign.
            txtTipsRuneAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attr[0]), attr[1]);

            // A cost of 0 hides the compose button, clears the description and hides any earlier
            // glow.
            if (itemVo.cost == 0)//不能合成
            {
                txtTipsRuneDesc.text = LanguageManager.GetWord("RuneView_1000");
                this.btnCompostion.SetActive(false);
                if (effectGo) effectGo.SetActive(false);
            }
            else
            {
                this.btnCompostion.SetActive(true);
                // relations maps a gem id to the id it composes into; the target's formula gives
                // the count needed and its other field the gold cost.
                Dictionary<uint, uint> relations = BaseDataMgr.instance.getCompositeRelations();
                if (relations.ContainsKey((uint)itemVo.id))
                {
                    SysItemVo gemTV = BaseDataMgr.instance.GetDataById<SysItemVo>(relations[(uint)itemVo.id]);
                    int carGemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);
                    int composeCount = StringUtils.GetArrayStringToInt(gemTV.formula)[1];
                    // For an inlaid gem the count color needs one fewer in the bag. With
                    // composeCount 3, for example, 2 in the bag already shows the sufficient
                    // color.
                    string needGem = ColorUtils.GetColorText(carGemCount >= (isUesd ? composeCount - 1 : composeCount) ? "[279800]" : "[ff0000]", itemVo.name + " X" + composeCount);
                    ulong gold = MeVo.instance.gold;
                    ulong needGold = ulong.Parse(gemTV.other);
                    string gemCoin = ColorUtils.GetColorText(gold >= ulong.Parse(gemTV.other) ? "[279800]" : "[ff0000]", LanguageManager.GetWord("RuneView_1100") + needGold);
                    txtTipsRuneDesc.text = string.Format(LanguageManager.GetWord("RuneView_1200"), needGem, gemCoin);
                    // The glow appears only when the bag count reaches the full composeCount and
                    // the gold covers the cost.
                    if (composeCount <= carGemCount && needGold <= gold)
                    {
                        showEffect(true);
                    }
                    else
                    {
                        showEffect(false);
                    }
                }
                else
                {
                    // No composition target exists for this gem, so the description is cleared and
                    // the glow turned off.
                    txtTipsRuneDesc.text = String.Empty;
                    showEffect(false);
                }
            }
        }


        public void ShowTips(PCustomDataType.PGoods currEquip, uint gemGoodsID, bool isUesd = false, float clickX = 0, float clickY = 0, uint gemID = 0)
        {
            // All fields are set before OpenView, because HandleAfterOpenView reads them.
            _pGoods = currEquip;
            this.gemGoodsID = gemGoodsID;
            this.gemID = gemID;
            this.isUesd = isUesd;
            OpenView();
        }


        private void onBtnOprateClick(GameObject go)
        {
            // Inlay sends the equipment id and slot index; removal sends the equipment id and gem
            // goods id. Either way the tooltip then closes.
            if (!isUesd)//镶嵌
            {
                Singleton<RuneControl>.Instance.request14_21(_pGoods.id, gemID);
            }
            else//卸下
            {
                Singleton<RuneControl>.Instance.request14_22(_pGoods.id, gemGoodsID);
            }
            CloseView();
        }

        // 重构后宝石合成
        private void onBtnCompostionClick(GameObject go)
        {
            Dictionary<uint, uint> relations = BaseDataMgr.instance.getCompositeRelations();
            uint newId;
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(gemGoodsID);
            if (!isUesd)
            {
                // Like the inlaid branch, nothing is sent when the relation table has no entry.
                if (relations.TryGetValue((uint)itemVo.id, out newId))
                {
                    Singleton<GoodsControl>.Instance.combineGoods(newId, 1);
                    CloseView();
                }
            }
            else if (isUesd)//已经镶嵌的合成
            {
                // An inlaid gem is composed in place, through a request that names the equipment,
                // the gem and the target id.
                if (relations.ContainsKey((uint)itemVo.id))
                {
                    newId = relations[(uint)itemVo.id];
                    Singleton<RuneControl>.Instance.request14_23(_pGoods.id, gemGoodsID, newId);
                    CloseView();
                }
            }
        }

        private void showEffect(bool isShow)
        {
            string path = "30053";
            string url = UrlUtils.GetUIEffectUrl(path);
            // The effect loads asynchronously; the callback does the work once the prefab arrives.
            AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
            {
                if (this.btnCompostion.gameObject == null) return;
                GameObject btnCompostion = this.btnCompostion.gameObject;
                Transform btnT = btnCompostion.transform;

                if (effectPrefab != null)
                {
                    // Any earlier effect instance is destroyed first, so repeated calls keep a
                    // single glow on the button.
                    if (this.effectGo != null)
                    {
                        UnityEngine.Object.Destroy(effectGo);
                        effectGo = null;
                    }
                    this.effectGo = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
                    CommonEffectControler.DoGameObject(this.effectGo, url);
                    // The effect's layer follows the button's layer: a button on NGUI gets
                    // Viewport, any other gets TopUI.
                    switch (LayerMask.LayerToName(btnCompostion.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(this.effectGo, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(this.effectGo, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    this.effectGo.SetActive(false);
                    this.effectGo.name = path;
                    // The scale is saved before reparenting and restored afterwards, so the effect
                    // keeps the prefab's local scale under the button.
                    Vector3 ls = this.effectGo.transform.localScale;
                    this.effectGo.transform.parent = btnT;
                    this.effectGo.transform.localPosition = Vector3.zero;
                    this.effectGo.transform.localScale = ls;
                    this.effectGo.transform.localEulerAngles = Vector3.zero;
                    // The effect stays inactive while it is set up and only then takes the
                    // requested visibility.
                    this.effectGo.SetActive(isShow);
                }
            });
        }
        public override float GetPanelWidth() 
        {
            // The panel size comes from the background sprite found in Init.
            return tipsbg.width;
        }
        public override float GetPanelHeight() 
        {
            return tipsbg.height; 
        }

    }
}

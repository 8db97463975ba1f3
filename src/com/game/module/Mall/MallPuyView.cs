/*
 * Drives the mall purchase popup for one limited-goods entry. OpenView fills the labels and item
 * icon from a PLimitGoods record, and the quantity buttons all go through the BuyNum setter, which
 * clamps the count and refreshes the total cost. The window slides on a TweenPosition to make room
 * for a preview: onPreViewClick starts the slide, and onTweenFinised, hooked to the tween's end,
 * shows or hides the name-colour preview depending on which end the window reached. Buying closes
 * the popup and then sends the request to MallMode, while the gift button and a sold-out entry
 * hand the same goods to the nested MallGiftView.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.utils;
using com.game.module.test;
using System.Linq;
using com.game.Public.Message;
using com.game.manager;
using PCustomDataType;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.module.Preview;
using com.game.consts;

namespace com.game.module.Mall
{
    public class MallPuyView
    {
        private GameObject gameObject;
        private GameObject rolePreViewGo;
        private GameObject labelPreViewGo;
        /// <summary>
        /// Store page byte passed through unchanged to MallMode.ApplyBuyGoods and to the gift view;
        /// OpenView overwrites it.
        /// </summary>
        private byte openType = 1;
        private ItemContainer item;
        private UILabel labName;
        private UILabel labHav;
        private UILabel labDesc;
        private UILabel labPrice;
        private UILabel labNeed;
        private UILabel labInput;
        private UILabel labNamePreview;
        private UISprite spPrice;
        private UISprite spNeed;
        public Button btnBuy;
        public Button btnGift;
        public Button btnClose;
        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;

        /// <summary>
        /// Backing field for BuyNum; writes should go through the property so the clamp and both
        /// labels stay in step.
        /// </summary>
        private int _buyNum;
        private bool isFashion;
        private bool isShowPreview = false;
        private bool isDisPlay = false;
        private bool isColorChange = false;
        /// <summary>
        /// First integer parsed from the item's display config, read only when isDisPlay is true
        /// and used only when above zero.
        /// </summary>
        private uint disPlayId;

        private TweenPosition tweenPosition;
        /// <summary>
        /// One-shot hook run near the end of the next OpenView and then cleared, so it fires once
        /// per assignment.
        /// </summary>
        public EventDelegate.Callback guideCallback;

        public MallPuyView(GameObject viewObj)
        {
            gameObject = viewObj;
            gameObject.SetActive(false);

            giftView = new MallGiftView(gameObject.FindChild("window/gift"));

            tweenPosition = NGUITools.FindInChild<TweenPosition>(gameObject, "window");
            // Hooks onTweenFinised so the name preview reacts when the slide ends in either
            // direction.
            EventDelegate.Add(tweenPosition.OnEnd, onTweenFinised);

            rolePreViewGo = gameObject.FindChild("window/modelpreview");
            rolePreViewGo.SetActive(false);

            labelPreViewGo = gameObject.FindChild("window/labelpreview");
            labelPreViewGo.SetActive(false);

            labNamePreview = NGUITools.FindInChild<UILabel>(labelPreViewGo, "name");

            item = gameObject.FindChild("window/item").AddComponent<ItemContainer>().initContainer();
            labName = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
            labHav = NGUITools.FindInChild<UILabel>(gameObject, "window/hav");
            labDesc = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");
            labPrice = NGUITools.FindInChild<UILabel>(gameObject, "window/price/value");
            labNeed = NGUITools.FindInChild<UILabel>(gameObject, "window/need/value");
            spPrice = NGUITools.FindInChild<UISprite>(gameObject, "window/price/icon");
            spNeed = NGUITools.FindInChild<UISprite>(gameObject, "window/need/icon");
            labInput = NGUITools.FindInChild<UILabel>(gameObject, "window/num/input");

            btnBuy = NGUITools.FindInChild<Button>(gameObject, "window/btn_buy");
            btnGift = NGUITools.FindInChild<Button>(gameObject, "window/btnGift");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");

            btnGift.SetActive(false);

            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_a").onClick = ReductionNum;
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_d").onClick = AddNum;
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_m").onClick = RideNum;
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_100m").onClick = RideNum100;

            btnBuy.onClick = onBuyClick;
            btnGift.onClick = onGiftClick;
            btnClose.onClick = onCloseClick;
        }

        /// <summary>
        /// Every write clamps the value: anything at or below 0 becomes 1, and for capped goods
        /// anything above plGoods.count becomes the count. For example, with count 5 and a nonzero
        /// sum, setting 12 stores 5, shows "5/5" and needs 5 × price. The setter reads plGoods, so
        /// it must not run before OpenView assigns it.
        /// </summary>
        private int BuyNum
        {
            get
            {
                return _buyNum;
            }
            set
            {
                _buyNum = value;
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }

                // A sum of 0 or a count of 0xffffffff is treated as having no cap, so only the
                // plain number is shown.
                if (plGoods.sum == 0 || plGoods.count == 0xffffffff)
                {
                    labInput.text = _buyNum.ToString();
                }
                else
                {
                    if (_buyNum > plGoods.count)
                    {
                        _buyNum = (int)plGoods.count;
                    }
                    labInput.text = _buyNum + "/" + plGoods.count;
                }

                // Total cost is recomputed on every write as count times unit price.
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
        }

        private PLimitGoods plGoods;
        private MallGiftView giftView;
        public void OpenView(PCustomDataType.PLimitGoods plGoods, byte openType)
        {
            // Snaps the window back to the tween's start, so each opening begins unslid and
            // onPreViewClick sees the 'from' position.
            tweenPosition.ResetToBeginning();
            tweenPosition.transform.localPosition = tweenPosition.from;
            this.openType = openType;
            this.plGoods = plGoods;
            // Must follow the plGoods assignment, because the setter reads the new goods' count,
            // sum and price.
            BuyNum = 1;
            item.setGoods(plGoods.items[0].key, 0, false);
            item.setItemCount(plGoods.items[0].val, true);
            item.updateGoodsSprite();
            spNeed.spriteName = spPrice.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);

            // A '|' after the first character marks per-job names: "A|B|C" with job 2 shows "B". A
            // '|' at index 0 does not trigger the split.
            if (plGoods.name.IndexOf('|') > 0)
            {
                string[] names = plGoods.name.Split('|');
                labName.text = names[MeVo.instance.job - 1];
            }
            else
                labName.text = plGoods.name;

            labPrice.text = plGoods.price.ToString();
            labHav.text = LanguageManager.GetWord("MallPuyView_100") + string.Format("[279800]{0}[-]", Singleton<GoodsMode>.Instance.getGoodsCountInBag(plGoods.items[0].key)) + LanguageManager.GetWord("MallPuyView_200");
            if (plGoods.describe.IndexOf('|') > 0)
            {
                string[] describes = plGoods.describe.Split('|');
                labDesc.text = describes[MeVo.instance.job - 1];
            }
            else
                labDesc.text = plGoods.describe;

            SysItemVo sysVo = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].key);
            if (sysVo != null)
            {
                // Display configs longer than one character enable the model preview; the first
                // parsed integer becomes its id.
                isDisPlay = sysVo.display.Length > 1;
                if (isDisPlay)
                {
                    disPlayId = (uint)StringUtils.GetStringToInt(sysVo.display)[0];
                }
            }
            else
            {
                isDisPlay = false;
            }

            isShowPreview = GoodsConst.isShowPreview(plGoods.items[0].key);
            isColorChange = GoodsConst.IsNameColorChangeCard(plGoods.items[0].key);

            btnGift.SetActive(plGoods.giveMax != 0);

            // The buy button moves 82 units right when the gift button is visible and returns to
            // centre otherwise.
            btnBuy.transform.localPosition = new Vector3(btnGift.gameObject.activeSelf ? 82 : 0, btnBuy.transform.localPosition.y);
            labelPreViewGo.SetActive(false);
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);

            gameObject.SetActive(true);
            // Goods with a model or name-colour preview open it right away; the view must already
            // be active for the tween to play.
            if (isColorChange || isDisPlay)
            {
                onPreViewClick();
            }

            if (guideCallback != null)
            {
                guideCallback();
                guideCallback = null;
            }

            // Buying is allowed while stock remains or the goods are uncapped; otherwise the gift
            // view opens straight away.
            btnBuy.isEnabled = plGoods.count > 0 || plGoods.sum == 0;
            if (!btnBuy.isEnabled)
                giftView.OpenView(plGoods, openType);
        }

        /// <summary>
        /// Lowers the count by one; at 1 the setter's clamp keeps it at 1.
        /// </summary>
        private void AddNum(GameObject obj)
        {
            BuyNum--;
        }

        /// <summary>
        /// Raises the count by one, capped by the setter at plGoods.count for limited goods.
        /// </summary>
        private void ReductionNum(GameObject obj)
        {
            BuyNum++;
        }

        /// <summary>
        /// A remainder of 1–3 rounds up to the next multiple of 10 (2 → 10); any other value adds
        /// 10 (7 → 17, 10 → 20).
        /// </summary>
        private void RideNum(GameObject obj)
        {
            int remainder = BuyNum % 10;
            if (remainder > 0 && remainder < 4)
            {
                BuyNum += 10 - remainder;
            }
            else
            {
                BuyNum += 10;
            }
        }

        /// <summary>
        /// Same rule in hundreds with a threshold of 40: 25 → 100, 50 → 150, 100 → 200.
        /// </summary>
        private void RideNum100(GameObject obj)
        {
            int remainder = BuyNum % 100;
            if (remainder > 0 && remainder < 40)
            {
                BuyNum += 100 - remainder;
            }
            else
            {
                BuyNum += 100;
            }
        }

        /// <summary>
        /// Closes the popup first, then sends the page, goods id and clamped count; CloseView
        /// leaves BuyNum unchanged.
        /// </summary>
        private void onBuyClick(GameObject obj)
        {
            CloseView();
            Singleton<MallMode>.Instance.ApplyBuyGoods(openType, plGoods.id, (uint)BuyNum);
        }

        /// <summary>
        /// MallMode's CanGif gate blocks the gift view and shows a message instead.
        /// </summary>
        private void onGiftClick(GameObject go = null)
        {
            if (!Singleton<MallMode>.Instance.CanGif)
            {
                MessageManager.Show(LanguageManager.GetWord("MallPuyView_300"));
                return;
            }
            giftView.OpenView(plGoods, openType);
        }

        /// <summary>
        /// Checks run in a fixed order: gift-bag preview, then model preview, then name-colour
        /// preview. Goods matching an earlier case never reach the later ones.
        /// </summary>
        private void onPreViewClick()
        {
            if (isShowPreview)
            {
                Singleton<GiftBagPreviewView>.Instance.OpenView(plGoods.items[0].key);
                return;
            }

            if (isDisPlay)
            {
                if (disPlayId > 0)
                {
                    tweenPosition.PlayForward();
                    Singleton<ModelPreview>.Instance.OpenView(disPlayId);
                }
                return;
            }


            if (!isColorChange)
                return;

            //move labelpreview and switch color
            EventDelegate.Add(tweenPosition.OnEnd, onTweenFinised);
            // Slides out from the start or back from the end; a click while the window is
            // mid-slide matches neither position and does nothing.
            if (tweenPosition.transform.localPosition == tweenPosition.from)
            {
                labelPreViewGo.SetActive(isColorChange);
                tweenPosition.PlayForward();
            }
            else if (tweenPosition.transform.localPosition == tweenPosition.to)
            {
                labelPreViewGo.SetActive(false);
                tweenPosition.PlayReverse();
            }
        }

        private void onCloseClick(GameObject go)
        {
            // Close clicks are ignored while the window is sliding between its two positions.
            if (tweenPosition.transform.localPosition != tweenPosition.from &&
                tweenPosition.transform.localPosition != tweenPosition.to)
                return;

            CloseView();
        }

        /// <summary>
        /// Tears down every preview this popup may have opened, clears MallShopView's pending
        /// callback, and closes the gift view.
        /// </summary>
        private void CloseView()
        {
            if (Singleton<ModelPreview>.Instance.IsOpened)
            {
                Singleton<ModelPreview>.Instance.CloseView();
            }
            DestroyRole();
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            gameObject.SetActive(false);
            Singleton<MallShopView>.Instance.openShopViewcallback = null;

            giftView.CloseView();
        }

        /// <summary>
        /// Reaching 'to' on a colour-change card shows the player's name with the auto colour
        /// effect; any other end position hides it and detaches the effect.
        /// </summary>
        private void onTweenFinised()
        {
            if (tweenPosition.transform.localPosition == tweenPosition.to)
            {
                if (isColorChange)
                {
                    labelPreViewGo.SetActive(true);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(labNamePreview);
                    labNamePreview.text = MeVo.instance.Name;
                }

            }
            else
            {
                labelPreViewGo.SetActive(false);
                Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            }
        }

        /// <summary>
        /// Public teardown hook; only disposes the role model, leaving the view objects in place.
        /// </summary>
        public void destroy()
        {
            DestroyRole();
        }
        private void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
    }
}

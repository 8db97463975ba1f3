/*
 * Wraps one material slot of the extraction panel: an icon, a "chosen/owned" label, a tick and a
 * minus button. Clicking the icon toggles selection, which picks the whole bag count or a given
 * count. Holding minus lowers the count in 0.3 s steps. Every change refreshes the label and calls
 * the owner's callback so it can recompute its preview. GetCount reports a pair only while the
 * tick is shown.
 */
using System;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.UICommon;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy
{
    class ExtractItem
    {
        private ItemContainer itemc;
        private UILabel labNum;
        private Button jianObj;
        private GameObject gouObj;
        /// <summary>
        /// Amount chosen for extraction; reset to 0 whenever the slot is unselected.
        /// </summary>
        private int selectCount;
        /// <summary>
        /// Owned amount, reread from the bag on each UpdateData.
        /// </summary>
        private int goodsCount;
        private bool isSelect;
        private uint goodsId;
        private Action selectCallback;
        private bool isPress;

        public ExtractItem(GameObject obj, uint goodsId, Action selectCallback)
        {
            this.goodsId = goodsId;
            this.selectCallback = selectCallback;
            itemc = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
            itemc.setTipsActive(false);
            itemc.setGoods(goodsId, 0, true);
            itemc.updateGoodsSprite();
            labNum = NGUITools.FindInChild<UILabel>(obj, "num");
            gouObj = NGUITools.FindChild(obj, "yes");
            jianObj = NGUITools.FindInChild<Button>(obj, "jian");
            itemc.onClick = btn_ItemClick;
            jianObj.onPress = JianOnPress;
            // Calls selectCallback during construction, before the owner has stored this item.
            Select(false);
        }

        public int GoodsCount
        {
            get { return goodsCount; }
            private set { goodsCount = value; }
        }

        public void UpdateData()
        {
            if (labNum)
            {
                goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                labNum.text = selectCount + "/" + goodsCount;
                // Reaching zero through the minus button hides the tick, so GetCount then returns
                // null and the item drops out of the request.
                if (selectCount <= 0)
                {
                    gouObj.SetActive(false);
                    jianObj.SetActive(false);
                }
            }
        }

        private void btn_ItemClick(GameObject go)
        {
            // The toggle follows the tick's visibility.
            bool select = !gouObj.activeSelf;
            Select(select);
        }

        private void JianOnPress(GameObject go, bool press)
        {
            isPress = press;
            if (press)
            {
                // Each press schedules one decrement 0.3 s later, even if the button is released
                // sooner. AutoChangeNum keeps rescheduling only while isPress stays true.
                vp_Timer.In(0.3f, AutoChangeNum);
            }
        }

        private void AutoChangeNum()
        {
            vp_Timer.CancelAll("AutoChangeNum");
            selectCount--;
            UpdateData();
            selectCallback();
            // Stops once the button is released or the count reaches zero. For example, holding
            // from 3 gives 2, 1, 0 at 0.3 s steps.
            if (!isPress || selectCount <= 0)
            {
                return;
            }
            vp_Timer.In(0.3f, AutoChangeNum);
        }

        public PKeyValue GetCount()
        {
            if (!gouObj.activeSelf)
            {
                return null;
            }
            return new PKeyValue { key = goodsId, val = (uint)selectCount };
        }

        public void Select(bool isSelect, int count = 0)
        {
            // Selecting with an empty bag is ignored completely: no update and no callback.
            if (isSelect && goodsCount <= 0)
            {
                return;
            }
            gouObj.SetActive(isSelect);
            jianObj.SetActive(isSelect);
            if (isSelect)
            {
                // Defaults to everything owned, and a positive count overrides it. For example, 5
                // owned with count 2 selects 2.
                selectCount = goodsCount;
                if (count > 0)
                {
                    selectCount = count;
                }
            }
            else
            {
                selectCount = 0;
            }
            UpdateData();
            selectCallback();
        }
    }
}

/*
 * Drives one bag slot by wrapping an ItemContainer. It shows a goods stack, or a lock or empty
 * icon when the slot has no goods. Clicking a locked slot requests an unlock for pos through
 * GoodsControl, and otherwise passes the slot to OnClickHandler unless a custom onClick replaced
 * the click. SetInfo runs Awake itself when needed, and isInit stops setup from running twice.
 */
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.test;

namespace com.game.module.Bag
{
    public class BagItemView : MonoBehaviour
    {

        public System.Action<BagItemView> OnClickHandler;

        public PCustomDataType.PGoods pGoods;
        public ItemContainer item;
        private bool _isLock = false;
        public UISprite uptips;
        public UISprite identify;
        public int pos;
        /// <summary>
        /// A click handler set through onClick, reused by Awake over the default OnItemClick.
        /// </summary>
        private UIWidgetContainer.VoidDelegate _onClick;

        /// <summary>
        /// The setter stores nothing until item exists. If it is set before setup, Awake falls back
        /// to OnItemClick.
        /// </summary>
        public UIWidgetContainer.VoidDelegate onClick
        {
            set
            {
                if (item != null)
                {
                    item.onClick = value;
                    _onClick = value;
                }
            }
        }
        private bool isInit;
        private void Awake()
        {
            // Awake can be reached both from Unity and from SetInfo, so the container and child
            // lookups happen only once.
            if (isInit) return;
            isInit = true;
            item = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
            if (_onClick != null)
            {
                item.onClick = _onClick;
            }
            else
            {
                item.onClick = OnItemClick;
            }
            uptips = NGUITools.FindInChild<UISprite>(gameObject, "uptips");
            NGUITools.SetActive(uptips, false);

            identify = NGUITools.FindInChild<UISprite>(gameObject, "identify");
            NGUITools.SetActive(identify, false);
        }

        

        public void SetInfo(PCustomDataType.PGoods vo)
        {
            // SetInfo can run before Unity calls Awake, so setup is forced here.
            if (!isInit) Awake();
            if (vo != null)
            {
                // Passing the goods already shown only refreshes the upgrade tip.
                if (pGoods != null && pGoods == vo)
                {
                    UpdateInfo();
                    return;
                }
            }

            pGoods = vo;

            if (vo != null)
            {
                item.buttonType = Button.ButtonType.BagComposite;
                item.setTipsActive(false);

                item.setGoods(vo.goodsId, vo.id, true);
                item.GoodsInfo = vo;
                item.setItemCount(vo.count, true, false);
                item.updateGoodsSprite();
                item.setGemEffect(vo);

                bool isIdentify = IdentifyPGoods.CanAndNotIdentify(pGoods);
                bool canEquip = VoUtils.IsJobCanEquip(pGoods);
                NGUITools.SetActive(identify, isIdentify);
                // Unidentified goods the player's job can equip get a grey mask.
                if (canEquip && isIdentify)
                {
                    item.setMaskColor(consts.ColorConst.GRAY_COLOR);
                }

                // The "hecheng" child shows when GoodsMode reports a combine tip for this goods
                // id.
                NGUITools.FindChild(item.gameObject, "hecheng").SetActive(Singleton<GoodsMode>.Instance.ShowCombinTips(vo.goodsId));
            }
            else
            {
                item.buttonType = Button.ButtonType.NONE;
                item.Clear();
                // An empty slot shows the lock icon if locked, otherwise the empty icon.
                Singleton<ItemManager>.Instance.InitItem(item, _isLock ? Singleton<ItemManager>.Instance.LOCK_ICON : Singleton<ItemManager>.Instance.EMPTY_ICON, consts.ItemType.BaseGoods);
                item.setMaskColor(consts.ColorConst.WHITE_COLOR);
                NGUITools.FindChild(item.gameObject, "hecheng").SetActive(false);
                NGUITools.SetActive(identify, false); ;


            }
            UpdateInfo();
        }

        public void UpdateInfo()
        {
            // Also called when pGoods is null, so the upgrade tip is decided by
            // CompareOnBodyEquipt even for empty slots.
            NGUITools.SetActive(uptips, consts.GoodsConst.CompareOnBodyEquipt(pGoods));
        }

        public bool isLock
        {
            get
            {
                return _isLock;
            }
            set
            {
                // Setting the same value does nothing.
                if (_isLock == value)
                {
                    return;
                }
                _isLock = value;
                // Only an empty slot's icon changes here, and a slot holding goods keeps its
                // display.
                if (pGoods == null)
                {
                    Singleton<ItemManager>.Instance.InitItem(item, _isLock ? Singleton<ItemManager>.Instance.LOCK_ICON : Singleton<ItemManager>.Instance.EMPTY_ICON, consts.ItemType.BaseGoods);
                }
            }
        }

        private void OnItemClick(GameObject go)
        {
            // A locked slot does not reach OnClickHandler.
            if (isLock)
            {
                Singleton<GoodsControl>.Instance.ReqUnLockBag(pos);
                return;
            }

            if (OnClickHandler != null) OnClickHandler(this);
        }
    }
}

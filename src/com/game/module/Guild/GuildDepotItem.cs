/*
 * A MonoBehaviour slot in the guild depot grid. Awake attaches an ItemContainer and wires the item
 * and delete-tag clicks. SetInfo shows a PGuildItem, or an empty icon when given null. The mark
 * and delete tag follow the item's auction fields and the depot view's batch mode. Item clicks
 * reach OnClickHandler only for filled slots; delete clicks confirm and then ask GuildMode to
 * remove the item.
 */
using UnityEngine;
using com.game.vo;
using System;
using PCustomDataType;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using com.game.utils;

namespace Com.Game.Module.Guild
{
	public class GuildDepotItem : MonoBehaviour
	{
        /// <summary>
        /// Set by the owner of the slot; while null, item clicks do nothing.
        /// </summary>
        public Action<GuildDepotItem> OnClickHandler;

		public PCustomDataType.PGuildItem pItem;

		public ItemContainer item;

		private GameObject markObj;

        private GameObject delTag;

        public int pos;

		void Awake()
		{
            // AddMissingComponent reuses a container already on the object instead of adding a
            // second one.
            item = gameObject.AddMissingComponent<ItemContainer>().initContainer();
            item.onClick = OnItemClick;

            markObj = gameObject.FindChild("uptips");
            delTag = gameObject.FindChild("deltag");
            delTag.GetComponent<Button>().onClick = OnDelClick;
            // Mark starts hidden until SetInfo or SetMark sets it.
            markObj.SetActive(false);
		}

		public void SetInfo(PGuildItem vo)
		{
			pItem = vo;

			if(pItem != null)
			{
                item.buttonType = Button.ButtonType.NORMAL;
                item.setTipsActive(false);
                // Filled slots show count 1 with a normal button; empty slots use type NONE, goods
                // 0, count 0 and the shared empty icon.
                item.setItemCount(1, true);
                item.setGoods(pItem.goodsId, 0, true);
                item.updateGoodsSprite();
			}
			else
			{
                item.buttonType = Button.ButtonType.NONE;
                item.setTipsActive(false);
                item.setGoods(0, 0, true);
                item.setItemCount(0, true);
                Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
			}

            // Mark shows only for a filled slot with a nonzero auctionPrice.
            markObj.SetActive(pItem != null && pItem.auctionPrice != 0);

            ShowDelTag();
		}

        public void SetMark()
        {
            markObj.SetActive(true);
        }

        public void ShowDelTag()
        {
            if (delTag != null)
            {
                // Tag shows only in the depot view's batch mode, and only for a filled slot whose
                // auctionNum is 0; a missing deltag child skips it.
                delTag.SetActive(Singleton<GuildDepotView>.Instance.IsBatchMode && pItem != null && pItem.auctionNum == 0);
            }
        }

        private void OnDelClick(GameObject go)
        {
            if(pItem != null)
            {
                string qualityStr, colorStr;
                GoodsConst.GetNameColor(pItem.goodsId, out qualityStr, out colorStr);

                // Confirmation text names the item in its quality colour from GoodsConst.
                string confirmText = string.Format(LanguageManager.GetWord("GuildDepotItem_100"), ColorUtils.GetColorText(colorStr, qualityStr));
                ConfirmMgr.Instance.ShowCommonAlert2(confirmText, "DelGuildDepotItem", delegate()
                {
                    Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                    // pItem is read when the confirm callback runs, so the id sent is that of the
                    // slot's item at confirm time, not at click time.
                    Singleton<GuildMode>.Instance.DelGuildDepotItem(pItem.id);
                });
            }
        }

		private void OnItemClick(GameObject go)
		{
			if (OnClickHandler != null && pItem != null)
			{
				OnClickHandler(this);
			}
		}
    }
}

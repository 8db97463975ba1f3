/*
 * Lets the player fill six material slots with cards from the bag and send them to be forged.
 * Moving a card into a slot calls CardMode.bagToForge, and every way of emptying a slot calls
 * forgeToBag. CardMode's bag and the slots therefore change together. Slots are emptied after a
 * dataUpdated code 13 and when the panel is removed.
 */
using com.game.module.effect;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using PKeyValue = PCustomDataType.PKeyValue;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Tips;

namespace Com.Game.Module.Card
{
    public class CardForgePanel : SimpleView
    {
        List<ItemContainer> items;
        Button btn;
        Button putIn;

        public CardForgePanel()
            : base()
        {

        }

        protected override void Init()
        {
            items = new List<ItemContainer>();
            // The slots are children named items/0 to items/5. Clicking a filled one returns its
            // card to the bag.
            for (int i = 0; i < 6; i++)
            {
                ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("items/" + i)).initContainer();
                items.Add(c);
                c.Clear();
                c.setTipsActive(false);
                c.onClick = onRemoveToBag;
            }

            btn = FindInChild<Button>("btnMerge");
            putIn = FindInChild<Button>("btnInput");

            btn.onClick = onForge;
            putIn.onClick = onPutIn;
        }

        /// <summary>
        /// Asks CardMode for at most as many materials as there are empty slots and fills empty
        /// slots in order. Filled slots are skipped. When the materials run out, the rest stay
        /// empty.
        /// </summary>
        private void onPutIn(GameObject go)
        {
            List<PCustomDataType.PGoods> materials = Singleton<CardMode>.Instance.getForgeMaterials(getNullNum());
            foreach (ItemContainer item in items)
            {
                if(materials.Count==0)
                {
                    break;
                }
                if (item.GoodsInfo == null)
                {
                    PCustomDataType.PGoods p = materials[0];
                    materials.RemoveAt(0);
                    Singleton<CardMode>.Instance.bagToForge(p);
                    item.GoodsInfo = p;
                    item.updateGoodsSprite();
                    item.setItemCount(1);
                }
            }
        }

        private int getNullNum()
        {
            int emptyCount = 0;
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo == null)
                {
                    emptyCount++;
                }
            }
            return emptyCount;
        }

        /// <summary>
        /// Each filled slot adds its goods id with a count of 1. Nothing is sent when every slot is
        /// empty.
        /// </summary>
        private void onForge(GameObject go)
        {
            List<PCustomDataType.PKeyValue> materialList = new List<PCustomDataType.PKeyValue>();
            PKeyValue v = null;
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo != null)
                {
                    v = new PKeyValue();
                    v.key = item.GoodsInfo.id;
                    v.val = 1;
                    materialList.Add(v);
                }
            }

            if (materialList.Count > 0)
            {
                Singleton<CardControl>.Instance.requestForge(materialList);
            }
        }

        /// <summary>
        /// Places the goods in the first empty slot only. When all six are filled, the goods are
        /// not placed and stay in CardMode's bag.
        /// </summary>
        public void onClickBgItem(PCustomDataType.PGoods p)
        {
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo == null)
                {
                    Singleton<CardMode>.Instance.bagToForge(p);
                    item.GoodsInfo = p;
                    item.updateGoodsSprite();
                    item.setItemCount(1);
                    break;
                }
            }
        }

        private void onRemoveToBag(GameObject go)
        {
            ItemContainer item = go.GetComponent<ItemContainer>();
            clearItem(item);
        }

        private void clearItem(ItemContainer item)
        {
            // The goods are read before Clear empties the slot, so they can still be returned to
            // the bag after the slot is emptied.
            PCustomDataType.PGoods p = item.GoodsInfo;
            if (p != null)
            {
                item.Clear();
                Singleton<CardMode>.Instance.forgeToBag(p);
            }
        }

        private void clearForge()
        {
            foreach (ItemContainer item in items)
            {
                clearItem(item);
            }
        }

        protected override void OnRegiest()
        {
            Singleton<CardMode>.Instance.dataUpdated += this.DataUpdate;
        }

        /// <summary>
        /// Removing the panel returns every material to the bag, so no card stays held in the forge
        /// slots while the panel is closed.
        /// </summary>
        protected override void OnRemove()
        {
            Singleton<CardMode>.Instance.dataUpdated -= this.DataUpdate;
            clearForge();
        }

        private void DataUpdate(object sender, int code)
        {
            // Only code 13 matters here; it empties all slots through clearForge, which returns
            // each card to the bag.
            switch (code)
            {
                case 13:
                    clearForge();
                    break;
            }
        }
    }
}

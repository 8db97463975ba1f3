/*
 * Holds the widgets of one holy constellation slot and shows its lock, price and transformation
 * level label. Init must run first, because the setters write straight to those widgets.
 */
using UnityEngine;
using com.game.utils;

namespace com.game.module.Constellation
{
    class HolyGrid
    {
        public GameObject Go;

        public UISprite SpLock;

        public UISprite SpCurrency;

        public UILabel LabelPrice;

        public UILabel LabelName;

        public ItemContainer Item;

        private bool isLock;

        private bool available;

        public bool IsLock
        {
            get { return isLock; }
            set
            {
                isLock = value;
                NGUITools.SetActive(SpLock, isLock);
                NGUITools.SetActive(SpCurrency, isLock);
                NGUITools.SetActive(LabelPrice, isLock);
            }
        }

        /// <summary>
        /// Unlike in ExtraGrid, availability here is only a flag; the view checks it, and setting
        /// it changes nothing on screen.
        /// </summary>
        public bool Available {
            get { return available; }
            set { available= value; }
        }
        
        internal void Init(GameObject go)
        {
            this.Go = go;
            this.SpLock = NGUITools.FindInChild<UISprite>(go, "lock");
            this.SpCurrency = NGUITools.FindInChild<UISprite>(go, "currency");
            this.LabelName = NGUITools.FindInChild<UILabel>(go, "name");
            this.LabelPrice = NGUITools.FindInChild<UILabel>(go, "price");
            Item = NGUITools.AddMissingComponent<ItemContainer>(this.Go).initContainer();
            Item.setTipsActive(false);
        }
        /// <summary>
        /// The label text is written even when the label is hidden. A level of 15 or more uses the
        /// first color tag, so levels 15 and 14 render in different colors.
        /// </summary>
        public void SetTranslvl(bool show, byte lvl = 0)
        {
            NGUITools.SetActive(LabelName, show);
            LabelName.text = ColorUtils.GetColorText(lvl>=15?"[279800]":"[4e321e]", lvl + LanguageManager.GetWord("ConstellationHolyView_200"));
        }
    }
}

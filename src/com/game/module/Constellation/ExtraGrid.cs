/*
 * Wraps one grid slot object: it looks up the lock, currency, price and name widgets and the
 * ItemContainer, then toggles them through two state properties. Init must run before either
 * property is set, since both write straight to those widgets.
 */
using UnityEngine;

namespace com.game.module.Constellation
{
    class ExtraGrid
    {
        public GameObject Go;

        public UISprite SpLock;

        public UISprite SpCurrency;

        public UILabel LabelPrice;

        public UILabel LabelName;

        public ItemContainer Item;

        private bool isLock;

        private bool available;

        /// <summary>
        /// The lock, currency icon and price all show together while locked and hide together when
        /// unlocked.
        /// </summary>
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

        public bool Available {
            get { return available; }
            set {
                available = value;
                // Marking the slot unavailable replaces the name with a fixed word, clears the
                // price and hides the currency; setting it back to true restores none of them.
                if (!available){
                    LabelName.text= LanguageManager.GetWord("ConstellationView_800");
                    LabelPrice.text = string.Empty;
                    NGUITools.SetActive(SpCurrency, false);
                }
            }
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
    }
}

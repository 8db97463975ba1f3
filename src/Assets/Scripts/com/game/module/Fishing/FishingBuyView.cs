/*
 * Drives the bait purchase popup. The constructor hides the supplied window and binds its labels,
 * icons and buttons. OpenView then fills it with a price, a currency icon, the item details and
 * the current bait count from FishingMode. The three count buttons change BuyNum, whose setter
 * keeps the count at 1 or more and refreshes both the count label and the total-cost label. Buying
 * hides the window and sends the chosen count to FishingControl.sendBuyBait, while closing only
 * hides it.
 */
using com.game.consts;
using UnityEngine;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Fishing
{
    public class FishingBuyView
    {
        /// <summary>
        /// Unit price set by OpenView. BuyNum's setter multiplies by it, so it must be assigned
        /// before BuyNum is.
        /// </summary>
        private uint price = 0;
        private int _buyNum;

        public Button btnBuy;
        public Button btnClose;

        /// <summary>
        /// Any value of 0 or below becomes 1, so AddNum can never take the count under 1. The total
        /// is an int times a uint, which C# widens to long; a count of 3 at a price of 20 puts 60
        /// in the need label.
        /// </summary>
        private int BuyNum
        {
            get { return _buyNum; }
            set
            {
                _buyNum = value;
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                labInput.text = _buyNum.ToString();
                labNeed.text = (_buyNum * price).ToString();
            }
        }

        private GameObject gameObject;
        private ItemContainer item;
        private UILabel labName;
        private UILabel labHav;
        private UILabel labDesc;
        private UILabel labPrice;
        private UILabel labNeed;
        private UILabel labInput;
        private UISprite spPrice;
        private UISprite spNeed;

        public FishingBuyView(GameObject obj)
        {
            gameObject = obj;
            gameObject.SetActive(false);
            // The item slot gets a new ItemContainer component here, and OpenView relies on it for
            // the goods sprite, name and description.
            item = obj.FindChild("window/item").AddComponent<ItemContainer>().initContainer();
            labName = obj.FindInChild<UILabel>("window/name");
            labHav = obj.FindInChild<UILabel>("window/hav");
            labDesc = obj.FindInChild<UILabel>("window/desc");
            labPrice = obj.FindInChild<UILabel>("window/price/value");
            labNeed = obj.FindInChild<UILabel>("window/need/value");
            spPrice = obj.FindInChild<UISprite>("window/price/icon");
            spNeed = obj.FindInChild<UISprite>("window/need/icon");
            labInput = obj.FindInChild<UILabel>("window/num/input");

            btnBuy = obj.FindInChild<Button>("window/btn_buy");
            btnClose = obj.FindInChild<Button>("window/btn_close");
            // btn_a raises the count through ReductionNum, btn_d lowers it through AddNum, and
            // btn_m jumps it with RideNum.
            obj.FindInChild<Button>("window/num/btn_a").onClick = ReductionNum;
            obj.FindInChild<Button>("window/num/btn_d").onClick = AddNum;
            obj.FindInChild<Button>("window/num/btn_m").onClick = RideNum;

            btnBuy.onClick = onBuyClick;
            btnClose.onClick = onCloseClick;

        }

        public void OpenView(uint price, int priceType, uint goodsId)
        {
            // The price is stored before BuyNum is reset, so the need label is computed with the
            // new price and not the previous one.
            this.price = price;
            BuyNum = 1;
            
            item.setGoods( goodsId, 0, false);
            item.updateGoodsSprite();

            string moneyIcon = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)priceType);
            spNeed.spriteName = spPrice.spriteName = moneyIcon;
            labName.text = item.ItemVo.name;
            labPrice.text = price.ToString();
            // The owned amount is read from FishingMode.baitAmount when the window opens and is
            // not refreshed while the window stays open.
            labHav.text = LanguageManager.GetWord("MallPuyView_100")
                + string.Format("[279800]{0}[-]", Singleton<FishingMode>.Instance.baitAmount)
                + LanguageManager.GetWord("MallPuyView_200");
            labDesc.text = item.ItemVo.desc;
            gameObject.SetActive(true);
        }

        private void AddNum(GameObject obj)
        {
            BuyNum--;
        }

        private void ReductionNum(GameObject obj)
        {
            BuyNum++;
        }

        private void RideNum(GameObject obj)
        {
            // A count ending in 1 to 3 rounds up to the next multiple of ten, and any other count
            // gains ten: 3 gives 10, 15 gives 25 and 10 gives 20.
            int mod = BuyNum % 10;
            if (mod > 0 && mod < 4)
            {
                BuyNum += (10 - mod);
            }
            else
            {
                BuyNum += 10;
            }
        }

        private void onBuyClick(GameObject obj)
        {
            // The window is hidden before the request goes out; the bait total changes only when
            // the server's reply reaches FishingControl.
            CloseView();
            Singleton<FishingControl>.Instance.sendBuyBait((uint)BuyNum);
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private void CloseView()
        {
            gameObject.SetActive(false);
        }

        public void destroy()
        {
        }
    }
}

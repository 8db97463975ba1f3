/*
 * Asks for the recycle quote each time it opens and shows the price it is later given.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    /// <summary>The recycle shop: on opening it asks for the quote and shows its price.</summary>
    public class RecycleShopView : BaseView<RecycleShopView>
    {
        private UILabel labPrice;

        public override string url
        {
            get { return "UI/RecycleShop/RecycleShopView.assetbundle"; }
        }

        protected override void Init()
        {
            labPrice = FindInChild<UILabel>("price");
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<RecycleShopControl>.Instance.RequestRecycleInfo();
        }

        public void ShowPrice(uint price)
        {
            // A price arriving while the view is closed is dropped, not kept for the next opening.
            if (IsOpened)
            {
                labPrice.text = price.ToString();
            }
        }
    }
}

/*
 * Shows a dialog for choosing how many of one goods item to use. A slider, plus and minus buttons
 * and a number label are kept in step, and the chosen count goes to a caller-supplied callback
 * when the player confirms. openView stores the callback, start count, maximum and goods id, then
 * opens the view. HandleAfterOpenView reads those fields to place the slider and fill in the item
 * icon, name and count, so they must be set before the view opens. Every count change ends in
 * updateCount, which keeps currentUseCount and the label equal.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using Com.Game.Module.Role;
namespace Assets.Scripts.com.game.module.Role.Goods {

    public class GoodsNumSetting : BaseView<GoodsNumSetting>
    {
        public override string url
        {
            get
            {
                return "UI/Bag/GoodsNumSetting.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public void openView(CallBack call, int num, int total, uint goodsId)
        {
            this.call = call;
            this.currentUseCount = num;
            this.curCanUseMaxCount = total;
            this.goodsId = goodsId;
            this.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.setCount(currentUseCount, curCanUseMaxCount);
            this.item.setGoods(goodsId,0u,true);
            this.item.updateGoodsSprite();
            itemName.text = this.item.getItemColorName();
            // The icon's count shows the maximum usable amount, not the currently chosen count.
            this.item.setItemCount((uint)curCanUseMaxCount);
        }
        int currentUseCount;
        int curCanUseMaxCount;
        UILabel num;
        UISlider slider;
        UILabel itemName;
        CallBack call;
        ItemContainer item;
        public const int NUM = 5;
        #region 初始化
        /// <summary>
        /// 初始化容器。一些可以重复打开的功能，可以写到HandleAfterOpenView里
        /// 一些打开之后不用改的东西，就放在init里，
        /// 只会被调用一次。
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (_) => { this.CloseView(); };
            this.FindInChild<Button>("btn_decrease").onClick = this.onDecreaseCount;
            this.FindInChild<Button>("btn_increase").onClick = this.onIncreaseCount;
            this.FindInChild<Button>("btn").onClick = onSure;
            this.num = FindInChild<UILabel>("num/value");
            this.itemName = FindInChild<UILabel>("name");
            this.slider = FindInChild<UISlider>("slider");
            slider.onChange.Add(new EventDelegate(onSliderChange));
            this.item = this.FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
        }

        private void onSure(UnityEngine.GameObject go)
        {
            // The view closes before the callback runs, and the callback receives the count last
            // written by updateCount.
            this.CloseView();
            if (call != null)
            {
                call(currentUseCount);
            }
        }

        private void onSliderChange()
        {
            // Truncates toward zero: with a maximum of 7 and the slider at 0.5, 3.5 becomes 3. The
            // count reaches the maximum only when the slider value is exactly 1.
            int count = (int)(slider.value * curCanUseMaxCount);
            updateCount(count);
        }

        private void onIncreaseCount(UnityEngine.GameObject go)
        {
            currentUseCount++;
            // Clamped at the maximum, so pressing plus at the limit leaves the count unchanged.
            if (currentUseCount > curCanUseMaxCount)
            {
                currentUseCount = curCanUseMaxCount;
            }
            this.setCount(currentUseCount, curCanUseMaxCount);
        }

        private void onDecreaseCount(UnityEngine.GameObject go)
        {
            currentUseCount--;
            if (currentUseCount < 0)
            {
                currentUseCount = 0;
            }
            this.setCount(currentUseCount, curCanUseMaxCount);
        }

        /// <summary>
        /// Writes both the label and the field. Unlike setCount, it does not move the slider, so a
        /// slider drag does not feed back into the slider.
        /// </summary>
        private void updateCount(int count)
        {
            num.text = count.ToString();
            this.currentUseCount = count;
        }

        private void setCount(int use, int total)
        {
            // The 0.8 offset places the slider inside the step for use, so truncation in
            // onSliderChange maps it back. For example, use 3 of total 10 gives 0.38, and if
            // onSliderChange runs, 0.38 × 10 truncates to 3. Results past 1 are clamped to 1.
            // These include use equal to total, and any use with total 0, which divides to
            // infinity.
            float value = (use+0.8f) / total;
            if (value > 1)
            {
                value = 1;
            }
            this.slider.value = value;
            updateCount(use);
        }
        #endregion
        public delegate void CallBack(int value);

        uint goodsId;
    }

}

/*
 * Has the player press the warehouse get button twice: the first registration puts AfterClickGet1
 * in the third parameter, and that handler re-registers the same button with AfterClickGet2 in the
 * second and shows the hint again.
 */
using com.game.module.Warehouse;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideWareHouse : GuideBase
    {
        public override void BeginGuide()
        {
            SetCurrentGuideButton(WarehouseLeft.Instance.btn_get, null, AfterClickGet1);
            GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void AfterClickGet1()
        {
            GuideView.Instance.CloseView();
            SetCurrentGuideButton(WarehouseLeft.Instance.btn_get, AfterClickGet2);
            GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform,
                string.Empty);
        }

        private void AfterClickGet2()
        {
            GuideView.Instance.CloseView();
        }
    }
}

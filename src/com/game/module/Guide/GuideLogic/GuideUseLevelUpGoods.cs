/*
 * Teaches using a level-up item from the bag: after closing all views it points at the main bag
 * button, then the bag's sort button, then the sorted item with id 900166, then the detail view's
 * use button. Only the first hint has text, read from the SysGuideVo row keyed by
 * GuideType.GuideUseLevelUp; the later ones pass empty text.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    class GuideUseLevelUpGoods : GuideBase
    {
        public override void BeginGuide()
        {     
            ViewManager.CloseAllView();
            SetCurrentGuideButton(MainBottomRightView.Instance.btnBeibao, BeforeClickMainViewBagButton);
            var guideVo = BaseDataMgr.instance.GetDataById<SysGuideVo>(GuideType.GuideUseLevelUp);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, guideVo.guide_describe);
        }

        private void BeforeClickMainViewBagButton()
        {
          
            GuideView.Instance.CloseView();
            GoodsView.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.2f, AfterOpenBagView);
            };
        }

        private void AfterOpenBagView()
        {
            SetCurrentGuideButton(GoodsView.Instance.btn_sort, BeforeClickSortButton);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void BeforeClickSortButton()
        {
            GuideView.Instance.CloseView();
            // The item is looked up only after the bag reports an update following the sort,
            // through GoodsView.updateCallback, and the bag step itself runs 0.2 seconds after the
            // bag signals it is open.
            GoodsView.Instance.updateCallback = SortBagBack;
        }


        private void SortBagBack()
        {
            BagItemView goods= GoodsView.Instance.GetGoods(900166);
            // If the item is not in the bag or has no item button, the guide stops after the sort.
            if (goods!=null&& goods.item!=null)
            {
                
                SetCurrentGuideButton(goods.item, BeforeClickBagItem);
                GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
            }
        }

        private void BeforeClickBagItem()
        {
            GuideView.Instance.CloseView();
            GoodsDetailView.Instance.AfterOpenGuideDelegate = AfterOpenGoodsDetailView;
        }

        private void AfterOpenGoodsDetailView()
        {
            // The use button's handler is GuideView.CloseView itself, so the last click only
            // closes the hint.
            SetCurrentGuideButton(GoodsDetailView.Instance.btnUse, GuideView.Instance.CloseView);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
        }
    }
}

/*
 * Points at the main view's wabao button with text from the SysGuideVo row for
 * GuideType.GuideWaBao; the close callback is given in the third parameter, with null in the
 * second.
 */
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    class GuideWaBao : GuideBase
    {
        public override void BeginGuide()
        {
            SetCurrentGuideButton(MainBottomRightView.Instance.btn_wabao, null, GuideView.Instance.CloseView);
            var guideData = BaseDataMgr.instance.GetDataById<SysGuideVo>(GuideType.GuideWaBao);
            GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform,guideData.guide_describe);
        }
    }
}

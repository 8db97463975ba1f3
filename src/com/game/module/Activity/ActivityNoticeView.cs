/*
 * Shows the next pending activity notice in a closable middle-layer city view that is destroyed on
 * close.
 */
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using Proto;
namespace Com.Game.Module.Activity
{
    public class ActivityNoticeView : BaseView<ActivityNoticeView>
    {
        public override string url
        {
            get { return "UI/Activity/ActivityNoticeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        protected override void Init()
        {

            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            // Each open takes the next notice from ActivityMode, which advances its cursor. When
            // that returns null, only the close button is wired and the labels keep whatever text
            // the asset holds.
            activityInfo = ActivityMode.Instance.GetActivityNotice();
            if (activityInfo == null)
            {
                return;
            }
            FindInChild<UILabel>("scrollview/txt").text = activityInfo.content;
            FindInChild<UILabel>("titel").text = activityInfo.title;
        }
        PCustomDataType.PActivityNotice activityInfo;

    }
}

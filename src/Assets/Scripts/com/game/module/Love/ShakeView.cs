/*
 * Plays a shake animation on a picture and then sends a shake request through LoveControl,
 * triggered by the shake button or by the accelerometer in Update. Init records the picture's
 * start position and disables its tween. Each shake enables the tween and, 0.6 seconds later, puts
 * the picture back, disables the tween, clears the shaking flag and sends the request.
 */
using com.game.module.test;
using com.game.Public.UICommon;
using UnityEngine;

using com.game.vo;
using PCustomDataType;
using System;

namespace Assets.Scripts.com.game.module.Love
{
    class ShakeView:BaseView<ShakeView>
    {
        public override string url
        {
            get { return "UI/Love/ShakeView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }
        TweenPosition tween;
        Vector3 pos;
        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            FindInChild<Button>("btnShake").onClick = onShakeClick;
            tween = FindInChild<TweenPosition>("shakePic");
            pos = tween.transform.localPosition;
            tween.enabled = false;
        }

        void onShakeClick(GameObject go = null)
        {
            tween.enabled = true;
            // The null check covers the view being destroyed before the timer fires. Clicks skip
            // the shaking check, so each click schedules its own request.
            vp_Timer.In(0.6f, delegate() { if (tween != null) { tween.transform.localPosition = pos; tween.enabled = false; } shaking = false; Singleton<LoveControl>.Instance.Shake(); });
        }



        private Vector3 vec = Vector3.zero;
        private bool shaking;
        public override void Update()
        {
            // vec stays zero, so this compares raw acceleration in g; any axis beyond 2 g counts
            // as a shake, and no new shake starts until the pending one has sent its request.
            Vector3 vel = Input.acceleration - vec;
            if (!shaking && (Math.Abs(vel.x) > 2f || Math.Abs(vel.y) > 2f || Math.Abs(vel.z) > 2f))
            {
                shaking = true;
                Handheld.Vibrate();
                onShakeClick();
            }

        }
    }
}

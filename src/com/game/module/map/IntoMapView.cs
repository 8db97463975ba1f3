/*
 * Shows a three-second countdown before entering a map. The supplied callback runs when the
 * confirm button is pressed or the countdown reaches zero, while the close button closes the view
 * without running it.
 */
using System;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using UnityEngine;

namespace com.game.module.map
{
    class IntoMapView : BaseView<IntoMapView>
    {

        public override string url
        {
            get { return "UI/Map/IntoMapView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        private float time = 0;
        private Action intoMap;
        private UILabel labTime;
        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = o => { CloseView(); };
            FindInChild<Button>("anchor/btn_ok").onClick = o => { IntoMap(); };
            labTime = FindInChild<UILabel>("anchor/time");
        }

        protected override void HandleAfterOpenView()
        {
            // The deadline is set on each opening, so every opening restarts the three-second
            // countdown.
            time = Time.time + 3;
        }

        public override void Update()
        {
            var t = time - Time.time;
            // Adding 1 before truncating rounds the seconds up: 2.4 left shows 3, and 0.3 left
            // shows 1.
            labTime.text = ((int)(t + 1)).ToString();
            if (t <= 0)
            {
                IntoMap();
            }
        }

        public void OpenView(Action intoMap)
        {
            this.intoMap = intoMap;
            OpenView();
        }

        private void IntoMap()
        {
            // The view is closed before the callback runs.
            CloseView();
            if (intoMap != null)
            {
                intoMap();
            }
        }
    }

}

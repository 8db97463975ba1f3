/*
 * Drives an existing status widget made of a clock, a battery slider and five signal bars.
 * PingView is a lazily created singleton that OpenViewByGameObject binds to a scene object. Its
 * Update is called from outside, and every 3 seconds it refreshes the clock and recolours the bars
 * from the last network delay. SetCurrentBattery takes a charge-capacity string, and
 * ResetEnterScene starts a 6-second window in which the bars show full.
 */
using System.Collections.Generic;
using com.game.module.login;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.Ping
{
    class PingView
    {
        private static PingView _instance;


        private UISprite item1;
        private UISprite item2;
        private UISprite item3;
        private UISprite item4;
        private UISprite item5;

        private List<UISprite> items;

        private UILabel lab_Time;
        private UISlider battery;

        private Color green_color = new Color(40/255f,255/255f, 0, 1);
        private Color yellow_color = new Color(230/255f,255/255f, 0, 1);
        private Color red_color = new Color(255/255f, 0, 58/255f, 1);
        private Color black_color = new Color(68/255f, 68/255f, 68/255f, 1);

        private Color white_color = new Color(1, 1, 1, 1);
        private Color gray_color = new Color(168 / 255f, 168 / 255f, 168 / 255f, 1);



        /// <summary>
        /// Battery fraction from 0 to 1 shown by the slider. It starts full and keeps its value
        /// when an input does not split into two parts.
        /// </summary>
        private float current = 1;
        public static PingView Instance
        {
            get {
                if (_instance==null)
                {
                    _instance = new PingView();
                }
                return _instance;
            }
        }

        protected void Init()
        {
            item1 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item1");
            item2 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item2");
            item3 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item3");
            item4 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item4");
            item5 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item5");

            items = new List<UISprite>();
            items.Add(item1);
            items.Add(item2);
            items.Add(item3);
            items.Add(item4);
            items.Add(item5);

            lab_Time = NGUITools.FindInChild<UILabel>(_gameObject, "Time");

            battery = NGUITools.FindInChild<UISlider>(_gameObject, "battery");

            UpdateTime();
        }

        private GameObject _gameObject;
        public void OpenViewByGameObject(GameObject viewObject)
        {
            _gameObject = viewObject;
            Init();
            // Starting the timer now delays the first bar refresh by 3 seconds.
            updateTime = Time.time;
            SetCurrentBatteryUI();
        }

        public void SetCurrentBattery(string value)
        {
            // Expects "charge-capacity", so "45-100" gives 0.45, and each part must parse as an
            // integer. Any other number of parts leaves current unchanged, but the slider is still
            // redrawn.
            string[] strs= value.Split(new string[]{"-"},System.StringSplitOptions.RemoveEmptyEntries);
            if (strs!=null&& strs.Length==2)
            {
                int charge= int.Parse(strs[0]);
                int capacity = int.Parse(strs[1]);

                current =(float) charge/capacity;
            }
            SetCurrentBatteryUI();
        }

        private void SetCurrentBatteryUI()
        {
            // battery is null until OpenViewByGameObject has run, so before that the value is only
            // stored.
            if (battery!=null)
            {
                battery.value = current;
            }
        }

        private float _enterSceneTime;

        public void ResetEnterScene()
        {
            _enterSceneTime = Time.time;
        }

        private void UpdateTime()
        {
            // Uses server time rather than device time, formatted as hours and minutes.
            lab_Time.text = TimeUtil.GetTimeHhmm((uint) ServerTime.Instance.Timestamp);
        }
        private float updateTime;

        private float _keepTime = 6f;//保持6秒
 
        public void Update()
        {
            if (Time.time - updateTime > 3)
            {
                updateTime = Time.time;
                UpdateTime();

                // The last delay in seconds becomes milliseconds capped at 2000. A disconnected
                // main connection also counts as 2000, which yields a single bar.
                uint delay = (uint) (Singleton<LoginControl>.Instance.getLastDelayTime()*1000);
                delay = System.Math.Min(delay, 2000);
                if (AppNet.main != null && !AppNet.main.connected) //没网络
                {
                    delay = 2000;
                }

                int level = 1;
                // Up to 250 ms gives 5 bars, up to 500 gives 4, up to 750 gives 3, up to 1000
                // gives 2, and anything more gives 1; for example, 0.6 s is 600 ms and shows 3
                // bars. Within 6 seconds of ResetEnterScene all 5 bars show.
                if (delay <= 250||updateTime-_enterSceneTime<_keepTime)
                {
                    level = 5;
                }
                else if (delay <= 500)
                {
                    level = 4;
                }
                else if (delay <= 750)
                {
                    level = 3;
                }
                else if (delay <= 1000)
                {
                    level = 2;
                }
                else
                {
                    level = 1;
                }

                // The first level bars are white and the rest are gray.
                for (int i = 0; i < 5; i++)
                {
                    if (i < level)
                    {
                        items[i].color = white_color;
                    }
                    else
                    {
                        items[i].color = gray_color;
                    }

                }
            }
        }
    }
}

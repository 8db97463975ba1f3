/*
 * Binds one manor entry on a map to its widgets. The constructor caches the child widgets and star
 * objects and can wire an icon click that passes the current PManor to a callback. SetData stores
 * the PManor and turns its relative time into an absolute EndTime. It then loads the small-map
 * texture asynchronously and fills in the name, stars, icon and attack/defence marker from config
 * tables. GetCountdown reads EndTime later and needs SetData to have run first.
 */
using Assets.Scripts.com.game;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Manor
{
    class ManorMap
    {
        public GameObject gameObject;
        private UILabel labName;
        private UITexture pic;
        private UISprite icon;
        private UIGrid starGrid;
        private UISprite adSprite;
        /// <summary>
        /// Copied from the territory war map config on each SetData, and 0 until then.
        /// </summary>
        public uint warMapId = 0;
        private List<GameObject> stars = new List<GameObject>();

        /// <summary>
        /// Stored as a realtimeSinceStartup moment so the countdown keeps moving without new data.
        /// </summary>
        public float EndTime
        {
            get;
            private set;
        }

        public PManor pManor
        {
            get;
            private set;
        }

        /// <summary>
        /// Child names "name", "pic", "stars", "icon" and "ad" must exist under mapObj; "ad" may be
        /// absent, as SetData checks adSprite for null.
        /// </summary>
        public ManorMap(GameObject mapObj, Action<PManor> onClick = null)
        {
            this.gameObject = mapObj;
            labName = mapObj.FindInChild<UILabel>("name");
            pic = mapObj.FindInChild<UITexture>("pic");
            starGrid = mapObj.FindInChild<UIGrid>("stars");
            icon = mapObj.FindInChild<UISprite>("icon");
            adSprite = mapObj.FindInChild<UISprite>("ad");
            if (null != onClick)
            {
                // The lambda reads pManor when the click happens, so it passes whatever SetData
                // stored last and passes null before any data.
                mapObj.FindInChild<UIWidgetContainer>("icon").onClick = delegate(GameObject o)
                {
                    onClick(pManor);
                };
            }

            foreach (Transform item in starGrid.transform)
            {
                stars.Add(item.gameObject);
            }
        }

        /// <summary>
        /// For statuses 3 and 6 this counts up from EndTime; otherwise it counts down to EndTime
        /// and is clamped to "0". Example: time 120 set at realtime 1000 gives EndTime 1120, so at
        /// 1030 it shows 90; for status 3 EndTime is 880, so at 1030 it shows 150.
        /// </summary>
        public string GetCountdown()
        {
            if (pManor.status == 3 || pManor.status == 6)
            {
                return TimeUtil.GetCountdown((int)(Time.realtimeSinceStartup - EndTime));
            }
            else
            {
                if (Time.realtimeSinceStartup > EndTime)
                {
                    return "0";
                }

                return TimeUtil.GetCountdown((int)(EndTime - Time.realtimeSinceStartup));
            }
        }

        public void SetData(PManor data)
        {
            pManor = data;
            if (pManor.status == 3 || pManor.status == 6)
            {
                //已结束
                EndTime = Time.realtimeSinceStartup - data.time;
            }
            else
            {
                EndTime = data.time + Time.realtimeSinceStartup;
            }
            // The texture arrives later through setPic, after the rest of SetData has finished.
            AssetManager.Instance.LoadAsset<Texture2D>("UI/SmallMap/" + data.mapId + ".assetbundle", setPic, null, true, true, true);
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(data.mapId);
            labName.text = map.name;
            // A star is shown when its index is below data.star; with star 2, stars 0 and 1 are
            // active and the rest are hidden.
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].SetActive(data.star > i);
            }
            // Reposition is needed after the toggling so the grid lays out only the active stars.
            starGrid.Reposition();

            SysTerritoryWarMapVo warMap = BaseDataMgr.instance.GetDataById<SysTerritoryWarMapVo>(data.mapId);
            icon.spriteName = warMap.button_id;
            icon.MakePixelPerfect();
            warMapId = (uint)warMap.war_map_id;
            
            if(null != adSprite)
            {
                // The marker shows only when there is an attacker and the player's guild is in
                // vsList; its sprite then depends on whether that guild is the attacker.
                NGUITools.SetActive(adSprite, data.attackId > 0 && data.vsList.FindIndex(p => p == MeVo.instance.guildId) >= 0);
                if (data.attackId == MeVo.instance.guildId)
                {
                    adSprite.spriteName = "ldz_gongfang";
                }
                else
                {
                    adSprite.spriteName = "ldz_shoufang";
                }
            }
        }

        private void setPic(Texture2D texture)
        {
            // Unity's overloaded null check catches a texture that is destroyed before the async
            // load returns.
            if (!pic)
            {
                return;
            }
            pic.mainTexture = texture;
            pic.MakePixelPerfect();
        }
    }
}

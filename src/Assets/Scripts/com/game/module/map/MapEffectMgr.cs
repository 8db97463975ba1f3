/*
 * Lays a grid of rain or snow effects over the current map and rebuilds it whenever MapMode raises
 * dataUpdated with code 40010. init must run first so that update is hooked to that event. The
 * names of created objects come back through effectCreateCallBack into listUrls, and clearEffect
 * removes effects using only those names.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using UnityEngine;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.map;
using System;

namespace Assets.Scripts.com.game.module.map
{
    /// <summary>
    /// 地图环境效果（下雨，下雪）
    /// </summary>
    class MapEffectMgr : Singleton<MapEffectMgr>
    {
        public MapEffectMgr()
        {
        }

        /// <summary>
        /// Effect ids passed to EffectMgr: rain is used on map 10002 and snow on map 10003.
        /// </summary>
        const string ID_RAIN = "20061";
        const string ID_SNOW = "20062";
        /// <summary>
        /// Size of one grid cell in scaled map units; one effect is placed per cell.
        /// </summary>
        const int EFFECT_WIDTH = 20;
        const int EFFECT_HEIGHT = 20;
        List<GameObject> listFollowEffects = new List<GameObject>();
        /// <summary>
        /// Names of created effect objects, filled by effectCreateCallBack as each effect is
        /// created; clearEffect removes effects by these names and then empties the list.
        /// </summary>
        List<string> listUrls = new List<string>();

        public void init()
        {
            MapMode.Instance.dataUpdated += update;
        }

        void update(object sender, int code)
        {
            if (sender == MapMode.Instance)
            {
                if (code == 40010)
                {
                    updateEffect();
                }
            }
        }

        /// <summary>
        /// 刷特效
        /// </summary>
        void updateEffect()
        {
            // Clearing first stops effects from an earlier map piling up, and any map id other
            // than these two ends up with no effects.
            clearEffect();
            if (MapParser.Instance.MapId == 10002u)
            {//下雨
                createEffects(ID_RAIN);
            }
            else if (MapParser.Instance.MapId == 10003u)
            {//下雪
                createEffects(ID_SNOW);
            }
        }

        void clearEffect()
        {
            foreach (string url in listUrls)
            {
                EffectMgr.Instance.RemoveEffect(url, true);
            }
            listUrls.Clear();
        } 

        /// <summary>
        /// 创建所有特效
        /// </summary>
        /// <param name="id"></param>
        void createEffects(string id)
        {
            Vector2 v2 = MapParser.Instance.MapWh * 0.01f;
            
            // Example: MapWh (3000, 1000) scales to (30, 10), which gives ceil(1.5) = 2 columns
            // and ceil(0.5) = 1 row.
            byte numCol = (byte)Math.Ceiling((v2.x / EFFECT_WIDTH));//横向数量
            byte numRow = (byte)Math.Ceiling((v2.y / EFFECT_HEIGHT));//纵向数量
            for (int col = 0; col < numCol; col++)
            {
                for (int row = 0; row < numRow; row++)
                {
                    // Effects sit at the centre of each cell, at x = 10, 30, 50 and so on, and the
                    // same on z; 10 + col * 20 already gives 10 for the first column.
                    byte x = (byte)(col == 0 ? 10 : 10 + col * EFFECT_WIDTH);
                    byte z = (byte)(row == 0 ? 10 : 10 + row * EFFECT_HEIGHT);
                    EffectMgr.Instance.CreateMainEffect(id, new Vector3(x, 0, z), false, null, true, 0, 0, effectCreateCallBack, false, false);
                }
            }
        }

        void effectCreateCallBack(GameObject go)
        {
            if (go != null)
            {
                // A null object is not recorded, so clearEffect never removes it.
                listUrls.Add(go.name);
            }
        }
    }
}

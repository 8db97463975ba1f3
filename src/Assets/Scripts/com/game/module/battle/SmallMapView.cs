/*
 * Shows a minimap of the current scene. It loads a texture named after the map data, scales world
 * positions onto it, and marks transfer points, the local player and, on some maps, guild-owned
 * monsters. Opening the view, or a MapMode update with code 40010, starts an asynchronous load.
 * The load's callback sets the texture and computes scale before placing transfer markers, so
 * every marker and the player flag depend on that step. Update moves the flag each frame. Every 3
 * seconds it also reuses the same marker children for monsters when MapParser's
 * IsGuildPromotionMap or IsManorWar is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.utils.Tile;
using Com.Game.Module.Guild;
using com.game;
using com.game.module.test;
using com.game.module.map;
using com.game.utils;
using Com.Game.Utils;
using com.game.vo;
using com.game.module.battle;
using com.game.manager;
using com.game.module.effect;
using com.u3d.bases.loader;
using com.u3d.bases.display.character;
using UnityEngine;

namespace Assets.Scripts.com.game.module.battle
{
    class SmallMapView : BaseView<SmallMapView>
    {
        /** 坐标 */
        private UILabel labelName;
        /** 地图 */
        private UITexture map;
        private GameObject transfer;

        private Transform flag;

        /// <summary>
        /// Factor from FarLayer1 local units to minimap pixels, set in setInfo. It stays 0 until
        /// the first texture arrives, so markers and the flag sit at the map origin before then.
        /// </summary>
        private float scale;

        /// <summary>
        /// Time.time after which monster markers are rebuilt. The initial 0 lets the first
        /// qualifying Update rebuild them at once.
        /// </summary>
        private float nextShowTime = 0f;

        protected override void Init()
        {
            labelName = FindInChild<UILabel>("Label");
            map = FindInChild<UITexture>("map");
            transfer = FindChild("map/transfer");
            flag = FindInChild<Transform>("flag");
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribing lets a MapMode update reload the minimap while the view is open;
            // CancelUpdateHandler removes the same handler.
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MapMode>.Instance)
            {
                // Only code 40010 from MapMode triggers a reload; other codes are ignored.
                if (code == 40010)
                {
                    loadMap();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            loadMap();
        }

        private void loadMap()
        {
            // The load is asynchronous: setInfo runs when the asset arrives, so scale and markers
            // are only valid after that callback.
            AssetManager.Instance.LoadAsset<Texture2D>(
                "UI/SmallMap/" + MapParser.Instance.mapDataVo.name + ".assetbundle", setInfo);
        }

        // 设置图片信息
        private void setInfo(Texture2D texture)
        {
            map.mainTexture = texture;
            // MakePixelPerfect sizes the widget to the texture, so width and height below are the
            // texture's pixel size.
            map.MakePixelPerfect();
            // 图片大小比例
            float rate = (float)map.width / map.height;
            // 地图
            float rate2 = MapParser.Instance.MapWh.x / MapParser.Instance.MapWh.y;
            // 比较图片和地图的大小比例
            if (rate2 > rate)
            {
                // The scale is fitted to the limiting axis. Example: texture 512x256 (rate 2) and
                // map 200x50 (rate2 4): the map is relatively wider, so scale = 100*512/200 = 256.
                scale = 100 * map.width / MapParser.Instance.MapWh.x;
            }
            else
            {
                scale = 100 * map.height / MapParser.Instance.MapWh.y;
            }
            // 设置传送点信息
            setTransfer();

        }

        // 设置传送点信息
        private void setTransfer()
        {
            MapTransferVo[] vos = MapParser.Instance.mapDataVo.transfers;
            int len1 = vos.Length;
            // Existing marker children are reused before new ones are cloned, so the count of
            // children present decides reuse versus creation.
            int len2 = map.gameObject.transform.childCount;
            // Example: 3 transfers and 2 children: i=0,1 reuse children and i=2 clones one. 1
            // transfer and 3 children: i=1,2 are hidden.
            int len = Math.Max(len2, len1);
            Transform parent = transfer.transform.parent.transform;
            // The first child is the template for every cloned marker, so at least one child must
            // exist.
            GameObject go = parent.GetChild(0).gameObject;
            for (int i=0; i<len; i++)
            {
                if (i+1>len2)
                {
                    GameObject vo = NGUITools.AddChild(parent.gameObject, go);
                    // Copies the template's scale onto the clone so new markers match the existing
                    // ones.
                    vo.transform.localScale = go.transform.localScale;
                    setPointInfo(vo, vos[i].x, vos[i].z, true);
                }
                else if (i+1>len1)
                {
                    // Surplus markers are hidden, not destroyed, so later calls can reuse them.
                    parent.GetChild(i).gameObject.SetActive(false);
                }else
                {
                    setPointInfo(parent.GetChild(i).gameObject, vos[i].x, vos[i].z, true);
                }
            }
            
        }


        #region 庄园争夺战 科技建筑小地图
        private void SetGuildPromotionMonster()
        {
            List<MonsterDisplay> display = new List<MonsterDisplay>();
            // Only monsters with a positive guildId get a marker; they share the same child pool
            // as the transfer markers.
            foreach(var mon in AppMap.Instance.monsterList)
            {
                if (mon.Monster.guildId > 0)
                    display.Add(mon);
            }

            int len1 = display.Count;
            int len2 = map.gameObject.transform.childCount;
            int len = Math.Max(len2, len1);
            Transform parent = transfer.transform.parent.transform;
            GameObject go = parent.GetChild(0).gameObject;
            for (int i = 0; i < len; i++)
            {
                if (i + 1 > len2)
                {
                    Vector3 pos = display[i].GoBase.transform.position;
                    // A marker is green only when the monster's guild and server both match the
                    // local player's.
                    bool isGreen = display[i].Monster.guildId == MeVo.instance.guildId && display[i].Monster.servId == MeVo.instance.serverId;
                    GameObject vo = NGUITools.AddChild(parent.gameObject, go);
                    vo.transform.localScale = go.transform.localScale;
                    setPointInfo(vo, pos.x, pos.z, isGreen);
                }
                else if (i + 1 > len1)
                {
                    parent.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    Vector3 pos = display[i].GoBase.transform.position;
                    bool isGreen = display[i].Monster.guildId == MeVo.instance.guildId && display[i].Monster.servId == MeVo.instance.serverId;
                    setPointInfo(parent.GetChild(i).gameObject, pos.x, pos.z, isGreen);

                }
            }
        }
        #endregion

        /// <summary>
        /// 设置指示信息
        /// </summary>
        /// <param name="isGreen">判断是否考虑自己公会的建筑</param>
        private void setPointInfo(GameObject go, float x, float z, bool isGreen)
        {
            go.SetActive(true);
            // 转换为本地坐标
            Vector3 vec = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(x, 0, z);
            go.transform.localPosition = vec * scale;
            // isGreen picks between two sprites; transfer points always pass true.
            go.GetComponent<UISprite>().spriteName = isGreen ? "frame_icon_page_3" : "frame_icon_page_4";
        }

        public override void Update()
        {
            // Without a controller there is no position to show, so the label and flag keep their
            // last values.
            if (MeVo.instance.Controller == null || MeVo.instance.Controller.transform == null)
            {
                return;
            }
            Vector3 pos = MeVo.instance.Controller.transform.position;
            // Coordinates are truncated to integers and appended straight after the map name.
            // Example: position (12.7, 0, -3.4) gives name + "12,-3".
            labelName.text = MapParser.Instance.MapVo.name + (int)pos.x + "," + (int)pos.z;
            // The flag uses the same mapping as setPointInfo, raised 5 pixels.
            flag.localPosition = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(pos) * scale + Vector3.up * 5f;
            if (MapParser.Instance.IsGuildPromotionMap || MapParser.Instance.IsManorWar)
            {
                // Limits monster marker rebuilds to one every 3 seconds.
                if (Time.time > nextShowTime)
                {
                    nextShowTime = Time.time + 3f;
                    SetGuildPromotionMonster();
                }
            }
            
        }
    }
}

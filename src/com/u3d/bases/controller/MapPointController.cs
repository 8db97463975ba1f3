/*
 * Links a map teleport point to its display and, for points whose transfer record has the show
 * flag set, periodically asks for the wild boss list of the destination map. SetDisplay must run
 * first: it stores the display and looks up the SysTransPosVo record by the display vo's Id.
 * Update then polls only while that point's world position projects inside the main camera's
 * screen. Dispose drops both references.
 */
using UnityEngine;
using com.u3d.bases.display;
using com.game.module.map;
using com.u3d.bases.display.effect;
using com.game.data;
using com.game.module.WildBoss;
using com.game.module.test;
using com.game.manager;

using com.game;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// 地图传送点
    /// </summary>
    public class MapPointController : MonoBehaviour
    {
        private MapPointDisplay display;
        private SysTransPosVo transVO;
        private bool showPlayerNum;
        private float time = 0f;

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (showPlayerNum)
            {
                Vector3 pos = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(transform.position);
                // Points behind or outside the screen edges fail this test, so off-screen teleport
                // points send no requests.
                if (pos.x > 0 && pos.y > 0 && pos.x < Screen.width && pos.y < Screen.height)//判断点是否在主镜头范围内
                {
                    // Throttles requests to at most one every two seconds per point while it stays
                    // visible.
                    if (Time.time - time > 2)
                    {
                        Singleton<WildBossControl>.Instance.RequestBossList(display.jumpMapId);
                        time = Time.time;
                    }
                }
            }
        }
        public void SetDisplay(MapPointDisplay d)
        {
            display = d;
            // If no record matches the Id, showPlayerNum keeps its default false and Update never
            // sends requests.
            transVO = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)display.GetVo().Id);
            if (transVO != null)
            {
                showPlayerNum = transVO.show;
            }
        }

        public void Dispose()
        {
            this.display = null;
            this.transVO = null;
        }
    }
}

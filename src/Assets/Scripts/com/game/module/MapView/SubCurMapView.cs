/*
 * Two NGUI map panels. SubCurMapView clones the current scene's map object at reduced scale and
 * overlays NPC names, transfer points, dig-site markers, a player flag and a dotted route; it also
 * turns a click on the map into an auto-run target. SubWorldMapView lists a fixed set of maps,
 * highlights the one the player is on, and starts auto-pathing to a map when it is pressed. Both
 * panels subscribe to MapMode's dataUpdated event and refresh on MAPS_NPC. Territory guild names
 * arrive separately through DataUpdated_Manor. In the current-map panel every marker is placed as
 * a FarLayer1-local point multiplied by curScale, so setMapInfo, which sets curScale, runs before
 * the other setters.
 */
using com.game;
using com.game.module.test;
using com.game.module.map;
using com.game.utils;
using com.u3d.bases.display.controler;
using com.game.vo;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.autoroad;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.com.game.module.MapView
{
    /// <summary>
    /// Current-map panel. Marker objects are pooled: the first child of each container serves as
    /// the template, extra copies are cloned on demand, and unused ones are hidden rather than
    /// destroyed.
    /// </summary>
    class SubCurMapView : BaseView<SubCurMapView>
    {
        /// <summary>
        /// The 51:32 aspect of the display area. WIDTH_MAX and HEIGHT_MAX (510 by 320) keep the
        /// same proportion, so setMapInfo can fit a map by whichever side is relatively longer.
        /// </summary>
        private readonly float ratio = 51f / 32f;
        private const float WIDTH_MAX = 51f * 10;
        private const float HEIGHT_MAX = 32f * 10;
        private UIGrid grid;
        private UISprite spMap;
        private GameObject map;                     // 地图
        private uint mapId;
        private Transform names;                    // npc名字
        private Transform flag;
        private Transform paths;
        private Transform transfers;                // 传送点位
        private Transform diggerLow;
        private Transform diggerHigh;
        /// <summary>
        /// Scale applied to the cloned map and to every marker position. It stays 0 until
        /// setMapInfo first runs.
        /// </summary>
        private float curScale;
        /// <summary>
        /// The player's last seen x and z. Update compares against them and skips all work while
        /// the player stands still.
        /// </summary>
        private float lastX;
        private float lastZ;
        /// <summary>
        /// A copy of the controller's waypoint list from the last route rebuild, checked by
        /// isSamePath so the dots are not regenerated every frame.
        /// </summary>
        private List<PCustomDataType.PPath> lastPath = new List<PCustomDataType.PPath>();
        private UIWidgetContainer interactive;
        /// <summary>
        /// The same yellow as the [ffeb04] colour tag that setListInfo puts around function names.
        /// </summary>
        private Color colorNpcName = new Color(255f / 255f, 235f / 255f, 04f / 255f);
        private UILabel guildName;
        public UILabel LabelTitle;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("items");
            spMap = FindInChild<UISprite>("map");
            names = FindInChild<Transform>("mapElement/names");
            flag = FindInChild<Transform>("mapElement/flag");
            paths = FindInChild<Transform>("mapElement/paths");
            transfers = FindInChild<Transform>("mapElement/transfers");
            diggerLow = FindInChild<Transform>("mapElement/diggers/diggerLow");
            diggerHigh = FindInChild<Transform>("mapElement/diggers/diggerHigh");
            guildName = FindInChild<UILabel>("mapElement/guildName");
            interactive = FindInChild<UIWidgetContainer>("mapElement/interactive");
            // A click anywhere on the interactive overlay is converted back into a world position
            // by onAutoRun.
            interactive.onClick = onAutoRun;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        // The territories last told; a reply that comes before the tab opens is shown when it opens.
        private List<PCustomDataType.PManor> manors;

        /// <summary>
        /// Only code 1 is handled. The list is cached before the IsOpened check so that
        /// HandleAfterOpenView can replay it. The label is hidden when the current map has no entry
        /// or the entry has an empty guild name; otherwise it shows the localized prefix followed
        /// by the guild name.
        /// </summary>
        public void DataUpdated_Manor(object sender, int code, object param)
        {
            if (code == 1)
            {
                var manorList = manors = (List<PCustomDataType.PManor>)param;
                if (!IsOpened) return;
                var vo = manorList.Find(m => m.mapId == mapId);
                if (vo == null || string.IsNullOrEmpty(vo.guildName))
                {
                    NGUITools.SetActive(guildName, false);
                }
                else
                {
                    NGUITools.SetActive(guildName, true);
                    guildName.text = LanguageManager.GetWord("SubCurMapView_100") + vo.guildName;
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            // setMapInfo returns early while the map id is unchanged, so on the same map this call
            // only repositions the overlays.
            if (sender == Singleton<MapMode>.Instance && code == (int)MapModelDataCode.MAPS_NPC)
            {
                setMapInfo();
                setNpcInfo();
                setTransferInfo();
                setDiggerInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            setMapInfo();
            setNpcInfo();
            setTransferInfo();
            setTitle();
            setDiggerInfo();
            // Replays the territory list received before opening, passing sender this and code 1
            // so the handler's branch is taken.
            if (manors != null) DataUpdated_Manor(this, 1, manors);
        }

        /// <summary>
        /// Both markers are hidden first. Each is then shown only if its dig record exists and
        /// belongs to the current map, so a record for another map leaves its marker hidden. The
        /// record's x and y are multiplied by the fixed factor and used as world x and z.
        /// </summary>
        private void setDiggerInfo()
        {
            diggerLow.gameObject.SetActive(false);
            diggerHigh.gameObject.SetActive(false);
            // 小挖宝
            var vo = Singleton<Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.CurRunPathVo_low;
            if (vo != null && vo.MapId == MapParser.Instance.MapId) // 挖宝地图ID
            {
                diggerLow.gameObject.SetActive(true);
                var realPosLeft = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x * 0.62225395f, 0, vo.y * 0.62225395f);
                diggerLow.localPosition = realPosLeft * curScale;
            }
            // 打宝挖宝
            vo = Singleton<Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.CurRunPathVo_High;
            if (vo != null && vo.MapId == MapParser.Instance.MapId)  // 挖宝地图ID
            {
                diggerHigh.gameObject.SetActive(true);
                var realPosLeft = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x * 0.62225395f, 0, vo.y * 0.62225395f);
                diggerHigh.localPosition = realPosLeft * curScale;
            }
        }

        /// <summary>
        /// Pool sync of transfer markers against the map data. Example: 3 transfers and 5 children
        /// fill children 0 to 2 and hide 3 and 4. With 6 transfers and 4 children, children 0 to 3
        /// are filled and two clones of child 0 are added. The container needs at least one child
        /// to serve as the template.
        /// </summary>
        private void setTransferInfo()
        {
            var transferVos = MapParser.Instance.mapDataVo.transfers;
            int len1 = transferVos.Length;
            int len2 = transfers.childCount;
            int len = Mathf.Max(len1, len2);
            var go = transfers.GetChild(0).gameObject;
            for (int i = 0; i < len; i++)
            {
                if (i + 1 > len2) // 复制
                {
                    var copyGo = NGUITools.AddChild(transfers.gameObject, go);
                    setTransferInfo(copyGo, transferVos[i]);
                }
                else if (i + 1 > len1)
                {
                    transfers.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setTransferInfo(transfers.GetChild(i).gameObject, transferVos[i]);
                }
            }
        }

        /// <summary>
        /// Shows the marker even if it came from a hidden template, positions it, and labels it
        /// with the name from the SysTransPosVo table entry that matches the transfer's id.
        /// </summary>
        private void setTransferInfo(GameObject go, Assets.Scripts.com.game.utils.Tile.MapTransferVo vo)
        {
            go.SetActive(true);
            var realPos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.z);
            go.transform.localPosition = realPos * curScale;
            var transPosVo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)vo.id);
            NGUITools.FindInChild<UILabel>(go, "name").text = transPosVo.name;
        }

        /// <summary>
        /// Rebuilds only when the map id changes. It destroys the previous clone, clones
        /// MapParser's map object under this view, and removes children of the first stage whose
        /// names end in "_me(Clone)" or that carry an Animator. It then zeroes that stage's local
        /// position and rotation and moves the clone to the Viewport layer so the UI camera draws
        /// it.
        /// </summary>
        private void setMapInfo()
        {
            if (mapId == MapParser.Instance.MapId)
            {
                return;
            }
            mapId = MapParser.Instance.MapId;
            if (this.map != null)
            {
                GameObject.Destroy(this.map);
            }
            this.map = NGUITools.AddChild(gameObject, MapParser.Instance.MapGameObject);
            var map = this.map.transform.Find("Stages");
            var map2 = map.GetChild(0);
            foreach (Transform chid in map2)
            {
                if (chid.name.EndsWith("_me(Clone)"))
                {
                    GameObject.Destroy(chid.gameObject);
                }
                if (chid.GetComponent<Animator>() != null)
                {
                    GameObject.Destroy(chid.gameObject);
                }
            }
            map2.localPosition = Vector3.zero;
            map2.localRotation = Quaternion.identity;
            NGUITools.SetLayer(this.map, LayerMask.NameToLayer("Viewport"));

            // 计算要缩放的比例
            var twh = MapParser.Instance.MapWh.x / MapParser.Instance.MapWh.y;
            // Example: MapWh (60, 30) gives an aspect of 2, which is above 1.59, so curScale =
            // 510*100/60 = 850. MapWh (40, 40) gives an aspect of 1, so curScale = 320*100/40 =
            // 800.
            if (twh > ratio)
            {
                curScale = WIDTH_MAX * 100f / MapParser.Instance.MapWh.x;
            }
            else
            {
                curScale = HEIGHT_MAX * 100f / MapParser.Instance.MapWh.y;
            }
            map2.transform.localScale = new Vector3(curScale, curScale);
        }

        /// <summary>
        /// Two pool passes over the same NPC list: the clickable entries in the grid, then the name
        /// labels placed on the map. len2 keeps the NPC count for the second pass, while len1 is
        /// re-read from the names container.
        /// </summary>
        private void setNpcInfo()
        {
            var npcs = MapParser.Instance.npcs;
            int len1 = grid.transform.childCount;
            int len2 = npcs.Count;
            int len = Mathf.Max(len1, len2);
            var go = grid.transform.GetChild(0).gameObject;
            for (int i = 0; i < len; i++)
            {
                if (i + 1 > len1) // 复制
                {
                    var copyGo = NGUITools.AddChild(grid.gameObject, go);
                    setListInfo(copyGo, npcs[i]);
                }
                else if (i + 1 > len2)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setListInfo(grid.transform.GetChild(i).gameObject, npcs[i]);
                }
            }

            len1 = names.childCount;
            len = Mathf.Max(len1, len2);
            go = names.GetChild(0).gameObject;
            for (int i = 0; i < len; i++)
            {
                if (i + 1 > len1) // 复制
                {
                    var copyGo = NGUITools.AddChild(names.gameObject, go);
                    setNameInfo(copyGo, npcs[i]);
                }
                else if (i + 1 > len2)
                {
                    names.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setNameInfo(names.GetChild(i).gameObject, npcs[i]);
                }
            }
        }

        /// <summary>
        /// Same placement as the other markers. The label text comes from the NPC table looked up
        /// by the element's id.
        /// </summary>
        private void setNameInfo(GameObject go, Assets.Scripts.com.game.utils.Tile.MapElementVo vo)
        {
            go.SetActive(true);
            var realPos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.z);
            go.transform.localPosition = realPos * curScale;
            var npcVo = BaseDataMgr.instance.GetNpcVoById((ulong)vo.id);
            var label = go.GetComponent<UILabel>();
            label.text = npcVo.name;
            label.color = colorNpcName;
        }

        /// <summary>
        /// Writes the NPC id into the object's name so onNpcClick can read it back. A non-empty
        /// function name is appended in parentheses inside an NGUI colour tag.
        /// </summary>
        private void setListInfo(GameObject go, Assets.Scripts.com.game.utils.Tile.MapElementVo vo)
        {
            var npcVo = BaseDataMgr.instance.GetNpcVoById((ulong)vo.id);
            go.SetActive(true);
            go.name = vo.id.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = npcVo.name + (string.IsNullOrEmpty(npcVo.function_name) ? string.Empty : "[ffeb04](" + npcVo.function_name + ")[-]");
            go.GetComponent<UIWidgetContainer>().onClick = onNpcClick;
        }

        /// <summary>
        /// uint.Parse relies on setListInfo having set the clicked object's name to the NPC id.
        /// </summary>
        private void onNpcClick(GameObject go)
        {
            AutoRoad.intance.MoveToNpc(uint.Parse(go.name));
        }

        /// <summary>
        /// Resetting mapId to 0 makes the next setMapInfo recreate the clone, unless the current
        /// map id is itself 0.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            mapId = 0;
        }

        /// <summary>
        /// The casts truncate toward zero. A position of (12.7, y, -3.4) gives "12,-3" after the
        /// map name.
        /// </summary>
        private void setTitle()
        {
            var v = MeVo.instance.Controller.transform.position;
            LabelTitle.text = MapParser.Instance.MapVo.name + (((int)v.x).ToString()) + "," + ((int)v.z).ToString();
        }

        /// <summary>
        /// While the player is still, the route dots are hidden every frame and nothing else runs.
        /// Once the player moves, the title and flag are updated, and the dots are rebuilt only if
        /// the waypoint list has changed.
        /// </summary>
        public override void Update()
        {
            if (MeVo.instance.Controller == null || MeVo.instance.Controller.transform == null)
                return;
            var v = MeVo.instance.Controller.transform.position;
            if (v.x == lastX && v.z == lastZ)
            {
                paths.gameObject.SetActive(false);
                return;
            }
            paths.gameObject.SetActive(true);
            lastX = v.x;
            lastZ = v.z;
            setTitle();

            var realPos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(v);
            flag.localPosition = realPos * curScale;

            if (isSamePath(lastPath, MeVo.instance.Controller.paths))
            {
                return;
            }

            // 寻路线路
            lastPath = MeVo.instance.Controller.paths.ToList();
            var pathList = GetPath(MeVo.instance.Controller.paths);
            if (pathList == null)
            {
                // 防止其他地图上有数据
                return;
            }
            // Same pool pattern as the NPC and transfer markers, with one dot per sampled route
            // point.
            int len1 = paths.childCount;
            int len2 = pathList.Count;
            int len = Mathf.Max(len1, len2);
            var go = paths.GetChild(0).gameObject;
            for (int i = 0; i < len; i++)
            {
                if (i + 1 > len1) // 复制
                {
                    var copyGo = NGUITools.AddChild(paths.gameObject, go);
                    setPath(copyGo, pathList[i]);
                }
                else if (i + 1 > len2)
                {
                    paths.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setPath(paths.GetChild(i).gameObject, pathList[i]);
                }
            }
        }

        /// <summary>
        /// 判断是否都是同样的路线
        /// </summary>
        /// <param name="lastPath"></param>
        /// <param name="curPath"></param>
        /// <returns></returns>
        private bool isSamePath(List<PCustomDataType.PPath> lastPath, List<PCustomDataType.PPath> curPath)
        {
            // Equal lengths are compared element by element, so two empty lists count as the same.
            // A shorter, non-empty current path counts as the same when it matches the tail of the
            // last one. Example: last [A,B,C] and current [B,C] compares C with last[2] and B with
            // last[1], which is the same route with waypoints already passed. A longer path, or an
            // empty path after a non-empty one, counts as different.
            bool isSame = true;
            if (lastPath.Count == curPath.Count)
            {
                for (int i = 0; i < curPath.Count; i++)
                {
                    if (lastPath[i].x != curPath[i].x || lastPath[i].y != curPath[i].y)
                    {
                        isSame = false;
                        break;
                    }
                }
            }
            else if (lastPath.Count > curPath.Count && curPath.Count > 0)
            {
                for (int i = curPath.Count - 1; i >= 0; i--)
                {
                    if (curPath[i].x != lastPath[lastPath.Count - (curPath.Count - 1 - i) - 1].x ||
                        curPath[i].y != lastPath[lastPath.Count - (curPath.Count - 1 - i) - 1].y)
                    {
                        isSame = false;
                        break;
                    }
                }
            }
            else
            {
                isSame = false;
            }
            return isSame;
        }

        /// <summary>
        /// Samples dots along the route. Waypoints are held at 100 times world units, so the player
        /// position is scaled up to match for the first segment and everything is divided by 100.
        /// Each segment gets (int)length / 2 evenly spaced points ending at the waypoint. Example:
        /// a length of 9.3 gives 9/2 = 4 points at 1/4, 2/4, 3/4 and 4/4 of the segment; a segment
        /// shorter than 2 adds none.
        /// </summary>
        private List<Vector2> GetPath(List<PCustomDataType.PPath> path)
        {
            List<Vector2> result = new List<Vector2>();
            Vector2 start = Vector2.zero;
            for (int i = 0; i < path.Count; i++)
            {
                PCustomDataType.PPath cell = path[i];
                if (i == 0)
                    start = new Vector2(MeVo.instance.Controller.transform.position.x * 100, MeVo.instance.Controller.transform.position.z * 100);
                float startX = start.x / 100;
                float startY = start.y / 100;
                float endX = cell.x / 100;
                float endY = cell.y / 100;
                int count = (int)(System.Math.Sqrt(System.Math.Pow(endX - startX, 2) + System.Math.Pow(endY - startY, 2))) / 2;
                for (int j = 0; j < count; j++)
                {
                    float moveX = (j + 1) * (endX - startX) / count + startX;
                    float moveY = (j + 1) * (endY - startY) / count + startY;
                    result.Add(new Vector2(moveX, moveY));
                }
                // The next segment starts at this waypoint, kept at the scaled-up size so the
                // division by 100 above applies again.
                start = new Vector2(cell.x, cell.y);
            }
            return result;
        }

        /// <summary>
        /// The sampled x and y become world x and z, then go through the same placement as the
        /// other markers.
        /// </summary>
        private void setPath(GameObject go, Vector2 v)
        {
            go.SetActive(true);
            var realPos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(v.x, 0, v.y);
            go.transform.localPosition = realPos * curScale;
        }

        /// <summary>
        /// Reverses the marker placement. The mouse point goes from screen to UI world to map-clone
        /// local space, z is flattened, dividing by curScale returns to FarLayer1 space, and
        /// TransformPoint makes it a world point. That point is projected along FarLayer1.forward
        /// onto the ground plane y=0, and the player is sent there.
        /// </summary>
        private void onAutoRun(GameObject go)
        {
            var v = Input.mousePosition;
            v = UICamera.FindCameraForLayer(go.layer).GetComponent<Camera>().ScreenToWorldPoint(v);
            var p = map.transform.InverseTransformPoint(v);
            p.z = 0;
            p = MapParser.Instance.FarLayer1.transform.TransformPoint(p / curScale);
            p = CalPlaneLineIntersectPoint(Vector3.up, Vector3.zero, MapParser.Instance.FarLayer1.forward, p);
            AutoRoad.intance.moveTo(MeVo.instance.Controller, new Vector3(p.x, 0, p.z));
        }

        /// <summary>
        /// A line–plane intersection with t = dot(planePoint - linePoint, normal) / dot(direction,
        /// normal). Example: plane normal up through the origin and a line from (2,5,3) along
        /// (0,-1,1) give fN = -1 and fM = 5, so the result is (2,0,8).
        /// </summary>
        public Vector3 CalPlaneLineIntersectPoint(Vector3 planeVector, Vector3 planePoint, Vector3 lineVector, Vector3 linePoint)
        {
            Vector3 vResult = new Vector3();
            float fA = planeVector.x;
            float fB = planeVector.y;
            float fC = planeVector.z;
            float fD = planePoint.x;
            float fE = planePoint.y;
            float fF = planePoint.z;
            float fG = lineVector.x;
            float fH = lineVector.y;
            float fI = lineVector.z;
            float fJ = linePoint.x;
            float fK = linePoint.y;
            float fL = linePoint.z;

            float fM;
            float fN;
            fN = fG * fA + fH * fB + fI * fC;
            // A line parallel to the plane makes the denominator zero; the result is then
            // Vector3.zero.
            if (fN == 0)
            {
                vResult = Vector3.zero;
            }
            else
            {
                fM = ((fD - fJ) * fA + (fE - fK) * fB + (fF - fL) * fC) / fN;
                vResult.x = fJ + fG * fM;
                vResult.y = fK + fH * fM;
                vResult.z = fL + fI * fM;
            }
            return vResult;
        }
    }

    /// <summary>
    /// World-map panel. Child objects named "0", "1", … are buttons that map by index into mapIds.
    /// </summary>
    class SubWorldMapView : BaseView<SubWorldMapView>
    {
        /// <summary>
        /// Position i in this array corresponds to the child object named i, for the labels, the
        /// press handler and the player marker alike.
        /// </summary>
        private ushort[] mapIds = new ushort[] { 10000, 10001, 10002, 10003, 10004, 10005, 11001, 11004, 11007, 11010, 11013 };
        private UISprite flag;
        public UILabel LabelTitle;
        private UILabel labelMyPosMapName;
        /// <summary>
        /// colorPos marks the label of the map the player is on; every other label uses colorOther.
        /// </summary>
        private Color colorPos = new Color(108f / 255f, 253f / 255f, 1f);
        private Color colorOther = new Color(242f / 255f, 1f, 93f / 255f);

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Fills each button label with its map's name and attaches the press handler. Every index
        /// in mapIds must have a matching child and a map record.
        /// </summary>
        protected override void Init()
        {
            flag = FindInChild<UISprite>("flag");
            for (int i = 0; i < mapIds.Length; i++)
            {
                var vo = BaseDataMgr.instance.GetMapVo(mapIds[i]);
                var label = FindInChild<UILabel>(i + "/Sprite/Label");
                label.text = vo.name;
                label.color = colorOther;
                FindInChild<UIWidgetContainer>(i.ToString()).onPress = onMapClick;
            }
        }

        /// <summary>
        /// Returns the highlighted label to the normal colour so the panel reopens without a stale
        /// highlight.
        /// </summary>
        public override void Clear()
        {
            if (labelMyPosMapName != null)
                labelMyPosMapName.color = colorOther;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Unlike the current-map panel, this handler keeps no cache and shows the bare guild name
        /// without a prefix. Buttons without a guildName child are skipped.
        /// </summary>
        public void DataUpdated_Manor(object sender, int code, object param)
        {
            if (code == 1)
            {
                var manorList = (List<PCustomDataType.PManor>)param;
                for (int i = 0; i < mapIds.Length; i++)
                {
                    var label = FindInChild<UILabel>(i + "/guildName");
                    if (label == null)
                    {
                        continue;
                    }
                    var tmp = mapIds[i];
                    var vo = manorList.Find(m => m.mapId == tmp);
                    if (vo == null || string.IsNullOrEmpty(vo.guildName))
                    {
                        NGUITools.SetActive(label, false);
                    }
                    else
                    {
                        NGUITools.SetActive(label, true);
                        label.text = vo.guildName;
                    }
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MapMode>.Instance && code == (int)MapModelDataCode.MAPS_NPC)
            {
                setMyPostion();
            }
        }

        protected override void HandleAfterOpenView()
        {
            LabelTitle.text = LanguageManager.GetWord("SubWorldMapView_100");
            setMyPostion();
        }

        /// <summary>
        /// On press, the handler starts auto-pathing to the map whose index is the object's name,
        /// enlarges the button to 1.1, and closes the whole map view after 0.1 seconds. On release,
        /// the button's scale is restored.
        /// </summary>
        private void onMapClick(GameObject go, bool state)
        {
            if (state)
            {
                AutoRoad.intance.moveTo(new RunPathVo(mapIds[int.Parse(go.name)]),
                    null, false);
                go.transform.localScale = Vector3.one * 1.1f;
                vp_Timer.In(0.1f, () =>
                {
                    Singleton<MapView>.Instance.CloseView();
                });
            }
            else
            {
                go.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Finds the index of the current map. If the current map is not in the list, the index
        /// stays 0 and the first entry is marked. The flag sits 20 units above that button, the
        /// previous label loses its highlight, and the new label takes colorPos.
        /// </summary>
        private void setMyPostion()
        {
            int index = 0;
            for (int i = 0; i < mapIds.Length; i++)
            {
                if (mapIds[i] == MapParser.Instance.MapId)
                {
                    index = i;
                    break;
                }
            }
            flag.transform.localPosition = FindChild(index.ToString()).transform.localPosition + Vector3.up * 20;
            if (labelMyPosMapName != null)
            {
                labelMyPosMapName.color = colorOther;
            }
            labelMyPosMapName = FindInChild<UILabel>(index + "/Sprite/Label");
            labelMyPosMapName.color = colorPos;
        }
    }
}

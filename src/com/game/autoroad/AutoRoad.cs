using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using PCustomDataType;
using UnityEngine;

namespace com.game.autoroad
{
    /// <summary>
    /// Automatic walking: finds a path on the current map's tiles and hands it to a controller,
    /// or changes map first when the goal is on another map (rolePaths holds the maps still to
    /// pass) and walks on once that map is loaded.
    /// </summary>
    public class AutoRoad
    {
        public static AutoRoad intance = new AutoRoad();

        private const float ToWorld = 0.62225395f;

        /// <summary>The local player is walking on its own to a goal.</summary>
        public bool isRoading;
        public List<uint> rolePaths = new List<uint>();

        private Astar _astar;
        private MapDataVo _astarMap;
        private RunPathVo _pending;
        private MoveEndCallback _pendingCallback;
        private uint _pendingNpcId;

        /// <summary>The path finder of the map now loaded, made anew when the map changes.</summary>
        public Astar GetAstar()
        {
            MapDataVo map = MapParser.Instance.mapDataVo;
            if (_astar == null || _astarMap != map)
            {
                _astarMap = map;
                _astar = new Astar(map);
            }
            return _astar;
        }

        /// <summary>Walks a controller to a world position along a path; false when there is no way there.</summary>
        public bool moveTo(ActionControler controler, Vector3 target, int nearTiles = 0)
        {
            if (controler == null)
            {
                return false;
            }
            Vector3 from = controler.transform.position;
            Vector2 end = new Vector2(target.x * Astar.ToTile, target.z * Astar.ToTile);
            if (nearTiles > 0)
            {
                Node near = GetAstar().checkNode(end, nearTiles);
                if (near == null)
                {
                    return false;
                }
                end = new Vector2(near.x, near.y);
            }
            List<Vector2> tiles = GetAstar().FindPath(new Vector2(from.x * Astar.ToTile, from.z * Astar.ToTile), end, 2, true);
            if (tiles == null)
            {
                return false;
            }
            List<PPath> paths = new List<PPath>();
            foreach (Vector2 tile in tiles)
            {
                paths.Add(new PPath { x = (ushort)((tile.x + 0.5f) * 100 * ToWorld), y = (ushort)((tile.y + 0.5f) * 100 * ToWorld) });
            }
            if (controler.Me == AppMap.Instance.me)
            {
                isRoading = true;
            }
            controler.SetMovePath(paths);
            return true;
        }

        /// <summary>Walks the local player to a display of the map; arriving there hits it (ClickEventHandler).</summary>
        public void moveTo(BaseDisplay display)
        {
            if (display == null || display.GoBase == null || AppMap.Instance.me == null)
            {
                return;
            }
            ClickEventHandler.SaveClicker(display);
            moveTo(AppMap.Instance.me.Controller as ActionControler, display.GoBase.transform.position, 1);
        }

        /// <summary>
        /// Walks the local player to a place of any map; on another map the scene changes first.
        /// With autoFight the player's AI fights once there.
        /// </summary>
        public void moveTo(RunPathVo vo, MoveEndCallback callback = null, bool showTips = false, bool autoFight = false)
        {
            rolePaths.Clear();
            if (vo.MapId != MapParser.Instance.MapId)
            {
                rolePaths.Add(vo.MapId);
                _pending = vo;
                _pendingCallback = callback;
                isRoading = true;
                Singleton<MapMode>.Instance.changeScene(vo.MapId);
                return;
            }
            MeDisplay me = AppMap.Instance.me;
            if (me == null)
            {
                return;
            }
            ActionControler controler = me.Controller as ActionControler;
            if (autoFight)
            {
                controler.AiController.SetAi(true);
            }
            if (vo.targetType == "n" && vo.x == 0 && vo.y == 0 && !string.IsNullOrEmpty(vo.targetId))
            {
                MoveToNpc(uint.Parse(vo.targetId));
                return;
            }
            if (vo.targetType == "tznpc" && AppMap.Instance.GetServerNpc(vo.targetId) != null)
            {
                moveTo(AppMap.Instance.GetServerNpc(vo.targetId));
                return;
            }
            moveTo(controler, new Vector3(vo.x * ToWorld, 0, vo.y * ToWorld));
            if (callback != null)
            {
                controler.EndCallback = callback;
            }
        }

        /// <summary>Goes on with a walk that waited for a change of map; called once a map is loaded.</summary>
        public void ContinueOnMap()
        {
            RunPathVo vo = _pending;
            _pending = null;
            if (vo != null && vo.MapId == MapParser.Instance.MapId)
            {
                moveTo(vo, _pendingCallback);
            }
        }

        /// <summary>Walks the local player to an NPC of the map; an NPC not yet shown is walked to once it appears.</summary>
        public void MoveToNpc(uint npcId, bool talk = true)
        {
            NpcDisplay npc = AppMap.Instance.GetNpcDisplay(npcId);
            if (npc == null)
            {
                _pendingNpcId = npcId;
                return;
            }
            _pendingNpcId = 0;
            moveTo(npc);
        }

        /// <summary>A server NPC has appeared: the walk that waited for it goes on.</summary>
        public void CheckMoveToServerNPC(ServerNpcDisplay npc)
        {
            if (npc != null && _pendingNpcId != 0 && (npc.GetVo() as NpcVo).NpcId == _pendingNpcId)
            {
                _pendingNpcId = 0;
                moveTo(npc);
            }
        }

        public void ClearRoadPath()
        {
            rolePaths.Clear();
            _pending = null;
            _pendingCallback = null;
            _pendingNpcId = 0;
        }
    }
}

/*
 * Spawns traps at random background-element positions on a timer. start turns the map's memo
 * numbers into a per-wave size, an interval and weighted trap ids and caches the positions;
 * execute, called repeatedly, spawns a wave whenever the interval has passed. _spwanStates marks
 * occupied spots by an "x_y" string so none is reused until ClearState frees it, and stop only
 * halts spawning.
 */
using com.game;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using UnityEngine;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;

namespace Com.Game.Module.Copy
{
    public class TrapSpawnMgr
    {
        public static TrapSpawnMgr instance = new TrapSpawnMgr();
        private bool _isRuning;
        private float _beginTime;
        private float _nextSpawnTime;
        public const int MAX_TRAP_NUM = 15;
        private int _randomMaxNum;
        private float _spawnInternal;
        private Dictionary<string, bool> _spwanStates = new Dictionary<string, bool>();
        private int[] _TrapIds;
        private int[] _TrapWeights;
        private float[] _trapPosX;
        private float[] _trapPosY;

        public void stop() {
            _isRuning = false;
        }

        public void start() {
            SysMapVo mapVo = MapParser.Instance.MapVo;
            int[] mapMemo = StringUtils.GetArrayStringToInt(mapVo.memo);
            // Does nothing if already running or if the memo has fewer than 4 numbers, the least
            // that holds size, interval and one id/weight pair.
            if (_isRuning || mapMemo.Length < 4) return;

            _isRuning = true;
            _beginTime = Time.time;

            // Memo layout is size, interval in ms, then id/weight pairs: 3,5000,101,60,102,40
            // gives waves of up to 3, a 5 s interval and two trap types; an odd trailing number is
            // dropped.
            _randomMaxNum = mapMemo[0];
            _spawnInternal = mapMemo[1] / 1000.0f;

            int len = (mapMemo.Length - 2) / 2;
            _TrapIds = new int[len];
            _TrapWeights = new int[len];
            for (int i = 0; i < len; i++) {
                _TrapIds[i] = mapMemo[i * 2 + 2];
                _TrapWeights[i] = mapMemo[i * 2 + 3];
            }

            List<MapElementVo> backGroundVos = MapParser.Instance.mapDataVo.getMapBackGroundVos();
            if (backGroundVos != null) {
                _trapPosX = new float[backGroundVos.Count];
                _trapPosY = new float[backGroundVos.Count];
                for (int i = 0; i < backGroundVos.Count; i++) {
                    MapElementVo vo = backGroundVos[i];
                    _trapPosX[i] = vo.x;
                    _trapPosY[i] = vo.z;
                }
            }
            // _nextSpawnTime is not reset here, so the first wave comes once Time.time passes the
            // value it last held.
            _spwanStates.Clear();
        }

        public void execute() {
            if (!_isRuning) return;
            if (Time.time < _nextSpawnTime) return;

            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            // Returns without moving _nextSpawnTime, so these map types and modes are rechecked on
            // every call.
            if ( 
                (mapVo.type == 1) 
                || (mapVo.type == 4) 
                || MapParser.Instance.IsPKLuanDou 
                || MapParser.Instance.IsLuanDou 
                || MapParser.Instance.IsKingWarFinals
                || MapParser.Instance.IsGuildPreBattleMap
                ) {
                return;
            }
            int trapCount = AppMap.Instance.trapList.Count;
            if (trapCount>= MAX_TRAP_NUM) return;

            // trapCount is read once and cnt counts traps added this wave: with 13 live traps, cnt
            // 1 and 2 spawn (14, 15) and cnt 3 would make 16, ending the wave.
            for (int i = _randomMaxNum, cnt = 1; i >= 1; i--, cnt++) {
                if (trapCount + cnt > MAX_TRAP_NUM)
                    break;
                int rand = MathUtils.RandomByWeights(_TrapWeights);
                int trapPos = GetRandomPos();
                if (trapPos < 0)
                    break;
                TrapVo trapVo = new TrapVo {
                    Id = (uint)_TrapIds[rand],
                    X = _trapPosX[trapPos],
                    Y = _trapPosY[trapPos],
                    TrapId = (uint)_TrapIds[rand],
                    delay = 0.1f * (cnt - 1)
                };
                DisplayCreater.CreateTrap(trapVo);
                // GetRandomPos only returns unmarked spots, so this Add does not meet an existing
                // key.
                _spwanStates.Add(_trapPosX[trapPos] + "_" + _trapPosY[trapPos], true);
            }
            // Set even when the wave ended early, so the next one waits a full interval.
            _nextSpawnTime = Time.time + _spawnInternal;
        }

        /// <summary>
        /// Re-rolls until it lands on a spot not marked in _spwanStates; returns -1 when every spot is marked.
        /// </summary>
        private int GetRandomPos() {
            bool hasFree = false;
            for (int i = 0; i < _trapPosX.Length && !hasFree; i++) {
                string posKey = _trapPosX[i] + "_" + _trapPosY[i];
                hasFree = !(_spwanStates.ContainsKey(posKey) && _spwanStates[posKey]);
            }
            if (!hasFree) return -1;
            int rand = MathUtils.Random(0, _trapPosX.Length);
            string key = _trapPosX[rand] + "_" + _trapPosY[rand];
            while (_spwanStates.ContainsKey(key) && _spwanStates[key]) {
                rand = MathUtils.Random(0, _trapPosX.Length);
                key = _trapPosX[rand] + "_" + _trapPosY[rand];
            }
            return rand;
        }

        /// <summary>
        /// The key is rebuilt from the floats, so x and y must format exactly as the stored
        /// position did; an absent key is ignored.
        /// </summary>
        public void ClearState(float x, float y) {
            _spwanStates.Remove(x + "_" + y);
        }
    }
}

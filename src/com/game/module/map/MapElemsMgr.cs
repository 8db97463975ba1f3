/*
 * Tracks the current map's traps and its wave barriers. Traps are stored by id and duplicate ids
 * are ignored. Until start is called, traps queue in waitList; start then creates their displays,
 * and traps added later are created at once. stop removes trap displays, empties both collections
 * and destroys barrier objects. DoBarriersLogic either starts the monster wave at once or sets a
 * waiting flag; execute, called repeatedly, starts the wave once the player is within range of the
 * barrier's open point. PlayEffect separately plays a trap's effect and sound on the player.
 */
using System.Collections.Generic;
using Com.Game.Module.Copy;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using LitJson;
using UnityEngine;
using Assets.Scripts.com.game.utils.Tile;

namespace com.game.module.map
{
    public class MapElemsMgr : BaseMode<MapElemsMgr>
    {
        /// <summary>
        /// Every known trap by id, whether or not its display has been created yet.
        /// </summary>
        private Dictionary<ulong, TrapVo> _trapList = new Dictionary<ulong, TrapVo>();
        private bool IsStart = false;
        private List<TrapVo> waitList = new List<TrapVo>();

        /// <summary>
        /// 主角等待怪物出生
        /// </summary>
        bool isWaitingMonsterBorn = false;

        public void AddTrap(TrapVo vo)
        {
            // A repeated id is ignored, so the first vo added for an id is kept.
            if (_trapList.ContainsKey(vo.Id)) return;
            _trapList[vo.Id] = vo;
            if (IsStart)
            {
                DisplayCreater.CreateTrap(vo);
            }
            else
            {
                waitList.Add(vo);
            }
        }


        public void RemoveTrap(ulong id)
        {
            // Both collections are checked because a trap added before start sits in both
            // _trapList and waitList.
            if (_trapList.ContainsKey(id))
            {
                AppMap.Instance.remove(AppMap.Instance.GetTrapDisplay(id));
                _trapList.Remove(id);
            }
            for(int i =0;i<waitList.Count;i++)
            {
                if (waitList[i].Id == id)
                {
                    waitList.RemoveAt(i);
                    // AddTrap rejects duplicate ids, so each id appears in waitList at most once
                    // and stopping at the first match is enough.
                    break;
                }
            }
        }

        public TrapVo GetTrapVO(ulong id)
        {
            if (_trapList.ContainsKey(id)) return _trapList[id];
            return null;

        }

        public void PlayEffect(uint id)
        {
            ActionControler controler = AppMap.Instance.me.Controller as ActionControler;
            SysTrapVo vo = BaseDataMgr.instance.GetDataById<SysTrapVo>(id);
            string designData = vo.data;
            // The trap's data field is read as a JSON array: element 1 is the effect id and
            // element 2 is the sound id.
            JsonData jsondata = JsonMapper.ToObject(designData);
            string effectId = jsondata[1].ToString();
            string soundId = jsondata[2].ToString();
            Effect effect = new Effect()
            {
                URL = UrlUtils.GetSkillEffectUrl(effectId),
                BasePosition = controler.Me.GoBase.transform.position,
                EulerAngles = Vector3.zero,
                Offset = Vector3.zero,
                SkillController = controler.SkillController,
                NeedCache = true,
                CreatedCallback = (GameObject gameObject) =>
                {
                    // The callback can run later, once the effect is created, so the controller
                    // and the object are checked again here.
                    if (controler == null || gameObject == null) return;

                    //缩放 最终值 is 预设值 * defaultLocalScale
                    gameObject.transform.localScale = controler.Me.GoBase.transform.localScale;


                    ParticleSystem[] items = gameObject.GetComponentsInChildren<ParticleSystem>(true);

                    EffectControler efc = gameObject.GetComponent<EffectControler>();

                    foreach (ParticleSystem ps in items)
                    {
                        if (efc.Particles.ContainsKey(ps))
                        {
                            // Each entry is "size_speed", and both values are scaled by the
                            // object's x scale. For example, "0.5_2" at scale 1.5 gives start size
                            // 0.75 and start speed 3.
                            string[] strArr = efc.Particles[ps].Split('_');
                            ps.startSize = float.Parse(strArr[0]) * gameObject.transform.localScale.x;
                            ps.startSpeed = float.Parse(strArr[1]) * gameObject.transform.localScale.x;
                        }
                    }

                }
            };
            //特效是单个的
            effect.Target = controler.Me.GoCloth;
            effect.NeedRotationForMain = true;
            EffectMgr.Instance.CreateSkillEffect(effect);

            SoundMgr.Instance.PlaySkillAudio(soundId);
        }

        public void start()
        {
            // Traps queued before this call get their displays now; later AddTrap calls create
            // them directly.
            IsStart = true;
            foreach (TrapVo vo in waitList)
            {
                DisplayCreater.CreateTrap(vo);
            }
            waitList.Clear();
        }

        public void execute()
        {
            // Polls the wait that DoBarriersLogic set. Once the player reaches the open point, the
            // barrier is applied with true and the wave starts. The flag is then cleared so this
            // runs only once per wait.
            if (isWaitingMonsterBorn && CheckCanStartMonsterBorn())
            {
                TrapVo trapVo = MeVo.instance.TrapVO;

                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, true);
                CopyMode.Instance.StartCopyMonsterBorn();

                //发送统计日志(第一个障碍物，打开障碍)
                if (1 == MeVo.instance.monWave)
                {
                    StatisLog.SendNewbieStep(10110);
                }

                //重置
                isWaitingMonsterBorn = false;
            }
        }

        public void Reset()
        {
            isWaitingMonsterBorn = false;
        }

        public void DoBarriersLogic()
        {
            // Cleared first so that a wait left from an earlier wave does not carry over.
            isWaitingMonsterBorn = false;

            //表示从第一个障碍物开始，刷怪
            if (MeVo.instance.monWave == 0)
            {
                CopyMode.Instance.StartCopyMonsterBorn();
            }
            else if (CheckCanStartMonsterBorn())
            {
                //显示障碍物
                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, true);

                //刷怪
                CopyMode.Instance.StartCopyMonsterBorn();
            }
            else
            {
                //显示障碍物
                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, false);

                //设置 isWaitingMonsterBorn 为 true,等主角移动到指定区域，开始刷怪
                isWaitingMonsterBorn = true;
            }
        }

        private bool CheckCanStartMonsterBorn()
        {
            MapElementVo mapElement = MapParser.Instance.GetBarrierVo(MeVo.instance.monWave);

            // Returns false when the current wave has no barrier or the player has no controller
            // yet, so any wait continues.
            if (null == mapElement || null == AppMap.Instance.me || null == AppMap.Instance.me.Controller)
            {
                return false;
            }

            Vector3 cur = AppMap.Instance.me.Controller.transform.position;

            // The open point is taken at height 0, while the player's own height counts. For
            // example, a player at (3, 0, 4) is 5 from an open point at the origin and passes when
            // openPtDistance is 5 or more.
            if (Vector3.Distance(cur, new Vector3(mapElement.openPtX, 0, mapElement.openPtZ)) <= mapElement.openPtDistance)
            {
                return true;
            }

            return false;
        }

        public void stop()
        {
            IsStart = false;
            // Trap displays are looked up by id and removed from AppMap before the records are
            // dropped.
            foreach (TrapVo vo in _trapList.Values)
            {
                AppMap.Instance.remove(AppMap.Instance.GetTrapDisplay(vo.Id));
            }
            _trapList.Clear();
            waitList.Clear();

            // Barrier objects held in MapParser's dictionary are destroyed, and the dictionary is
            // emptied along with the traps.
            foreach (GameObject go in MapParser.Instance.barrierGameObjects.Values)
            {
                GameObject.Destroy(go);
            }
            MapParser.Instance.barrierGameObjects.Clear();
        }
    }


}

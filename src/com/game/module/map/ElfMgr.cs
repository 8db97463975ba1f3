/*
 * Queues elf entities and creates their displays one at a time, half a second apart. AddDisplay
 * puts a new elf in both the waiting queue and the full list, ignoring ids already present. While
 * running, execute passes the head of the queue to DisplayCreater. The full list keeps each elf
 * after creation so GetElfVo and SetData can still reach it. RemoveDisplay drops the map display
 * and both list entries for each id.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using my_string = System.String;
using d_int = System.Int32;
using d_uint = System.UInt32;
using d_float = System.Single;
using d_double = System.Double;
using System;
using com.u3d.bases.display.character;
using com.game.vo;
using com.u3d.bases.display;
using com.game;


namespace com.game.module.map
{
    class ElfMgr : Singleton<ElfMgr>
    {
        float beginTime = 0.0f;
        private const float DELAY = 0.5f;
        List<ElfVo> listWaitCreate = new List<ElfVo>();
        List<ElfVo> listElf = new List<ElfVo>();
        /// <summary>
        /// Starts true, so creation runs without a Start call; Stop only pauses it and keeps the
        /// queue.
        /// </summary>
        bool isRunning = true;
        internal void AddDisplay(ElfVo vo)
        {
            ElfVo tmpVo = listWaitCreate.Find((ElfVo v) => { return v.Id == vo.Id; });
            tmpVo = tmpVo ?? listElf.Find((ElfVo v) => { return v.Id == vo.Id; });
            if (tmpVo != null)
            {
                return;
            }
            listWaitCreate.Add(vo);
            listElf.Add(vo);
        }

        public void RemoveDisplay(List<ulong> ids)
        {
            foreach (var id in ids)
            {
                var display = AppMap.Instance.GetDisplay(id.ToString(), (ushort)EntityType.EntityType_Elf);
                AppMap.Instance.remove(display, true);
                // When Find fails it gives null, and List.Remove(null) just returns false, so
                // unknown ids are harmless.
                listElf.Remove(listElf.Find((ElfVo o) => { return o.Id == id; }));
                listWaitCreate.Remove(listWaitCreate.Find((ElfVo o) => { return o.Id == id; }));
            }
        }

        public void Start()
        {
            // Skipping the reset while running keeps the current spacing; after a Stop, the first
            // creation waits a full DELAY.
            if (isRunning)
            {
                return;
            }
            beginTime = Time.time;
            isRunning = true;
        }

        public void Stop()
        {
            isRunning = false;
        }

        public void Clear()
        {
            listWaitCreate.Clear();
            listElf.Clear();
        }

        public void execute()
        {
            if (!isRunning)
            {
                return;
            }
            float elapse = Time.time;
            if (elapse - beginTime < DELAY)
            {
                return;
            }
            // The timer resets even on an empty queue, so a newly added elf may wait up to DELAY
            // before it is created.
            beginTime = elapse;
            if (listWaitCreate.Count <= 0)
            {
                return;
            }
            ElfVo vo = listWaitCreate[0];
            listWaitCreate.RemoveAt(0);
            DisplayCreater.CreateElf(vo, true);
        }

        internal void SetData(ulong Id, List<ulong> robRoles, byte times)
        {
            // The same ElfVo object sits in both lists, so this update also reaches an elf still
            // waiting to be created.
            ElfVo vo = GetElfVo(Id);
            if (vo != null)
            {
                vo.robRoles = robRoles;
                vo.RobbedTimes = times;
            }
        }

        public ElfVo GetElfVo(ulong id)
        {
            ElfVo vo = listWaitCreate.Find((ElfVo o) => { return o.Id == id; });
            vo = vo ?? listElf.Find((ElfVo o) => { return o.Id == id; });
            return vo;
        }
    }
}

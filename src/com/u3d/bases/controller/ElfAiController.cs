/*
 * Only acts for the local player's own elf; other elves return at once. At most every 2 seconds it
 * sends the elf's position to the server if it changed. On the same timer it sends the elf toward
 * the hero with AutoRoad.
 */
using com.u3d.bases.display.character;
using UnityEngine;
using com.game;
using com.game.vo;
using com.game.module.map;
using Proto;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using com.game.autoroad;
using com.game.module.test;

namespace com.u3d.bases.controller
{
    class ElfAiController : AiControllerBase
    {
        private float timeInterval = 0;
        private float _curSyncTime = 0;
        private float sendx = 0;
        private float sendy = 0;
        private const float ELF_POSITION_SYNC_INTERVAL = 2f;
        public ActionControler ActionController;
        public ElfVo ElfVo;
        public bool Move = false;
        void Start()
        {
            if (ActionController != null)
            {
                // 1944 is half of Global.ROLE_RUN_SPEED (3888).
                ActionController.MoveSpeed = 1944;
            }
        }

        void Update()
        {
            if (ElfVo.Id != MeVo.instance.Id)
            {
                return;
            }
            timeInterval += Time.deltaTime;
            // timeInterval is never reset here, so this only skips frames until the first 0.01 s
            // has passed.
            if (timeInterval < 0.01f)
            {
                return;
            }
            if (Time.time >= _curSyncTime)
            {
                _curSyncTime = Time.time + ELF_POSITION_SYNC_INTERVAL;

                //发送主角位置给服务器
                ushort x = (ushort)(transform.position.x * 1.6070609f);
                ushort y = (ushort)(transform.position.z * 1.6070609f);
                // A point is sent only when it differs from the last one sent.
                if (sendx != x || sendy != y)
                {
                    com.game.module.test.Singleton<MapMode>.Instance.SendElfPoint(x, y);
                    sendx = x;
                    sendy = y;
                }

                // Any position difference starts a new moveTo toward the hero; Move records
                // whether the elf was sent moving on this tick.
                if (AppMap.Instance.me != null && transform.position != AppMap.Instance.me.GoBase.transform.position)
                {
                    Move = true;
                    AutoRoad.intance.moveTo(ActionController, AppMap.Instance.me.GoBase.transform.position, 1);
                } else {
                    Move = false;
                }
            }
        }

    }
}

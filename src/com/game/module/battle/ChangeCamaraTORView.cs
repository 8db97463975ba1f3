/*
 * Moves the camera's follow target from a dead player to a living teammate. RoleDead is the entry
 * point and acts only when the followed role died and another player is alive. If a teammate died,
 * the switch happens at once. If the local player died, a countdown starts that Update ticks once
 * per second before calling ChangeCameraTarget. ChangeCameraTarget keeps the local player while
 * alive and falls back to the player's own transform when no living teammate is found.
 */
using System;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game.module.battle
{
    class ChangeCamaraTORView : BaseView<ChangeCamaraTORView>
    {
        private UILabel labChange;

        /// <summary>
        /// Seconds left in the countdown; 0 means no countdown is running.
        /// </summary>
        private int time;

        public override string url
        {
            get { return "UI/Battle/ChangeCamaraTORView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            labChange = FindInChild<UILabel>("change");
            NGUITools.SetActive(labChange, false);
        }

        /// <summary>
        /// Time.time of the next countdown tick.
        /// </summary>
        private float changeTime;
        public override void Update()
        {
            if (Time.time > changeTime)
            {
                changeTime = Time.time + 1;
                // Trace from time 4: ticks show 3, 2, 1, and the fourth tick reaches 0, hides the
                // label and switches the camera.
                if (time > 0)
                {
                    time--;
                    NGUITools.SetActive(labChange, true);
                    labChange.text = time + LanguageManager.GetWord("TeamCopyTipsView_100");
                    if (time == 0)
                    {
                        NGUITools.SetActive(labChange, false);
                        ChangeCameraTarget();
                    }
                }
            }
        }

        void ChangeCameraTarget()
        {
            Transform target = AppMap.Instance.me.GoBase.transform;
            // The player's own transform is kept unless their HP is zero.
            if(MeVo.instance.CurHp == 0)
                target = GetTeammateTransform();
            if (target == null)
                target = AppMap.Instance.me.GoBase.transform;
            Singleton<MapControl>.Instance.MyCamera.MeTransform = target;
        }

        Transform GetTeammateTransform()
        {
            foreach (PlayerDisplay display in AppMap.Instance.playerList)
            {
                PlayerVo team = display.GetMeVoByType<PlayerVo>();
                // Returns the first other player in list order with positive HP.
                if (team.Id != MeVo.instance.Id && team.CurHp > 0u)
                    return display.GoBase.transform;
            }
            return null;
        }

        public void RoleDead(ulong roleId, Transform transform)
        {
            // Deaths of roles the camera is not following are ignored, as are deaths with no
            // living teammate to follow.
            if (Singleton<MapControl>.Instance.MyCamera.MeTransform != transform)
                return;
            if (GetTeammateTransform() == null)
                return;            
            if (roleId == MeVo.instance.Id)
            {
                time = 4;
                // Resetting changeTime makes the first countdown tick happen on the next Update.
                changeTime = 0;
            }else
            {
                ChangeCameraTarget();
            }
        }
    }
}

/*
 * Plays a separate cut scene of two role models once both have been passed to SetTargetA and
 * SetTargetB, in either order. It closes all views, hides the map, UI and model cameras, adds a
 * camera on this object that renders only the Mode layer, and places the models far from the map
 * facing each other. A coroutine then orbits the camera, shows fireworks and LoverNoticeView,
 * destroys the models, restores the game cameras, calls EffectFinish and destroys this object. It
 * starts guide 124 when the Guide_Love_Home flag is unset.
 */
using System.Collections;
using UnityEngine;
using com.game.module.test;
using Com.Game.Utils;
using com.game.module.Guide.GuideLogic;
using com.game.Public.LocalVar;
using com.game.module.effect;
using com.game.module.map;

namespace com.game.module.Love
{
    public class LoverSuccEffect : MonoBehaviour
    {
        public System.Action EffectFinish;
        public float CameraDis = 5;
        public float EndRotation = 165;
        public float RoleY = 1.5f;

        private float turnRotation = 0;
        private float lastTurnTime;

        Transform objA, objB;
        public void SetTargetA(Transform A)
        {
            objA = A;
            checkStart();
        }
        public void SetTargetB(Transform B)
        {
            objB = B;
            checkStart();
        }
        void checkStart()
        {
            if (objA == null || objB == null)
                return;
            HideGame();
            InitCamera();
            InitRolePos();
            StartCoroutine(ShowCameraArround());
        }

        private void HideGame()
        {
            ViewManager.CloseAllView(false);
            ShowGame(false);
        }

        Camera effectCamera;

        private void InitCamera()
        {
            effectCamera = NGUITools.AddMissingComponent<Camera>(gameObject);
            effectCamera.orthographic = false;
            effectCamera.backgroundColor = new Color(0, 0, 0);
            effectCamera.clearFlags = CameraClearFlags.Color;
            // Only Mode-layer objects are rendered; InitRolePos and the fireworks callback move
            // the models and effect onto that layer.
            effectCamera.cullingMask = 1 << LayerMask.NameToLayer("Mode");
        }
        /// <summary>
        /// 初始化两个角色位置、朝向等
        /// </summary>
        private void InitRolePos()
        {
            SetModeLayer(objA.gameObject);
            SetModeLayer(objB.gameObject);
            // objA is placed at (10000, 0, 10000); objB goes 2 units along +z to (10000, 0,
            // 10002), becomes objA's child and is turned 180 degrees so the two face each other.
            objA.position = new Vector3(10000, 0, 10000);
            objA.eulerAngles = Vector3.zero;

            objB.position = objA.position + new Vector3(Mathf.Sin(0) * 2, 0, Mathf.Cos(0) * 2);
            objB.parent = objA;
            objB.localScale = Vector3.one;
            objB.localRotation = Quaternion.AngleAxis(180, Vector3.up);
        }
        /// <summary>
        /// 让摄像机围绕角色进行旋转展示
        /// </summary>
        private IEnumerator ShowCameraArround()
        {
            effectCamera.fieldOfView = 70;
            while (true)
            {
                objA.eulerAngles = Vector3.zero;
                Vector3 pos = transform.position;

                // One unit along objA's forward is the midpoint between the models; raised by
                // RoleY, it becomes the look-at point.
                Vector3 centerPos = objA.position + objA.forward;
                centerPos.y += RoleY;
                float Radian = turnRotation / 180f * Mathf.PI;
                float cosVal = Mathf.Cos(Radian);
                float sinVal = Mathf.Sin(Radian);
                // The camera circles objA at radius CameraDis and height 2, one degree per frame.
                // With EndRotation 165 this runs 166 frames, because the loop breaks only when
                // turnRotation reaches 166.
                pos.x = objA.position.x + cosVal * CameraDis;
                pos.z = objA.position.z + sinVal * CameraDis;
                pos.y = 2;
                transform.position = pos;
                transform.LookAt(centerPos);

                // This uses the current field of view, so it narrows step by step: frame 0 gives
                // 70, and frame 1 gives 70 + (40 - 70) * 1/165, about 69.82.
                effectCamera.fieldOfView = 70 + ((40 - effectCamera.fieldOfView) * (turnRotation / EndRotation));

                turnRotation += 1;
                if (turnRotation > EndRotation)
                {
                    break;
                }
                yield return 0;
            }

            Vector3 FireworksCenter = objA.position;
            FireworksCenter.x += 2;
            EffectMgr.Instance.CreateMainEffect("20055", FireworksCenter, true, null, true, 0, 0, delegate(GameObject e)
            {
                SetModeLayer(e);
            });
            TweenFOV.Begin(gameObject, 3, 40);
            Singleton<LoverNoticeView>.Instance.OpenView();
            // After 3 seconds Hide starts the notice's fade. The 1.5 second wait makes OnRecover
            // run as the mask finishes fading in, and the later 1 second matches the view's
            // fade-out.
            yield return new WaitForSeconds(3f);

            Singleton<LoverNoticeView>.Instance.Hide();

            yield return new WaitForSeconds(1.5f);
            OnRecover();


            yield return new WaitForSeconds(1f);
            if (EffectFinish != null)
            {
                EffectFinish();
            }
            // Destroy takes effect at the end of the frame, so the guide check below still runs.
            Destroy(gameObject);
            if (!LocalVarManager.GetBool("Guide_Love_Home"))
            {
                LocalVarManager.SetBool("Guide_Love_Home", true);
                GuideManager.Instance.CurrentGuideType = 124;
                GuideBase guide = GuideManager.Instance.GetGuideLogic(124);
                guide.BeginGuide();
            }
        }

        private void OnRecover()
        {
            objB.parent = null;
            Destroy(objB.gameObject);
            objB = null;
            objA.parent = null;
            Destroy(objA.gameObject);
            objA = null;
            ShowGame(true);
        }

        private void ShowGame(bool val = true)
        {
            Singleton<MapControl>.Instance.MyCamera.gameObject.SetActive(val);
            ViewTree.uiCamera.gameObject.SetActive(val);
            ViewTree.modelCamera.gameObject.SetActive(val);
        }

        private void SetModeLayer(GameObject go, string layer = "Mode")
        {
            NGUITools.SetLayer(go, LayerMask.NameToLayer(layer));
        }

        [ContextMenu("OnReset")]
        public void OnReset()
        {
            turnRotation = 0;
            StartCoroutine(ShowCameraArround());
        }
    }
}

/*
 * Places the camera at a fixed offset from a focus point in each LateUpdate, which runs after
 * objects have moved for the frame. The focus is MeTransform, or, during a glide, a point moving
 * toward the tween target at 10 units per second. The offset is scaled by a zoom factor that eases
 * toward its target, and a shake adds random jitter on x and y while its time lasts.
 * StartMoveToPointTween, stopMove and toNormal switch between gliding and following.
 */
using System;
using UnityEngine;

namespace com.u3d.bases.controller.cameraController
{
    /// <summary>
    /// The map's camera: it follows MeTransform (the local player unless another target is set),
    /// can zoom, and can glide to a point and back. UiCamera draws the interface over it.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        public Camera MainCamera;
        public Camera UiCamera;
        public Transform MeTransform;
        /// <summary>The camera is gliding to a point.</summary>
        public bool IsRuning;

        /// <summary>
        /// At zoom 1 the camera sits 10 up and 10 back from the focus; a zoom of 2 doubles both
        /// distances.
        /// </summary>
        private Vector3 _offset = new Vector3(0, 10, -10);
        private float _zoom = 1f;
        private float _zoomTarget = 1f;
        private float _zoomSpeed;
        private float _shake;
        private float _shakeLeft;
        private Vector3 _tweenTarget;
        private Action _tweenEnd;

        public void ZoomCamera(float zoom, float time)
        {
            _zoomTarget = zoom;
            // The speed is chosen so the target is reached in the given time: going from 1 to 2 in
            // 0.5 s gives 2 per second. A time of 0 or less gives float.MaxValue, so the next
            // frame jumps straight to the target.
            _zoomSpeed = time > 0 ? Math.Abs(zoom - _zoom) / time : float.MaxValue;
        }

        public void Shake(float strength, float time)
        {
            _shake = strength;
            _shakeLeft = time;
        }

        public void StartMoveToPointTween(Vector3 point, Action end)
        {
            _tweenTarget = point;
            _tweenEnd = end;
            IsRuning = true;
        }

        public void stopMove()
        {
            IsRuning = false;
            _tweenEnd = null;
        }

        /// <summary>Back to following the target at the map's own zoom.</summary>
        public void toNormal()
        {
            stopMove();
            ZoomCamera(1f, 0.2f);
        }

        private void LateUpdate()
        {
            if (_zoom != _zoomTarget)
            {
                _zoom = Mathf.MoveTowards(_zoom, _zoomTarget, _zoomSpeed * Time.deltaTime);
            }
            Vector3 focus;
            if (IsRuning)
            {
                // Subtracting the scaled offset recovers the point the camera looks at now, so the
                // glide starts from the current view rather than from the player.
                focus = Vector3.MoveTowards(transform.position - _offset * _zoom, _tweenTarget, 10f * Time.deltaTime);
                // MoveTowards returns the target itself once it is within one step, so this exact
                // comparison does become true.
                if (focus == _tweenTarget)
                {
                    IsRuning = false;
                    Action end = _tweenEnd;
                    // Cleared before the call, so the callback can start a new glide without its
                    // own callback being wiped afterwards.
                    _tweenEnd = null;
                    if (end != null)
                    {
                        end();
                    }
                }
            }
            else if (MeTransform != null)
            {
                focus = MeTransform.position;
            }
            else
            {
                // With no glide and no target, the camera stays where it is and any shake waits.
                return;
            }
            transform.position = focus + _offset * _zoom;
            if (_shakeLeft > 0)
            {
                _shakeLeft -= Time.deltaTime;
                transform.position += new Vector3(UnityEngine.Random.Range(-_shake, _shake), UnityEngine.Random.Range(-_shake, _shake), 0);
            }
        }
    }
}

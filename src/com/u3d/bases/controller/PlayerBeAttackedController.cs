using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>A player's reaction to being hit; a blast can also push the player away.</summary>
    public class PlayerBeAttackedController : BeAttackedControllerBase
    {
        private Vector3 _pushFrom;
        private Vector3 _pushTo;
        private float _pushTime;
        private float _pushLeft;

        /// <summary>Pushes the player to pos over time seconds.</summary>
        public void MoveTo(float time, Vector3 pos)
        {
            _pushFrom = transform.position;
            _pushTo = pos;
            _pushTime = time;
            _pushLeft = time;
            if (time <= 0)
            {
                transform.position = pos;
            }
        }

        public override void Update()
        {
            base.Update();
            if (_pushLeft > 0)
            {
                _pushLeft = Mathf.Max(0, _pushLeft - Time.deltaTime);
                transform.position = Vector3.Lerp(_pushFrom, _pushTo, 1 - _pushLeft / _pushTime);
            }
        }
    }
}

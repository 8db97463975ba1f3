using com.u3d.bases.controller;
using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// What EffectMgr needs to make one effect: its bundle, where it goes, how long it lasts and whom
    /// to tell. Target set: the effect is placed on it (and follows it when IsFollow).
    /// </summary>
    public class Effect
    {
        public delegate void EffectCallback();
        public delegate void EffectCreateCallback(GameObject obj);

        public string Id;
        public string URL;
        public GameObject Target;
        public Vector3 BasePosition;
        public Vector3 Offset;
        public Vector3 EulerAngles;
        public float Zoom = 1f;
        /// <summary>Seconds before the effect is made.</summary>
        public float DelayTime;
        /// <summary>Seconds it plays; 0 takes its controller's action time.</summary>
        public float LastTime;
        public bool AutoDestroy = true;
        public bool NeedCache;
        public bool IsFollow;
        public bool IsLoop;
        /// <summary>Turns with the target's rotation (placed or followed).</summary>
        public bool NeedRotationForMain;
        public bool IsBullet;
        public float MaxTravelDistance;
        public SkillController SkillController;
        public EffectCreateCallback CreatedCallback;
        public EffectCallback PlayedCallback;
    }
}

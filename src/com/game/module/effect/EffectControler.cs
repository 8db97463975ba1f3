using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Sits on every effect EffectMgr makes: times one play, keeps a followed target's place, and
    /// tells the effect's PlayedCallback when a play ends. Nothing is drawn.
    /// </summary>
    public class EffectControler : MonoBehaviour
    {
        public Effect Effect;
        /// <summary>
        /// "startSize_startSpeed" of each particle system as the prefab has them, so that scaling
        /// starts from the prefab's values.
        /// </summary>
        public Dictionary<ParticleSystem, string> Particles;
        /// <summary>Seconds one play lasts, as set on the prefab.</summary>
        public float actionTime;
        private float startTime;
        private bool loop;
        private bool played;

        private void Awake()
        {
            Particles = new Dictionary<ParticleSystem, string>();
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
                Particles[ps] = ps.startSize + "_" + ps.startSpeed;
        }

        public float getActionTime()
        {
            return Effect != null && Effect.LastTime > 0 ? Effect.LastTime : actionTime;
        }

        /// <summary>A looping effect never ends by itself.</summary>
        public void SetLoop(bool loop)
        {
            this.loop = loop;
        }

        /// <summary>Shows the effect and starts its play again.</summary>
        public void Show()
        {
            gameObject.SetActive(true);
            Reset(false);
        }

        public void Reset(bool hide)
        {
            startTime = Time.time;
            played = false;
            if (hide)
                gameObject.SetActive(false);
        }

        private void Update()
        {
            if (Effect == null)
                return;
            if (Effect.IsFollow)
            {
                if (Effect.Target == null)
                {
                    Clear(true);
                    return;
                }
                EffectMgr.Place(transform, Effect);
            }
            if (played || loop || Time.time - startTime < getActionTime())
                return;
            played = true;
            if (Effect.PlayedCallback != null)
                Effect.PlayedCallback();
            if (Effect.AutoDestroy)
                Clear();
        }

        /// <summary>
        /// Ends the effect. One made with NeedCache goes back to EffectMgr for reuse unless destroy.
        /// </summary>
        public void Clear(bool destroy = false)
        {
            EffectMgr.Instance.Remove(this, destroy);
        }
    }
}

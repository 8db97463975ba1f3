/*
 * Makes the child particle systems of this object follow its world scale. Awake records each child
 * system's starting size and speed, including systems on inactive children. Update rounds the x
 * scale and, when the rounded value changes, rescales every recorded system from those stored
 * values and restarts it. SetVisible switches the recorded systems' game objects on or off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class GuardEffectControler : MonoBehaviour
    {
        /// <summary>
        /// Maps each system to its original start size and start speed, so every rescale multiplies
        /// the original values and scaling never compounds.
        /// </summary>
        public Dictionary<ParticleSystem, float[]> Particles = null;
        /// <summary>
        /// Starts at 0, so the first Update with a nonzero scale rescales and starts the systems.
        /// </summary>
        private float scale = 0;

        /// <summary>
        /// If SetVisible is called before Awake has filled Particles, only this flag is stored, and
        /// Awake then applies it.
        /// </summary>
        private bool visible = true;

        void Awake()
        {
            if (Particles == null)
            {
                Particles = new Dictionary<ParticleSystem, float[]>();
                ParticleSystem[] particles = this.GetComponentsInChildren<ParticleSystem>(true);
                foreach (ParticleSystem particle in particles)
                {
                    particle.Stop();
				    Particles.Add(particle, new float[] { particle.startSize, particle.startSpeed });
                    particle.gameObject.SetActive(visible);
                }
            }
        }

        void Update()
        {
            // Rounding to two decimals avoids restarts on tiny changes: 1.004 and 1.001 both give
            // 1.00. Only the x axis is read.
            float s = (float)Math.Round(transform.lossyScale.x, 2);
            if (this.scale != s)
            {
                this.scale = s;

                foreach (ParticleSystem item in Particles.Keys)
                {
                    item.Clear(true);
                    item.Stop();
                    item.startSize = Particles[item][0] * this.scale;
                    item.startSpeed = Particles[item][1] * this.scale;

                    item.Play();
                }
            }
        }

        public void SetVisible(bool val)
        {
            this.visible = val;
            if (Particles != null)
            {
                foreach (ParticleSystem item in Particles.Keys)
                {
                    item.gameObject.SetActive(visible);
                }
            }
        }

    }
}

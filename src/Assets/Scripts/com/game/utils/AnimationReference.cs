/*
 * Holds an inspector-set list of animation clips on a GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.utils
{
    public class AnimationReference : MonoBehaviour
    {
        /// <summary>
        /// 动作序列
        /// </summary>
        public List<AnimationClip> AnimationClips;

    }
}

/*
 * A component whose public methods checkDamanage, showEffect and ScaleCamera all have empty
 * bodies, so calling them does nothing. None of the code here reads the skillController or
 * thisTransform fields.
 */
using UnityEngine;
using com.game.module.fight.vo;
using com.game.module.effect;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.u3d.bases.display.character;
using com.u3d.bases.controller;
using com.game.module.fight.arpg;
using com.game.sound;

namespace com.u3d.bases.controller
{
    public class AnimationEventEmptyController : MonoBehaviour
    {
        public SkillController skillController;
        Transform thisTransform;

        /// <summary>
        /// 检查打击，逻辑模块回调用
        /// </summary>
        public void checkDamanage()
        {
        }

        public void showEffect()
        {
        }
        public void ScaleCamera()
        {
        }
    }

}

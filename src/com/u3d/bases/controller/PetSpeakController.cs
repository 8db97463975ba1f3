/*
 * An AI controller for pets whose Update is empty, so it adds no per-frame behaviour beyond
 * AiControllerBase.
 */
using UnityEngine;
using com.game.vo;
using com.game.data;
using com.game.manager;
using PCustomDataType;

using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using com.game.start;
using com.game;
using com.game.module.test;
using com.game.module.effect;
using com.game.sound;
namespace com.u3d.bases.controller
{
    public class PetSpeakController : AiControllerBase
    {
     
        void Update()
        {
        }

    }
}

/*
 * Monster variant of DeathController that adds nothing but a private speechPlaying flag.
 */
using Proto;
using UnityEngine;
using com.game.module.map;
using com.game;

namespace com.u3d.bases.controller
{
    public class MonsterDeathController : DeathController
    {
        private bool speechPlaying = false;

        public MonsterDeathController()
            : base()
        {
        }
    }
}

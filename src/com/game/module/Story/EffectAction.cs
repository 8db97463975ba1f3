/*
 * Reads an effect name and a map point when parsed, then creates the effect there when run. The
 * node's x and y become the world x and z, at height 0.
 */
using System;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>Plays the effect "@effect" at "@x"/"@y" of the map.</summary>
    public class EffectAction : BaseAction
    {
        private string effect;
        private float x;
        private float y;

        public override void ParseNode(XMLNode node)
        {
            effect = node.GetValue("@effect");
            x = Convert.ToSingle(node.GetValue("@x"));
            y = Convert.ToSingle(node.GetValue("@y"));
        }

        public override void Run()
        {
            com.game.module.effect.EffectMgr.Instance.CreateMainEffect(effect, new Vector3(x, 0, y));
        }
    }
}

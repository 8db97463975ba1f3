/*
 * Reads a strength and a duration from its node and, when run, shakes the map camera once with
 * them. With no camera, Run does nothing.
 */
using System;
using com.game.module.map;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    /// <summary>Shakes the map camera with "@strength" for "@time" seconds.</summary>
    public class CameraShockAction : BaseAction
    {
        private float strength;
        private float time;

        public override void ParseNode(XMLNode node)
        {
            strength = Convert.ToSingle(node.GetValue("@strength"));
            time = Convert.ToSingle(node.GetValue("@time"));
        }

        public override void Run()
        {
            if (Singleton<MapControl>.Instance.MyCamera != null)
            {
                Singleton<MapControl>.Instance.MyCamera.Shake(strength, time);
            }
        }
    }
}

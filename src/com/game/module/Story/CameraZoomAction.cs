/*
 * Reads a zoom target and a duration from its node and, when run, hands both to the map camera's
 * ZoomCamera. With no camera, Run does nothing.
 */
using System;
using com.game.module.map;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    /// <summary>Zooms the map camera to "@zoom" over "@time" seconds.</summary>
    public class CameraZoomAction : BaseAction
    {
        private float zoom;
        private float time;

        public override void ParseNode(XMLNode node)
        {
            zoom = Convert.ToSingle(node.GetValue("@zoom"));
            time = Convert.ToSingle(node.GetValue("@time"));
        }

        public override void Run()
        {
            if (Singleton<MapControl>.Instance.MyCamera != null)
            {
                Singleton<MapControl>.Instance.MyCamera.ZoomCamera(zoom, time);
            }
        }
    }
}

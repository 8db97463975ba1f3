using com.game.module.test;

namespace Com.Game.Module.Medal
{
    /// <summary>
    /// The medal's control. The protocol has no medal request or reply: the medal worn comes with
    /// the role (MeVo.medalID, from the map's role info), so there is nothing more to ask.
    /// </summary>
    public class MedalControl : BaseControl<MedalControl>
    {
        public void RequestMedalInfo()
        {
        }
    }
}

using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    /// <summary>Gold-hit activity data. No reply of this module exists in Proto, so it holds nothing yet.</summary>
    public class GoldHitMode : BaseMode<GoldHitMode>
    {
        /// <summary>Would ask the server for the tip state; no request of this module exists in Proto.</summary>
        public void StartTips()
        {
        }
    }
}

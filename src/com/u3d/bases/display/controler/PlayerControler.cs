using com.game.vo;

namespace com.u3d.bases.display.controler
{
    /// <summary>The controller of a player's display; its vo is a PlayerVo.</summary>
    public class PlayerControler : ActionControler
    {
        public PlayerVo MePlayerVo
        {
            get { return Me == null ? null : Me.GetMeVoByType<PlayerVo>(); }
        }
    }
}

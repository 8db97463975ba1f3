/*
 * Builds the PlayerVo that a statue is drawn from by copying the looks of a PKingFigure into a new
 * object.
 */
using com.game.data;
using com.game.manager;
using com.game.vo;
using PCustomDataType;

namespace com.u3d.bases.display.character
{
    /// <summary>The ruler's statue, drawn as the ruler's figure.</summary>
    public class KingDisplay : PlayerDisplay
    {
        public static PlayerVo GetPlayerVoByKingVO(PKingFigure king)
        {
            // Only these fields come from the figure; the rest keep PlayerVo's defaults.
            PlayerVo vo = new PlayerVo();
            vo.job = king.job;
            vo.Name = king.name;
            vo.vip = king.vip;
            vo.WeaponId = king.weapon;
            vo.WeaponStar = king.weaponStar;
            vo.fashionId = king.fashion;
            vo.WingId = king.wing;
            vo.WingStar = king.wingStar;
            vo.Refine = king.suitRefine;
            return vo;
        }
    }
}

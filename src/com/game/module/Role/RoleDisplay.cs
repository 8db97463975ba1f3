using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.vo;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// A player's figure shown in a view (not on the map): made from a job and the weapon,
    /// fashion and wing to wear, which can then be changed one at a time. modelControl gets the
    /// figure's base object each time its model has loaded.
    /// </summary>
    public class RoleDisplay : BaseDisplay
    {
        public ModelControl modelControl;
        /// <summary>The second weapon of jobs that hold two.</summary>
        public GameObject GoWeapon02;

        /// <summary>With a layer, the figure is drawn on the views' model layer.</summary>
        public void CreateRole(int job, uint weaponId, byte weaponStar, uint fashionId, byte fashionStar, uint wingId, byte wingStar, ModelControl callback, int layer = 0)
        {
            PlayerVo vo = new PlayerVo();
            vo.Type = DisplayType.PlayerModle;
            vo.job = (byte)job;
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.WeaponStar = weaponStar;
            vo.WeaponId = weaponId;
            vo.fashionId = fashionId;
            vo.FashionStar = fashionStar;
            vo.WingStar = wingStar;
            vo.WingId = wingId;
            modelControl = callback;
            vo.ModelLoadCallBack = display =>
            {
                if (layer > 0)
                {
                    NGUITools.SetLayer(GoBase, LayerMask.NameToLayer("Mode"));
                }
                if (modelControl != null)
                {
                    modelControl(GoBase);
                }
            };
            SetVo(vo);
        }

        public void ChangeFashion(uint fashionId)
        {
            Vo.fashionId = fashionId;
            CreateMode(Vo.ClothUrl);
        }

        public void ChangeWeapon(uint weaponId, byte star = 0)
        {
            Vo.WeaponStar = star;
            Vo.WeaponId = weaponId;
            CreateWeapon(Vo.weaponUrl, Vo.weaponEffectUrl);
        }

        public void ChangeWing(uint wingId, byte star = 0)
        {
            Vo.WingStar = star;
            Vo.WingId = wingId;
            CreateMode(Vo.ClothUrl);
        }
    }
}

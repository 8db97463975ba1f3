/*
 * Contract for weapon sub-views: refresh from a SysWeaponChangeVo, pop rules, refresh materials.
 */
using com.game.data;
namespace Assets.Scripts.com.game.module.Weapon
{
    public interface WeaponSubView
    {
        void updateInfo(SysWeaponChangeVo vo);
        void popRules();
        void updateMaterial();
    }
}

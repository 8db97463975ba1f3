/*
 * Turns a robot profile into a PlayerVo, reads a role's attribute by property id and formats it
 * for display, and checks whether an item's equipment entry fits the player's job.
 * GetAttrValueById is the shared lookup: RoleAttrFormat feeds its result into the formatting
 * overload, and it reads the same role vo types that ToPlayerVo fills. IsJobCanEquip depends on
 * MeVo.instance holding the current player's job.
 */
using Assets.Scripts.com.game.consts;
using com.game.vo;
using PCustomDataType;
using com.game.data;

// The part of VoUtils that reads the roles; it builds with the role vo's.
public static partial class VoUtils
{
    /// <summary>A player vo of a robot's profile, filled as GuardMode fills a teammate's.</summary>
    public static PlayerVo ToPlayerVo(this PRobot r)
    {
        PlayerVo vo = new PlayerVo();
        vo.Id = r.userid;
        vo.job = r.job;
        vo.Name = r.name;
        vo.sex = r.sex;
        vo.Level = r.lvl;
        vo.vip = r.vip;
        vo.WeaponId = r.weapon;
        vo.fashionId = r.fashion;
        vo.WingId = r.wing;
        vo.WeaponStar = r.weaponStar;
        // The robot's trump list is attached through TrumpLogic.AddOtherTrumpList, with this vo as
        // the target.
        Com.Game.Module.Trump.TrumpLogic.AddOtherTrumpList(vo, r.trumpList);
        vo.X = r.x;
        vo.Y = r.y;
        vo.SetSkillList(r.skills);
        vo.refineSkills = r.skillRefine;
        vo.setAttrByPBase(r.attr, true);
        // This is set after setAttrByPBase, so the vo always leaves with the robot's own
        // fightpoint, whatever the attribute step did.
        vo.FightPoint = r.fightpoint;
        return vo;
    }

    /// <summary>The role's attribute of a property id (PropertyConst), read as BaseRoleVo.SetAttrById writes it; 0 for others.</summary>
    public static ulong GetAttrValueById(BaseRoleVo vo, long id)
    {
        // The long id is cast to PropertyConst, and any id without a case below falls to default
        // and returns 0. So a 0 result cannot tell an unknown id from a zero attribute. Example:
        // (long)PropertyConst.crit returns vo.Crit.
        switch ((PropertyConst)id)
        {
            case PropertyConst.hp: return vo.Hp; case PropertyConst.mp: return vo.Mp; case PropertyConst.att_p_min: return vo.AttPMin;
            case PropertyConst.att_p_max: return vo.AttPMax; case PropertyConst.att_m_min: return vo.AttMMin; case PropertyConst.att_m_max: return vo.AttMMax;
            case PropertyConst.luck: return vo.Luck; case PropertyConst.def_p: return vo.DefP; case PropertyConst.def_m: return vo.DefM;
            // Dodge alone needs an explicit cast to ulong.
            case PropertyConst.def_re: return vo.DefRe; case PropertyConst.hit: return vo.Hit; case PropertyConst.dodge: return (ulong)vo.Dodge;
            case PropertyConst.crit: return vo.Crit; case PropertyConst.flex: return vo.Flex; case PropertyConst.mp_burning: return vo.MpBurn;
            case PropertyConst.mp_feedback: return vo.MpRecover; case PropertyConst.def_ignore: return vo.DefIgnore; case PropertyConst.cd_reduce_1: return vo.Skill1CdRe;
            case PropertyConst.cd_reduce_2: return vo.Skill2CdRe; case PropertyConst.cd_reduce_3: return vo.Skill3CdRe; case PropertyConst.cd_reduce_4: return vo.Skill4CdRe;
            case PropertyConst.revenge: return vo.Revenge; case PropertyConst.combo: return vo.Combo; case PropertyConst.hurt_re_p: return vo.HurtReP;
            case PropertyConst.hurt_re_m: return vo.HurtReM; case PropertyConst.hurt_re: return vo.HurtRe; case PropertyConst.hurt_add: return vo.HurtAddPer;
            case PropertyConst.hurt_add_p: return vo.HurtAddPerP; case PropertyConst.hurt_add_m: return vo.HurtAddPerM; case PropertyConst.hurt_p: return vo.HurtP;
            case PropertyConst.hurt_m: return vo.HurtM; case PropertyConst.hurt: return vo.Hurt; case PropertyConst.hurt_final: return vo.HurtFinal;
            case PropertyConst.speed: return vo.Speed; case PropertyConst.att_speed: return vo.AttSpeed; case PropertyConst.ratio_fire_wall: return vo.RatioFireWall;
            case PropertyConst.ratio_thunder: return vo.RatioThunder; case PropertyConst.ratio_ice_frost: return vo.RatioIceFrost; case PropertyConst.hurt_fire_wall: return vo.HurtFireWall;
            case PropertyConst.hurt_thunder: return vo.HurtThunder; case PropertyConst.hurt_ice_frost: return vo.HurtIceFrost; case PropertyConst.crit_hurt: return vo.CritHurt;
            case PropertyConst.def_vertigo: return vo.DefVertigo; case PropertyConst.def_fire_wall: return vo.DefFireWall; case PropertyConst.def_thunder: return vo.DefThunder;
            case PropertyConst.def_ice_frost: return vo.DefIceFrost;
            default: return 0;
        }
    }

    /// <summary>The role's attribute of that property as the attribute panels show it.</summary>
    public static string RoleAttrFormat(BaseRoleVo vo, PropertyConst type)
    {
        // The enum is widened to long for the lookup; the value and type then go to the
        // two-argument RoleAttrFormat for the text.
        return RoleAttrFormat(type, GetAttrValueById(vo, (long)type));
    }

    /// <summary>Whether the player's job may wear the equipment: one made for no job (0) or for his.</summary>
    public static bool IsJobCanEquip(PGoods goods)
    {
        // A null equipment entry gives false before job is read. Example: an entry with job 0
        // gives true for any player, while job 2 gives true only when MeVo.instance.job is 2.
        SysEquipVo vo = GetEquiptVo(goods);
        return vo != null && (vo.job == 0 || vo.job == MeVo.instance.job);
    }
}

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
        Com.Game.Module.Trump.TrumpLogic.AddOtherTrumpList(vo, r.trumpList);
        vo.X = r.x;
        vo.Y = r.y;
        vo.SetSkillList(r.skills);
        vo.refineSkills = r.skillRefine;
        vo.setAttrByPBase(r.attr, true);
        vo.FightPoint = r.fightpoint;
        return vo;
    }

    /// <summary>The role's attribute of a property id (PropertyConst), read as BaseRoleVo.SetAttrById writes it; 0 for others.</summary>
    public static ulong GetAttrValueById(BaseRoleVo vo, long id)
    {
        switch ((PropertyConst)id)
        {
            case PropertyConst.hp: return (ulong)vo.Hp; case PropertyConst.mp: return (ulong)vo.Mp; case PropertyConst.att_p_min: return (ulong)vo.AttPMin;
            case PropertyConst.att_p_max: return (ulong)vo.AttPMax; case PropertyConst.att_m_min: return (ulong)vo.AttMMin; case PropertyConst.att_m_max: return (ulong)vo.AttMMax;
            case PropertyConst.luck: return (ulong)vo.Luck; case PropertyConst.def_p: return (ulong)vo.DefP; case PropertyConst.def_m: return (ulong)vo.DefM;
            case PropertyConst.def_re: return (ulong)vo.DefRe; case PropertyConst.hit: return (ulong)vo.Hit; case PropertyConst.dodge: return (ulong)vo.Dodge;
            case PropertyConst.crit: return (ulong)vo.Crit; case PropertyConst.flex: return (ulong)vo.Flex; case PropertyConst.mp_burning: return (ulong)vo.MpBurn;
            case PropertyConst.mp_feedback: return (ulong)vo.MpRecover; case PropertyConst.def_ignore: return (ulong)vo.DefIgnore; case PropertyConst.cd_reduce_1: return (ulong)vo.Skill1CdRe;
            case PropertyConst.cd_reduce_2: return (ulong)vo.Skill2CdRe; case PropertyConst.cd_reduce_3: return (ulong)vo.Skill3CdRe; case PropertyConst.cd_reduce_4: return (ulong)vo.Skill4CdRe;
            case PropertyConst.revenge: return (ulong)vo.Revenge; case PropertyConst.combo: return (ulong)vo.Combo; case PropertyConst.hurt_re_p: return (ulong)vo.HurtReP;
            case PropertyConst.hurt_re_m: return (ulong)vo.HurtReM; case PropertyConst.hurt_re: return (ulong)vo.HurtRe; case PropertyConst.hurt_add: return (ulong)vo.HurtAddPer;
            case PropertyConst.hurt_add_p: return (ulong)vo.HurtAddPerP; case PropertyConst.hurt_add_m: return (ulong)vo.HurtAddPerM; case PropertyConst.hurt_p: return (ulong)vo.HurtP;
            case PropertyConst.hurt_m: return (ulong)vo.HurtM; case PropertyConst.hurt: return (ulong)vo.Hurt; case PropertyConst.hurt_final: return (ulong)vo.HurtFinal;
            case PropertyConst.speed: return (ulong)vo.Speed; case PropertyConst.att_speed: return (ulong)vo.AttSpeed; case PropertyConst.ratio_fire_wall: return (ulong)vo.RatioFireWall;
            case PropertyConst.ratio_thunder: return (ulong)vo.RatioThunder; case PropertyConst.ratio_ice_frost: return (ulong)vo.RatioIceFrost; case PropertyConst.hurt_fire_wall: return (ulong)vo.HurtFireWall;
            case PropertyConst.hurt_thunder: return (ulong)vo.HurtThunder; case PropertyConst.hurt_ice_frost: return (ulong)vo.HurtIceFrost; case PropertyConst.crit_hurt: return (ulong)vo.CritHurt;
            case PropertyConst.def_vertigo: return (ulong)vo.DefVertigo; case PropertyConst.def_fire_wall: return (ulong)vo.DefFireWall; case PropertyConst.def_thunder: return (ulong)vo.DefThunder;
            case PropertyConst.def_ice_frost: return (ulong)vo.DefIceFrost;
            default: return 0;
        }
    }

    /// <summary>The role's attribute of that property as the attribute panels show it.</summary>
    public static string RoleAttrFormat(BaseRoleVo vo, PropertyConst type)
    {
        return RoleAttrFormat(type, GetAttrValueById(vo, (long)type));
    }

    /// <summary>Whether the player's job may wear the equipment: one made for no job (0) or for his.</summary>
    public static bool IsJobCanEquip(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return vo != null && (vo.job == 0 || vo.job == MeVo.instance.job);
    }
}

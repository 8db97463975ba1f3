using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.utils;
using PCustomDataType;

/// <summary>
/// Texts and table rows for the game's value objects: attribute names and values, and the
/// equipment row of a goods.
/// </summary>
public static partial class VoUtils
{
    public static string GetRoleAttr(long attrId)
    {
        return PlayerConst.getPropertyNameById((PropertyConst)(int)attrId);
    }

    /// <summary>
    /// The attributes whose value is a rate in hundredths of a percent: the damage reductions and
    /// bonuses, the element rates, counter, combo, skill-damage and critical-damage rates.
    /// </summary>
    public static bool isPercentAttr(PropertyConst attr)
    {
        int id = (int)attr;
        return id >= 15 && id <= 21 || id >= 24 && id <= 29 || attr == PropertyConst.revenge || attr == PropertyConst.combo
            || attr == PropertyConst.skill_hurt_rate || attr == PropertyConst.crit_hurt || attr == PropertyConst.ratio_element;
    }

    /// <summary>A rate in hundredths of a percent: 1250 gives "12.5%".</summary>
    public static string GetAttrPercent(double value)
    {
        return (value / 100).ToString("0.##") + "%";
    }

    /// <summary>
    /// "name gap value": the name merges an attack's bounds with isMergeAtkName, title and value
    /// take the two text browns with withColor, and the value shows as a rate for a rate attribute
    /// or with isPercent.
    /// </summary>
    public static string RoleAttrFormat(PropertyConst type, double value, bool isMergeAtkName = false, bool withColor = true,
        bool isPercent = false, string gap = "：")
    {
        string name = PlayerConst.getPropertyNameById(type, isMergeAtkName) + gap;
        string valueText = isPercent || isPercentAttr(type) ? GetAttrPercent(value) : value.ToString();
        return withColor ? name.Color2Text() + valueText.Color1Text() : name + valueText;
    }

    public static string RoleAttrFormat1(int attrId, string value)
    {
        return GetRoleAttr(attrId) + "：" + value;
    }

    public static T GetPGoodsVo<T>(uint id) where T : class
    {
        return BaseDataMgr.instance.GetDataById<T>(id);
    }

    /// <summary>How a job attacks: the magic job (JobConst.magic) with magic, the others physically.</summary>
    public static AttType getAttType(int job) => job == (int)com.u3d.bases.JobConst.magic ? AttType.mag : AttType.phy;

    public static AttType getAttType(SysEquipVo equipVo) => getAttType(equipVo.job);

    public static SysEquipVo GetEquiptVo(PGoods goods)
    {
        return BaseDataMgr.instance.getEquipVo(goods.goodsId);
    }

    /// <summary>The equipment's name in its quality colour.</summary>
    public static string GetEquipNameShow(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return ColorUtils.GetEquipColor(vo.color, vo.name);
    }

    public static int GetGoodsSubType(uint goodsId)
    {
        return BaseDataMgr.instance.getGoodsVo(goodsId).subtype;
    }

    public static string GetMoneyType(int moneyType)
    {
        return StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)moneyType);
    }

    /// <summary>An attribute [id, value] or [id, kind, value] (the weapon's grades and refines), the name and value each in its format ("{0}") when one is given.</summary>
    public static string convertAttr(uint[] prop, string gap, string leftFormat = null, string rightFormat = null)
    {
        PropertyConst type = (PropertyConst)(int)prop[0];
        uint amount = prop[prop.Length - 1];
        string value = isPercentAttr(type) ? GetAttrPercent(amount) : amount.ToString();
        string name = GetRoleAttr(prop[0]);
        return (leftFormat == null ? name : string.Format(leftFormat, name)) + gap + (rightFormat == null ? value : string.Format(rightFormat, value));
    }

    /// <summary>An attribute pair [id, value] as RoleAttrFormat writes it.</summary>
    public static string GetAttrStr(uint[] attr, bool withColor)
    {
        return RoleAttrFormat((PropertyConst)(int)attr[0], attr[1], false, withColor);
    }

    /// <summary>A value by its kind: fixed (a rate attribute as a rate), a percent, or so much a level.</summary>
    public static string GetAttrValueStr(AttrAddType addType, double value, int level, PropertyConst type)
    {
        switch (addType)
        {
            case AttrAddType.Percent: return GetAttrPercent(value);
            case AttrAddType.RatioLv: return (value * level).ToString();
            default: return isPercentAttr(type) ? GetAttrPercent(value) : value.ToString();
        }
    }

    /// <summary>
    /// A buff of the whole world, not of a fight (the event buffs, from 110000, such as the
    /// newcomer's exp buff 110001); the server ends it itself.
    /// </summary>
    public static bool IsGlobalBuff(PBuff buff)
    {
        return buff.id >= 110000;
    }

    public static uint GetEquiptSkillID(PGoods goods)
    {
        return (uint)GetEquiptVo(goods).equip_skill;
    }

    /// <summary>The name of the currency a price is paid in.</summary>
    public static string GetName(SysPriceVo priceVo)
    {
        return GetMoneyType(priceVo.money);
    }
}

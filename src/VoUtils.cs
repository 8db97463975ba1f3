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
public static class VoUtils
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
        string text = isPercent || isPercentAttr(type) ? GetAttrPercent(value) : value.ToString();
        return withColor ? name.Color2Text() + text.Color1Text() : name + text;
    }

    public static string RoleAttrFormat1(int attrId, string value)
    {
        return GetRoleAttr(attrId) + "：" + value;
    }

    public static T GetPGoodsVo<T>(uint id) where T : class
    {
        return BaseDataMgr.instance.GetDataById<T>(id);
    }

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
}

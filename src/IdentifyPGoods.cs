/*
 * Extension methods on PGoods that decide identify eligibility. IsIdentify tests for existing
 * appraisal attributes, while the Can methods compare the equipment's configured goods_price
 * against fixed thresholds. Holy identification also needs a trans level of at least 5.
 */
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.consts;

static class IdentifyPGoods
{
    private const byte POTENTIAL = 22;
    private const byte POTENTIAL_2 = 26;
    private const byte POTENTIAL_HOLY = 26;
    private const byte TRANSLVL_HOLY = 5;

    public static bool IsIdentify(this PGoods pGoods)
    {
        if(pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
        {
            return false;
        }
        bool identify = false;
        if (pGoods != null && pGoods.equip[0].appraiseAttr.Count > 0)
        {
            identify = true;
        }
        return identify;
    }

    /// <summary>
    /// For example, goods_price 24 passes CanIdentify with its threshold of 22 but fails
    /// CanIdentifyMore with its threshold of 26.
    /// </summary>
    public static bool CanIdentify(this PGoods pGoods)
    {
        if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
            return false;
        SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
        return equip.goods_price >= POTENTIAL;
    }

    public static bool CanIdentifyMore(this PGoods pGoods)
    {
        if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
            return false;
        SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
        return equip.goods_price >= POTENTIAL_2;
    }

    public static bool CanIdentifyHoly(this PGoods pGoods)
    {
        if(pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
        {
            return false;
        }
        if(pGoods.equip[0].transLvl < TRANSLVL_HOLY)
        {
            return false;
        }
        SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
        return equip.goods_price >= POTENTIAL_HOLY;
    }

    /// <summary>
    /// True for eligible equipment that has no appraisal attributes yet; null gives false through
    /// CanIdentify.
    /// </summary>
    public static bool CanAndNotIdentify(this PGoods pGoods)
    {
        return pGoods.CanIdentify() && !pGoods.IsIdentify();
    }
}

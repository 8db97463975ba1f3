namespace com.game.consts
{
    /// <summary>
    /// Values are given explicitly, so stored or transmitted numbers stay fixed if members are
    /// reordered.
    /// </summary>
    public enum ItemType
    {
        BaseGoods  = 0,      //基本物品
        Equip      = 1,      //装备
        Trump      = 2,      //法宝
        PowerGoods = 3,      //天工-战力物品
        Wardrobe   = 4,      //衣橱（换装）
        Medal      = 5,      //勋章
        CompoundMaterial = 4, //SysItemVo.type of pieces (GoodsMode.GoodsType.Debris)
        StrangStone = 100001  //goods id of the strengthen stone (GoodsConst.STREN_GOODS_ID)
    }
}

/*
 * Same signature as UseGoods: a TianGongGoodsView plus an integer use count.
 */
using com.u3d.bases.consts;

namespace com.game.module.tiangong.view
{
    public  delegate void UseGoodsProess(TianGongGoodsView goodsView,int useNum);
}

/*
 * Callback that receives a TianGongGoodsView and the integer number of goods to use.
 */
using com.game.module.tiangong.view;
using com.u3d.bases.consts;

namespace com.game.module.tiangong.view
{
    public  delegate void UseGoods(TianGongGoodsView goodsView,int useNum);
}

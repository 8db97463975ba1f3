/*
 * Pairs a price record with a price value that defaults to zero.
 */
using com.game.data;
using UnityEngine;

public class PriceVO
{
    public uint price;
    public SysPriceVo vo;

    public PriceVO(SysPriceVo vo, uint price = 0) {
        this.vo = vo;
        this.price = price;
    }
}

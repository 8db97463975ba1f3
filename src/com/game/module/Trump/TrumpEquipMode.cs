/*
 * Keeps the client's list of pet equipment goods, merges goods updates into it and answers queries
 * about it. UpdateGoodsInfo changes PetEquipList, reports gained items to GetItemView and then
 * notifies listeners with UpdatePetEquip. GetPetEquipCount, GetPetEquipComposite and
 * CheckEquipTips read that list together with item and composite config from BaseDataMgr.
 * CheckEquipTips builds on GetPetEquipComposite, which in turn builds on GetPetEquipCount.
 */
using Com.Game.Module.Trump;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;

namespace Com.Game.Module.Trump
{
        class TrumpEquipMode : BaseMode<TrumpEquipMode>
        {
                /// <summary>
                /// Update code sent to listeners at the end of every UpdateGoodsInfo call.
                /// </summary>
                public const int UpdatePetEquip = 11;

                /// <summary>
                /// Each entry is one stack keyed by its id. Several stacks can share a goodsId, so
                /// counts per goodsId are summed.
                /// </summary>
                public List<PGoods> PetEquipList = new List<PGoods>();

                public TrumpEquipMode()
                {
                }

                public void UpdateGoodsInfo(List<PGoods> goodsInfo)
                {
                        
                       // Entries are matched by stack id, and a new id with count 0 is ignored. An
                       // existing id is removed, then reinserted at the same index if its new
                       // count is above 0, so list order is kept; a count of 0 deletes it.
                       foreach (PGoods goods in goodsInfo)
                        {
                                int ind = PetEquipList.FindIndex((gd) =>
                                {
                                        return gd.id == goods.id;
                                });
                                if (ind < 0)
                                {
                                        if (goods.count > 0)
                                        {
                                                PetEquipList.Add(goods);
                                                GetItemView.main.SetPGoods(goods);
                                        }
                                }
                                else
                                {
                                        PGoods pg = PetEquipList[ind];
                                        PetEquipList.RemoveAt(ind);
                                        if (goods.count > 0)   //变化为0删除物品
                                        {
                                                PetEquipList.Insert(ind, goods);
                                                // Gains are reported as a difference written into
                                                // the old object pg, which is already out of the
                                                // list: old 3 and new 5 shows 2. Decreases are not
                                                // shown.
                                                if (goods.count > pg.count)
                                                {
                                                        pg.count = (ushort)(goods.count - pg.count);
                                                         GetItemView.main.SetPGoods(pg);
                                                 }
                                        }
                                }                   
                        }
                        // The item view is opened and listeners are notified even when no entry
                        // changed.
                        GetItemView.main.OpenView();
                        DataUpdate(UpdatePetEquip);
                }


                public int GetPetEquipCount(uint goodsId)
                {
                    
                        int total = 0;
                        // Sums every stack with this goodsId; returns 0 when there are none.
                        List<PGoods> goods = PetEquipList.FindAll((pe) =>
                        {
                                return pe.goodsId == goodsId;
                        });
                        foreach (PGoods good in goods)
                        {
                                total += good.count;
                        }
                        return total;
                }

                public SysItemVo GetPetEquipComposite(uint goodsId, bool isInPag)
                {

                        // Composite relations map a material goodsId to the item it produces. An
                        // unknown material or a product missing from config gives null.
                        Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations();
                        SysItemVo vo = null;
                        if (!dic.ContainsKey(goodsId))
                        {

                                return null;
                        }

                        vo = BaseDataMgr.instance.GetDataById<SysItemVo>(dic[goodsId]);
                   
                        if (vo == null)
                        {
                                return null;
                        }
                        int count = GetPetEquipCount(goodsId);
                        // CheckEquipTips passes false for pieces the pet wears, which then count
                        // as one more. With 2 in the bag and 3 as the second integer parsed from
                        // vo.formula, count becomes 3 and the product is returned.
                        if (!isInPag)
                        {
                                count++;
                        }
                        if (count < StringUtils.GetArrayStringToInt(vo.formula)[1])
                        {
                                return null;
                        }
                        return vo;
                }

                public SysItemVo GetPetEquip(PTrump trump, int pos)
                {
                        // Returns the first worn item whose subtype equals pos; ids missing from
                        // item config are skipped.
                        foreach (uint goodsId in trump.equips)
                        {
                                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                                if (vo == null)
                                {
                                        continue;
                                }
                                if (vo.subtype == pos)
                                {
                                        return vo;
                                }
                        }
                        return null;
                }

                //判断精灵装备是否有可以替换的
                public Boolean CheckEquipTips(TrumpVo trump)
                {
                        if (trump == null)
                        {
                                return false;
                        }
                        List<uint> equips = trump.pTrump.equips;
                        // Slots are checked only when fewer than 4 pieces are worn. Each worn
                        // piece fills slot subtype - 1, so subtypes must lie in 1..4 or the array
                        // index throws.
                        if (equips.Count < 4)
                        {
                                SysItemVo[] vos = new SysItemVo[4];
                                foreach (uint goodsId in equips)
                                {
                                        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                                        if (vo != null)
                                        {
                                                vos[vo.subtype - 1] = vo;
                                        }
                                }
                                for (int i = 0; i < 4; i++)
                                {
                                        if (vos[i] == null)
                                        {
                                                foreach (PGoods gs in TrumpEquipMode.main.PetEquipList)
                                                {
                                                        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(gs.goodsId);
                                                        if (vo != null)
                                                        {
                                                                // A bag item fits an empty slot when its subtype
                                                                // matches and the pet's level is at least ten times
                                                                // the item's lvl, e.g. lvl 3 needs level 30.
                                                                if ((vo.subtype - 1 == i) && (trump.Level >= vo.lvl * 10))  //可以装上匹配的
                                                                {
                                                                        return true;
                                                                }
                                                        }
                                                }
                                        }
                                }

                        }
                        // Even with every slot filled, a worn piece that can be combined, counting
                        // itself as one, makes this return true.
                        foreach (uint goodsId in equips)
                        {
                                if (TrumpEquipMode.main.GetPetEquipComposite(goodsId, false) != null)//材料可以合成
                                {
                                        return true;
                                }
                        }
                        return false;
                }
 
        }
}

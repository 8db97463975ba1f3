/*
 * Holds the current spirit id and spirit points, which PrimordialSpiritControl feeds in. From the
 * spirit config table it derives a cached red-dot flag and a fight-point total. Each update marks
 * the flag dirty and raises DataUpdate with a code that tells listeners which value changed.
 */
using System;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.module.fight.vo;
using com.game.utils;
using Proto;
using Random = UnityEngine.Random;
using com.game.module.Role;
using com.game.Public.Message;
using com.game.data;
using com.game.consts;
using com.game;
using Com.Game.Module.Role;
using com.game.module.Contract;
using com.game.module.Alchemy.Medicine;
using Assets.Scripts.com.game.consts;

namespace com.game.module.PrimordialSpirit
{
    public class PrimordialSpiritModel : BaseMode<PrimordialSpiritModel>
    {
        public uint currentSpiritId { get; set; }

        public uint spiritPoint { get; set; }

        private bool _ShowTips = false;

        public readonly int UPDATE_SPIRIT_ID = 1;
        public readonly int UPDATE_SPIRIT_POINT = 2;
        
        /// <summary>
        /// Dirty flag for the cached _ShowTips. Both update methods set it, and the next read of
        /// ShowTips clears it.
        /// </summary>
        public bool NeedUpdateShowTips = true;

        public override bool ShowTips
        {
            get
            {
                // Checks the config entry after the current one: the dot shows when the points
                // reach its spirit_point. If that entry's need_item parses to any numbers, the
                // first is used as an item id, and the result is replaced by whether the bag holds
                // at least one. For example, 50 points against 40 gives true, but a bag without
                // that item turns it false.
                if (NeedUpdateShowTips)
                {
                    NeedUpdateShowTips = false;
                    _ShowTips = false;
                    SysSpiritVo sysSpiritVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>(currentSpiritId);
                    if (sysSpiritVo != null)
                    {
                        SysSpiritVo nextVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)sysSpiritVo.next);
                        if (nextVo != null)
                        {
                            _ShowTips = spiritPoint >= nextVo.spirit_point;

                            int[] req = StringUtils.GetStringToInt(nextVo.need_item);
                            if (req.Length > 0)
                            {
                                _ShowTips = (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)req[0]) > 0);
                            }
                        }
                    }
                }
                return _ShowTips;
            }
        }

        public bool RedPoint
        {
            get
            {
                return ShowTips || Singleton<ContractMode>.Instance.ShowTips || Singleton<MedicineMode>.Instance.ShowTips;
            }
        }

        public void updateSpiritId(uint spiritId)
        {
            NeedUpdateShowTips = true;
            currentSpiritId = spiritId;
            DataUpdate(UPDATE_SPIRIT_ID);
        }


        public void updateSpiritPoint(uint point)
        {
            spiritPoint = point;
            NeedUpdateShowTips = true;
            DataUpdate(UPDATE_SPIRIT_POINT);
        }

        public ulong GetFightPoint()
        {
            Dictionary<uint, object> data = BaseDataMgr.instance.GetDicByType<SysSpiritVo>();
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>() { { PropertyConst.hp, 0 }, { PropertyConst.att_min, 0 }, { PropertyConst.att_max, 0 }, { PropertyConst.hurt, 0 }, { PropertyConst.def_m, 0 }, { PropertyConst.def_p, 0 } };
            // Sums attr over entries with an id up to currentSpiritId. The first number, cast to
            // PropertyConst, must be one of the six seeded keys, and the second is added to it.
            // The break assumes entries come in ascending id order: with ids 1 to 3 and a current
            // id of 2, entries 1 and 2 are summed and entry 3 ends the loop.
            foreach (KeyValuePair<uint, object> kvp in data)
            {
                SysSpiritVo vo = kvp.Value as SysSpiritVo;

                if (vo != null && vo.id<=currentSpiritId)
                {
                    int[] attri = StringUtils.GetStringToInt(vo.attr);
                    if (attri.Length > 0)
                    {
                        dic[(PropertyConst)attri[0]] = dic[(PropertyConst)attri[0]] + attri[1];
                    }
                }else {
                    break;
                }
            }
            return GoodsConst.CalcFightPoint(dic, false);
        }
    }
}

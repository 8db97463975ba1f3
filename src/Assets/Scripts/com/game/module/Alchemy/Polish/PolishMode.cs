/*
 * Holds the equipment-refinement state of the current player and answers questions about it from
 * the refinery data tables. Setters such as updateOneEquipAttr, updateEquipPolishLvl and
 * UpdatePolish store what they receive in fields (selected position, attribute lists, level) and
 * then call DataUpdate with one of the UPDATE_CODE values so listeners can refresh. Query methods
 * read the worn equipment from RoleMode, the bag through GoodsMode and gold through MeVo to
 * compute refinement value ranges, accumulated bonuses and whether a slot can be refined. ShowTips
 * folds the per-slot check into one flag for the equipment-refinement red dot.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using PEquipPos = PCustomDataType.PEquipPos;

/// <summary> 淬炼升级界面交互模式类./ </summary>
//内容包括打造，淬炼，升级 三个功能模块
//右上角部分为淬炼的部分
namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>
    /// Shared through the BaseMode singleton Instance, so the fields below are the one copy read by
    /// every caller and listener.
    /// </summary>
    class PolishMode : BaseMode<PolishMode>
    {
        #region 参数

        /// <summary> 升级淬炼(打造)最大等级. </summary>
        public static readonly int PolishMaxLvl = BaseDataMgr.instance.GetDataListByType<SysRefineryVo>().Count;

        /// <summary> 淬炼UI提示. </summary>
        private bool _showTips;

        /// <summary>
        /// 是否自动购买
        /// </summary>
        public bool autoBuyPolishTips = true;

        /// <summary>
        /// 是否自动购买
        /// </summary>
        public bool autoBuyUPTips = true;

        /// <summary>
        /// 记录一键按钮状态
        /// </summary>
        public int autoSelectStar = 1;
        /// <summary>
        /// 淬炼升级界面打开后是否默认自动购买
        /// </summary>
        public bool autoBuyItem;

        /// <summary>
        /// 淬炼升级界面打开后是否自动弹出
        /// </summary>
        public bool autoShow;

        /// <summary> 更新单个装备数值. </summary>
        public readonly int UPDATE_CODE_1 = 1;

        /// <summary> 更新最大装备属性数量. </summary>
        public readonly int UPDATE_CODE_2 = 2;

        /// <summary> 更新淬炼等级. </summary>
        public readonly int UPDATE_CODE_3 = 3;

        /// <summary> 装备淬炼或融炼成功 </summary>
        public readonly int UPDATE_CODE_4 = 4;

        /// <summary> 装备淬炼或融炼失败 </summary>
        public readonly int UPDATE_CODE_5 = 5;

        /// <summary> 装备升级成功 </summary>
        public readonly int UPDATE_CODE_6 = 6;

        #endregion

        #region  公共方法

        /// <summary> 储存装备属性字典  </summary>
        public Dictionary<byte, List<uint>> equipAttrsDic = new Dictionary<byte, List<uint>>();
        /// <summary>
        /// Last level passed to updateEquipPolishLvl; pos records which slot it belongs to.
        /// </summary>
        public byte polishLvl = 1;

        /// <summary> 
        /// 更新每个护具属性. 
        /// @param equipPos 护具位置 左护腕146 右护腕147 战袍185  战靴184  
        /// @param attrs  
        public void updateOneEquipAttr(byte pos, List<uint> attrs)
        {
            // pos is set before DataUpdate so listeners that handle code 2 can read which slot
            // changed.
            this.pos = pos;
            // Replaces any earlier list for this slot rather than merging with it.
            equipAttrsDic[pos] = attrs;
            DataUpdate(UPDATE_CODE_2);
        }

        public void UpdatePolish(bool iserror)
        {
            // A failure raises code 5 and a success raises code 4; the method stores nothing, so
            // listeners must read any result data from elsewhere.
            if (iserror)
                DataUpdate(UPDATE_CODE_5);
            else
                DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateSmeltPolishUpgrade()
        {
            DataUpdate(UPDATE_CODE_6);
        }

        /// <summary> 更新淬炼等级. </summary>
        public void updateEquipPolishLvl(byte pos, byte _polishLvl)
        {
            this.pos = pos;
            polishLvl = _polishLvl;
            DataUpdate(UPDATE_CODE_3);
        }

        /// <summary> 获取提升属性. </summary>
        public Dictionary<PropertyConst, int> GetTargetProperty()
        {
            // The threshold is the sum of refinement levels over every common-equipment slot, not
            // the level of any single slot.
            uint PolishLvlTotal = (uint)GetPolishLvTotal();
            var targetProperties = new Dictionary<PropertyConst, int>();
            var polishTargets = BaseDataMgr.instance.GetDataListByType<SysEquipPolishTargetVo>();
            // Every target row whose id is at or below the total contributes, and att[0] is the
            // property and att[1] the amount, so bonuses for the same property add up. Example:
            // total 10, rows id 5 [1,100], id 10 [1,50] and id 12 [1,80] give {1: 150}, and id 12
            // is skipped.
            foreach (var poliish in polishTargets)
            {
                //查看小于已得淬炼加成的淬炼加成条目
                if (poliish.id <= PolishLvlTotal)
                {
                    //如果已有相同属性的累加，没有则存入
                    if (targetProperties.ContainsKey((PropertyConst)poliish.att[0]))
                    {
                        targetProperties[(PropertyConst)poliish.att[0]] += (int)poliish.att[1];
                    }
                    else
                    {
                        targetProperties[(PropertyConst)poliish.att[0]] = (int)poliish.att[1];
                    }
                }
            }
            return targetProperties;
        }

        /// <summary> 获取功能区域淬炼总级数. </summary>
        public int GetPolishLvTotal()
        {
            List<PEquipPos> equipPos = RoleMode.Instance.equipPos;
            int total = 0;
            foreach (var pos in equipPos)
            {
                // Slots that GoodsConst does not class as common equipment add nothing to the
                // total.
                if (!GoodsConst.IsCommonEquip(pos.pos))
                {
                    continue;
                }
                total += pos.polishLvl;
            }
            return total;
        }

        /// <summary> 获取淬炼可淬炼最大属性范围. </summary>
        /// <param name="lvl"> 淬炼等级. </param>
        public uint[] getPolishRange(uint lvl, byte pos)
        {
            // The level row's section text is split on commas, with element 0 as the base minimum
            // and element 1 as the base maximum.
            var min = uint.Parse(StringUtils.GetValueListFromString(BaseDataMgr.instance.GetDataById<SysRefineryVo>(lvl).section, ',')[0]);
            var max = uint.Parse(StringUtils.GetValueListFromString(BaseDataMgr.instance.GetDataById<SysRefineryVo>(lvl).section, ',')[1]);
            //计算  value*比例
            return new uint[] { min * Convert.ToUInt32(getPlishAttrArray(pos)[1]), max * Convert.ToUInt32(getPlishAttrArray(pos)[1]) };
        }

        /// <summary> 获取淬炼区 某个装备某部位 的属性比值. </summary>
        public int[] getPlishAttrArray(byte pos)
        {
            var refineryData = BaseDataMgr.instance.GetDataById<SysRefineryAttVo>(pos);
            string refinery = refineryData.refinery;
            return StringUtils.GetArrayStringToInt(refinery);
        }

        /// <summary> 判断某个装备部位淬炼属性是否已经是圣品属性. </summary>
        private bool checkIsShengPin(PEquipPos equipPos)
        {
            // A slot with no attributes is never counted as maxed.
            if (equipPos.attrs.Count <= 0)
            {
                return false;
            }
            uint max = PolishMode.Instance.getPolishRange(equipPos.polishLvl, equipPos.pos)[1];
            // Only the first three attributes at most are checked, and each must reach the top of
            // the range for this level and slot; one below it gives false.
            for (int i = 0, max_i = equipPos.attrs.Count >= 3 ? 3 : equipPos.attrs.Count; i < max_i; i++)
            {
                if (equipPos.attrs[i] < max)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary> 检查该部位淬炼是否能淬炼或者融炼. </summary>
        /// <returns> 是否可以操作. </returns>
        public bool checkEquipIsCanPolish(PEquipPos equipPos)
        {
            if (equipPos == null)
            {
                return false;
            }
            var equipPosData = BaseDataMgr.instance.GetDataById<SysRefineryVo>(equipPos.polishLvl);
            if (equipPosData == null)
            {
                return false;
            }
            // A slot already at or above the table's row count cannot go further, even if a row
            // exists for its level.
            if (equipPos.polishLvl >= PolishMaxLvl)
            {
                return false;
            }
            // A maxed slot is charged the upgrade cost (goods_up, gold_up); otherwise the refine
            // cost (goods_re, gold_re) applies. In both, element 0 of the goods string is the item
            // id and element 1 the count needed.
            if (checkIsShengPin(equipPos))
            {
                uint NeedGoodsId = Convert.ToUInt32(StringUtils.GetStringToInt(equipPosData.goods_up)[0]);
                int NeedGoodsNum = StringUtils.GetStringToInt(equipPosData.goods_up)[1];
                int hasGoodsNum = GoodsMode.Instance.getGoodsCountInBag(NeedGoodsId);
                // The item count and the gold must both cover the cost; if either falls short,
                // control reaches the final false.
                if (MeVo.instance.gold >= (ulong)equipPosData.gold_up && hasGoodsNum >= NeedGoodsNum)
                {
                    return true;
                }
            }
            else
            {
                uint NeedGoodsId = Convert.ToUInt32(StringUtils.GetStringToInt(equipPosData.goods_re)[0]);
                int NeedGoodsNum = StringUtils.GetStringToInt(equipPosData.goods_re)[1];
                int hasGoodsNum = GoodsMode.Instance.getGoodsCountInBag(NeedGoodsId);
                if (hasGoodsNum >= NeedGoodsNum && MeVo.instance.gold >= (ulong)equipPosData.gold_re)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary> 储存淬炼面板选择装备. </summary>
        public byte pos;

        public int polishIndex;

        #endregion

        #region 装备淬炼红点

        public override bool ShowTips
        {
            get
            {
                //查看身上的装备
                var equipPos = RoleMode.Instance.equipPos;
                // The flag is cleared and recomputed on each read, so a value stored through the
                // setter does not survive the next get.
                _showTips = false;
                foreach (var equip in equipPos)
                {
                    if (checkEquipIsCanPolish(equip))
                    {
                        _showTips = true;
                        break;
                    }
                }
                // Even when a slot can be refined, the dot shows only if OpenLevelLimitManager
                // reports feature 54 as open.
                return _showTips && OpenLevelLimitManager.CheckOpenState(54, false);
            }
            set { _showTips = value; }
        }

        #endregion
    }
}

/*
 * Holds refine state and turns config rows into refine numbers. SysPurify rows are looked up by
 * star for chance, bonus, gold and item cost; SysExtractionVo rows are looked up by extraction
 * level. A missing row gives 0, or a default cost pair for items. getPercent decides which table
 * supplies an equipment's bonus percentage, and GetEquipRefineAdd combines it with
 * StrengthenMode's strengthen value to preview the gain of the next step. RefineControl fills
 * ListAddRate and raises RefineUpdate; UpdateAddRateList raises UPDATE_ADD_RATE.
 */
using System;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.game.data;
using com.game.manager;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineMode : BaseMode<RefineMode>
    {
        /// <summary>
        /// Event code raised by UpdateAddRateList; RefineUpdate is raised by RefineControl after
        /// refine and extraction replies.
        /// </summary>
        public byte UPDATE_ADD_RATE = 1;         //更新暴击率列表
        public const int RefineUpdate = 100; //发送提炼协议
        public bool AutoBuyItem = false;
        public bool AutoBuyTips = true;
        /// <summary>
        /// Null until the first crit-rate reply; each entry keys an equipment slot to its rate, and
        /// RefineControl adds or overwrites entries after each successful refine.
        /// </summary>
        public List<PKeyValue> ListAddRate;

        /// <summary>
        /// Cycle length: a refine star that is a multiple of 12 is where getPercent may switch to
        /// the extraction table.
        /// </summary>
        public const int MAX_STAR_SHOW_NUM = 12;
        /// <summary>
        /// 获取成功率
        /// </summary>
        /// <param name="star">装备星级</param>
        /// <returns>成功率</returns>
        public int GetRate(UInt32 star)
        {
            // Zero when no SysPurify row exists for the star.
            int rate = 0;
            SysPurify vo = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (vo != null)
            {
                rate = vo.chance;
            }
            return rate;
        }
        /// <summary>
        /// 获取属性加成
        /// </summary>
        /// <param name="star">装备星级</param>
        /// <returns>属性加成</returns>
        public int GetAttrAdd(UInt32 star)
        {
            int rate = 0;
            SysPurify vo = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (vo != null)
            {
                rate = vo.effect;
            }
            return rate;
        }

        /// <summary>
        /// 获取属性加成
        /// </summary>
        /// <param name="star">装备提取等级</param>
        /// <returns>获取属性加成</returns>
        public int GetExtractionAdd(UInt32 star)
        {
            int rate = 0;
            // The extraction level is used directly as the config row id.
            SysExtractionVo vo = BaseDataMgr.instance.GetDataById<SysExtractionVo>(star);
            if (vo != null)
            {
                rate = vo.effect;
            }
            return rate;
        }

        /// <summary>
        /// 获取属性加成
        /// </summary>
        /// <param name="equipPos">装备信息</param>
        /// <returns>获取属性加成</returns>
        public int GetAttrAddByPGoods(PCustomDataType.PEquipPos equipPos)
        {
            // A null slot contributes no bonus.
            if (equipPos == null)
            {
                return 0;
            }
            byte refine = equipPos.refine;
            byte extractLvl = equipPos.extractLvl;
            return getPercent(refine, extractLvl);
        }

        /// <summary>
        /// Traced: refine 5 gives GetAttrAdd(5); refine 12 with extraction 3 gives
        /// GetExtractionAdd(3) since 3 &gt; 0; refine 12 with extraction 0 gives GetAttrAdd(12);
        /// refine 24 with extraction 5 gives GetAttrAdd(24) since 5 &gt; 12 fails.
        /// </summary>
        public int getPercent(byte refine, byte extractLvl)
        {
            if (refine % RefineMode.MAX_STAR_SHOW_NUM != 0)
            {
                return Singleton<RefineMode>.Instance.GetAttrAdd(refine);
            }
            else
            {
                // The subtraction is done in int, so refine 0 gives -12 and any extraction level
                // takes the extraction branch.
                if (extractLvl > refine - RefineMode.MAX_STAR_SHOW_NUM)
                {
                    return Singleton<RefineMode>.Instance.GetExtractionAdd(extractLvl);
                }
                else
                {
                    return Singleton<RefineMode>.Instance.GetAttrAdd(refine);
                }
            }
        }

        /// <summary>
        /// 获取装备提炼+n属性加成：计算公式=(强化属性值*下一级装备提炼属性百分比－强化属性值*当前装备提炼属性百分比)
        /// </summary>
        /// <param name="pGoods">装备信息</param>
        /// <returns>加成数值</returns>
        public int GetEquipRefineAdd(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos equipPos)
        {
            // Picks the next step: refine not a multiple of 12, or 0, goes to refine + 1 (5 to 6,
            // 0 to 1). At a multiple of 12, a nonzero extraction level that is a multiple of 12
            // also raises refine (12/12 to 13/12). Otherwise the extraction level goes up (12/0 to
            // 12/1).
            int strenProperty = Singleton<StrengthenMode>.Instance.GetStrenProperty(pGoods, equipPos);
            byte refine = equipPos.refine;
            byte extractLvl = equipPos.extractLvl;

            byte tempRefine = refine;
            byte tempExtractLvl = extractLvl;

            if (refine % RefineMode.MAX_STAR_SHOW_NUM != 0 || refine == 0)
            {
                tempRefine = (byte)(refine + 1);
            }
            else
            {
                if (extractLvl % RefineMode.MAX_STAR_SHOW_NUM == 0 && extractLvl != 0)
                {
                    tempRefine = (byte)(refine + 1);
                }
                else
                {
                    tempExtractLvl = (byte)(extractLvl + 1);
                }
            }
            // Gain is the difference of two percentages of the same strengthen value, rounded
            // once, e.g. 200 × 15 × 0.01 − 200 × 10 × 0.01 = 10.
            strenProperty = (int)System.Math.Round(strenProperty * getPercent(tempRefine, tempExtractLvl) * 0.01 - strenProperty * getPercent(refine, extractLvl) * 0.01);

            return strenProperty;
        }
        /// <summary>
        /// 获取装备强化属性战斗力
        /// </summary>
        /// <param name="pGoods">装备信息</param>
        /// <returns>加成数值</returns>
        public double GetEquipStrenPowerAdd(PCustomDataType.PGoods pGoods)
        {
            double a = 0;
            return a;
        }
        /// <summary>
        /// 获取花费金钱
        /// </summary>
        /// <param name="star">装备星级</param>
        /// <returns>获取花费金钱</returns>
        public int GetCostMoney(UInt32 star)
        {
            // Zero gold when no SysPurify row exists for the star.
            int money = 0;
            SysPurify vo = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (vo != null)
            {
                money = vo.gold;
            }
            return money;
        }
        /// <summary>
        /// 获取物品消耗
        /// </summary>
        /// <param name="star">装备星级</param>
        /// <returns>物品消耗</returns>
        public UInt32[] GetItemCost(UInt32 star)
        {
            SysPurify vo = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (vo == null)
            {
                // Fallback cost pair when the star has no config row; the second element is 0.
                return new UInt32[] { 100066, 0 };
            }
            else
            {
                return vo.goods_re;
            }
        }

        /*<summary>
        更新暴击率列表
        <summary>*/
        internal void UpdateAddRateList(List<PKeyValue> list)
        {
            // The list object is kept as given, so later upserts by RefineControl change this same
            // list before listeners are notified again.
            ListAddRate = list;
            DataUpdate(UPDATE_ADD_RATE);
        }
    }
}

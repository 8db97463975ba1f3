/*
 * Works out equipment strengthening figures from the config tables held by BaseDataMgr: power and
 * property bonuses, success rate, silver and material costs, and target bonuses earned by summed
 * slot levels. Most methods load the item's SysEquipVo by goodsId, parse one of its string columns
 * into an int array with StringUtils.GetStringToInt, and index it by the slot's stren, grade or
 * pos. IsUp marks a slot whose stren has reached its grade threshold; GetRate and GetEquipStrenAdd
 * then switch from per-level values to breakthrough values. OnStren passes a strengthen result to
 * listeners under UPDATE_STREN.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.vo;
using System;
using com.game.cmd;
using Assets.Scripts.com.game.consts;


namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    class StrengthenMode : BaseMode<StrengthenMode>
    {
        /// <summary>
        /// GetRate returns this same value as its rate when IsUp holds, so a caller seeing it knows
        /// the slot needs a grade-up rather than a normal strengthen.
        /// </summary>
        public const int UPDATE_SHOW_TIPS = 10000;
        public const int UPDATE_STREN = 10001;

        public bool AutoBuyTips = true;
        public bool AutoBuyItem = false;

        public void OnStren(bool isOk)
        {
            // The success flag travels as the parameter of the UPDATE_STREN notification.
            DataUpdateWithParam(UPDATE_STREN, isOk);
        }

        //装备强化值加成
        public double GetEquipStrenPowerAdd(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos equipPos)
        {
            double add = 0;
            // Either the breakthrough value or the per-level value, depending on IsUp.
            int strenAdd = this.GetEquipStrenAdd(pGoods, equipPos);

            var baseVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);

            // The first number of stren_type selects the property; any type not listed leaves add
            // at 0.
            switch ((PropertyConst)StringUtils.GetStringToInt(baseVo.stren_type)[0])
            {
                case PropertyConst.hp:
                    //兵力类型
                    add = Math.Round(strenAdd * 0.2);
                    break;
                case PropertyConst.def_p:
                case PropertyConst.def_m:
                    //战防，策防
                    add = strenAdd;
                    break;
                case PropertyConst.att_p_max:
                case PropertyConst.att_m_max:
                    //物攻，策攻
                    add = (strenAdd + (strenAdd * 0.1 * MeVo.instance.Luck)) * 0.5;//攻击类型,强化加成+幸运对攻击的影响
                    break;
            }
            return add;
        }

        //道具强化显示的物攻或者策攻数值
        public int GetStrenProperty(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos equipPos)
        {
            int propertyValue = 0;

            PCustomDataType.PEquip pEquip = pGoods.equip[0];
            SysEquipVo baseVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);

            propertyValue = getStrenValue(baseVo);
            // The cast to byte keeps only the low eight bits of grade.
            int stren = (byte)equipPos.grade;
            int streSum = 0;
            // Each completed grade i adds (i + 1) * 10, so grade 2 adds 10 + 20 = 30; with stren 5
            // the sum is 35, and a per-level value of 8 gives 280.
            for (int i = 0; i < stren; i++)
            {
                streSum += (i + 1) * 10;
            }
            streSum += equipPos.stren;

            propertyValue *= streSum;

            //advanced_att升阶加成
            int[] att = StringUtils.GetStringToInt(baseVo.advanced_att);

            // Only the first grade entries of advanced_att are added, capped at the array length;
            // with {50, 80, 120} and grade 2 this adds 130.
            int len = stren < att.Length ? stren : att.Length;
            for (int i = 0; i < len; i++)
            {
                propertyValue += att[i];
            }
            return propertyValue;
        }

        //装备强化属性加成
        public int GetEquipStrenAdd(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos equipPos)
        {
            var baseVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            int strenAdd = 0;
            if (IsUp(equipPos))
            {
                //强化突破阶段
                int[] att = StringUtils.GetStringToInt(baseVo.advanced_att);
                int grade = equipPos.grade;
                // A grade past the end of advanced_att leaves the bonus at 0.
                if (att.Length > grade)
                {
                    // Index grade is the entry right after the ones GetStrenProperty has already
                    // summed for this grade.
                    strenAdd = att[grade];
                }
            }
            else
            {
                //强化增加属性
                strenAdd = getStrenValue(baseVo);
            }
            return strenAdd;
        }

        //强化属性加成值
        private int getStrenValue(SysEquipVo vo)
        {
            int n = 0;
            // Reads element 1 of the chosen property's column; a type not listed returns 0.
            switch ((PropertyConst)StringUtils.GetStringToInt(vo.stren_type)[0])
            {
                case PropertyConst.hp:
                    n = StringUtils.GetStringToInt(vo.hp)[1];
                    break;
                case PropertyConst.def_m:
                    n = StringUtils.GetStringToInt(vo.def_m)[1];
                    break;
                case PropertyConst.def_p:
                    n = StringUtils.GetStringToInt(vo.def_p)[1];
                    break;
                case PropertyConst.att_p_max:
                    n = StringUtils.GetStringToInt(vo.att_p_max)[1];
                    break;
                case PropertyConst.att_m_max:
                    n = StringUtils.GetStringToInt(vo.att_m_max)[1];
                    break;
            }
            return n;
        }



        //是否需要强化等级提升

        public bool IsUp(PCustomDataType.PEquipPos equipPos)
        {
            bool isUp = false;
            // Example: at grade 1 the threshold is 20, so stren 20 or more needs a grade-up before
            // strengthening continues.
            if (equipPos.stren >= (equipPos.grade+1 )* 10)
            {
                isUp = true;
            }

            return isUp;
        }


        //当前强化的成功率
        public int GetRate(PCustomDataType.PEquipPos equipPos)
        {
            int rate = 0;
            if (IsUp(equipPos))
            {
                rate = UPDATE_SHOW_TIPS;
            }
            else if (!IsStrenMax(equipPos.stren))
            {
                // The row for the next level, stren + 1, gives the success value; a slot already
                // at the table cap and not at a threshold gets 0.
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)equipPos.stren + 1);
                rate = vo.success;
            }
            return rate;
        }

        public bool IsStrenMax(ushort stren)
        {
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysStrenthVo>();
            // The cap is the number of SysStrenthVo rows, which callers look up by id stren + 1.
            return stren >= dic.Count;
        }

        //当前是否已达强化上限
        public bool isCurStrenMax(ushort stren)
        {
            // The player's level also caps strengthening at twice the level, so level 15 stops at
            // 30.
            return stren >= MeVo.instance.Level * 2 || IsStrenMax(stren);
        }

        //升阶消耗材料
        public int GetUpCost(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos equipPos)
        {
            int upCost = 0;
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            int[] att = StringUtils.GetStringToInt(vo.material);
            int grade = equipPos.grade;
            // The material column is indexed by the current grade; a grade past its end costs 0.
            if (att.Length > grade)
            {
                upCost = att[grade];
            }

            return upCost;
        }
        public Dictionary<PropertyConst, long> GetTargetProperty()
        {
            // Total grade over the counted slots decides which target rows apply.
            int lvl = this.GetStrengthLvTotal();
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();
            List<SysEquipStrTargetVo> targets = BaseDataMgr.instance.GetDataListByType<SysEquipStrTargetVo>();
            foreach (SysEquipStrTargetVo vo in targets)
            {
                // Every row whose id is at or below the total adds to the bonus; att[0] is the
                // property and att[1] its amount, and rows sharing a property are summed.
                if ((long)vo.id <= lvl)
                {
                    if (dic.ContainsKey((PropertyConst)vo.att[0]))
                    {
                        dic[(PropertyConst)vo.att[0]] += vo.att[1];
                    }
                    else
                    {
                        dic[(PropertyConst)vo.att[0]] = vo.att[1];
                    }
                }
            }
            return dic;

        }

        public Dictionary<PropertyConst, int> GetTrainProperty()
        {
            // Same accumulation as GetTargetProperty, driven by total training level and with
            // amounts cast to int.
            int lvl = this.GetTrainLvTotal();
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            List<SysEquipGrowTargetVo> targets = BaseDataMgr.instance.GetDataListByType<SysEquipGrowTargetVo>();
            foreach (SysEquipGrowTargetVo vo in targets)
            {
                if ((long)vo.id <= lvl)
                {
                    if (dic.ContainsKey((PropertyConst)vo.att[0]))
                    {
                        dic[(PropertyConst)vo.att[0]] += (int)vo.att[1];
                    }
                    else
                    {
                        dic[(PropertyConst)vo.att[0]] = (int)vo.att[1];
                    }
                }
            }
            return dic;
        }

        //强化消耗银币
        public int GetStrenGoldCost(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos equipPos)
        {
            int rate = 0;
            ushort stren = equipPos.stren;
            if (!IsStrenMax(stren))
            {
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)stren + 1);
                // The silver column holds one entry per slot, indexed by pos - 1, so slot 1 reads
                // the first entry; at the cap the cost is 0.
                rate = StringUtils.GetStringToInt(vo.silver)[pGoods.pos-1];
            }
            return rate;
        }
        //强化消耗材料
        public int GetStrenItemCost(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos equipPos)
        {
            int rate = 0;
            ushort stren = equipPos.stren;
            if (!IsStrenMax(stren))
            {
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)stren + 1);
                // Same lookup as GetStrenGoldCost, reading the solid column for the material
                // count.
                rate = StringUtils.GetStringToInt(vo.solid)[pGoods.pos-1];
            }
            return rate;
        }        
        internal int GetStrengthLvTotal()
        {
            List<PCustomDataType.PEquipPos> eps = Singleton<RoleMode>.Instance.equipPos;
            int gradeTotal = 0;
            foreach (PCustomDataType.PEquipPos each in eps)
            {
                // Only slots that GoodsConst.IsCommonEquip accepts count toward the total.
                if (!GoodsConst.IsCommonEquip(each.pos))
                {
                    continue;
                }
                // Grade is summed here, not stren.
                gradeTotal += each.grade;
            }
            return gradeTotal;
        }        
        internal int GetTrainLvTotal()
        {
            List<PCustomDataType.PEquipPos> eps = Singleton<RoleMode>.Instance.equipPos;
            int trainLvTotal = 0;
            foreach (PCustomDataType.PEquipPos each in eps)
            {
                if (!GoodsConst.IsCommonEquip(each.pos))
                {
                    continue;
                }
                // Training level of each counted slot is summed for GetTrainProperty.
                trainLvTotal += each.trainLvl;
            }
            return trainLvTotal;
        }        
    }
}

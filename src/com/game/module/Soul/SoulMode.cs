/*
 * Shared singleton model for the soul feature: soul lists per store (bag, locked, role), soul chip
 * and crystal balances, the catch counters and the role's fight point. Network handlers call the
 * Update and Remove methods, which store the values and raise a DataUpdate code that views filter
 * on. UPDATE_1 carries the store that changed, 8 is crystals, 9 is chips, 10 is the monster, 13 is
 * catch times. Config lookups compute hole unlock levels, experience gain from swallowing and
 * attribute sums. InitConfig must run before any soul list message arrives.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Soul
{
    class SoulMode : BaseMode<SoulMode>
    {
        private bool _isShowTips = false;

        public readonly int UPDATE_1 = 1;



        /// <summary>
        /// Recomputed lazily: checkRedTips runs only when NeedReCheckTips is set, and the flag is
        /// then cleared until someone sets it again.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _needReCheckTips = false;
                    _isShowTips = checkRedTips();
                }
                return _isShowTips;
            }
        }

        private bool _needReCheckTips = true;

        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set { _needReCheckTips = value; }
        }

        public readonly int UPDATE_8 = 8;

        public readonly int UPDATE_9 = 9;

        public readonly int UPDATE_10 = 10;

        public readonly int UPDATE_13 = 13;

        /// <summary>
        /// Soul type that marks experience souls, which show no level and no attributes.
        /// </summary>
        public const int SoulExpType = 100;
        public const int SoulBagCapacity = 10;
        public const int SoulRoleCapacity = 8;
        public const int SoulLockCapacity = 5;

        public uint SoulSoulCrystal;
        public uint SoulChip;
        public byte curLightSoulMonster;
        public UInt16 times;
        public UInt16 maxTimes;

        public ulong fightPoint = 0;

        public Dictionary<SoulRepos,List<PSoul>> DicAllSoul = new Dictionary<SoulRepos, List<PSoul>>();

        public int CatchCost;

        private static bool isInit = false;

        /// <summary>
        /// The three stores must exist before UpdateSoulList or RemoveSoul index them. Because
        /// Dictionary.Add throws on duplicate keys, a second call throws.
        /// </summary>
        public void InitConfig()
        {
            CatchCost = (int)BaseDataMgr.instance.GetDataById<SysPriceVo>(4714).diam[0];
            DicAllSoul.Add(SoulRepos.bag, new List<PSoul>());
            DicAllSoul.Add(SoulRepos.locked, new List<PSoul>());
            DicAllSoul.Add(SoulRepos.role, new List<PSoul>());
        }

        internal void UpdateSoulList(SoulInfoMsg_81_1 msg)
        {
            List<PSoul> souls = DicAllSoul[(SoulRepos) msg.repos];
            // A full update replaces the store with the message's list. The old list is cleared
            // first, so any holder of the old reference sees it empty.
            if (!msg.isUpdate)
            {
                if (souls != null)
                {
                    souls.Clear();
                }
                souls = msg.list;
                DicAllSoul[(SoulRepos)msg.repos] = souls;

            }
            else
            {
                // An incremental update replaces entries with the same id: matches are removed,
                // then every entry in the message is appended.
                foreach (var p in msg.list)
                {
                    var match = souls.Find((item => p.id == item.id));
                    if (match!=null)
                    {
                        souls.Remove(match);
                    }
                }
                souls.AddRange(msg.list);
            }
            // Lists are kept ordered by slot position after every change.
            souls.Sort((a,b) =>
            {
                return a.pos-b.pos;
            });
            // Only role-store changes affect the fight point, which sums the attributes of the
            // equipped souls.
            if (msg.repos == (byte)SoulRepos.role)
            {
                fightPoint = GoodsConst.CalcFightPoint(GetPSoulListAttrDic(souls),
                    VoUtils.getAttType((int) MeVo.instance.job), MeVo.instance.Level);
            }
            DataUpdateWithParam(UPDATE_1,(SoulRepos) msg.repos);
        }

        internal void RemoveSoul(SoulDeleteMsg_81_2 msg)
        {
            List<PSoul> oldList = DicAllSoul[(SoulRepos) msg.repos];
            foreach (var id in msg.list)
            {
                // An id not present makes Find return null, and removing null is then a no-op.
                oldList.Remove(oldList.Find((item => item.id == id)));
            }
            if (msg.repos == (byte)SoulRepos.role)
            {
                fightPoint = GoodsConst.CalcFightPoint(GetPSoulListAttrDic(oldList), VoUtils.getAttType((int) MeVo.instance.job), MeVo.instance.Level);
            }
            DataUpdateWithParam(UPDATE_1, (SoulRepos)msg.repos);
        }

        internal void UpdateSoulCrystal(uint soulCrystal)
        {
            SoulSoulCrystal = soulCrystal;
            DataUpdate(UPDATE_8);
        }

        internal void UpdateSoulChip(uint soulChip)
        {
            SoulChip = soulChip;
            DataUpdate(UPDATE_9);
        }

        internal void UpdateSoulMonsterId(byte id)
        {
            curLightSoulMonster = id;
            DataUpdate(UPDATE_10);
        }

        internal void UpdateCatchTimes(SoulCatchTimesMsg_81_13 msg)
        {
            times = msg.times;
            maxTimes = msg.maxTimes;
            DataUpdate(UPDATE_13);
        }

        public int GetRoleSoulHoleOpenLv(int index = 0)
        {
            // Unlock levels are read from consecutive guide rows: slot index 1 reads row 207, and
            // index 3 reads row 209.
            return BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) (207 + index-1)).lvl;
        }

        public List<SysSoulColor> GetSysSoulMonsterList()
        {
            List<SysSoulColor> soulColors = BaseDataMgr.instance.GetDataListByType<SysSoulColor>();
            soulColors.Sort((a, b) => { return (int)(a.color - b.color); });
            // Sorted by color ascending, and the lowest color entry is left out of the result.
            return soulColors.GetRange(1,soulColors.Count-1);
        }

        /// <summary>
        /// Returns how much experience mainSoul would gain from swallowing eatSoul, and levels up
        /// mainSoul itself along the way, so callers pass a copy. A soul at max level (no
        /// experience row for the next level) gains 0.
        /// </summary>
        public uint calcExpAdd(PSoul mainSoul, PSoul eatSoul)
        {
            SysSoul soul = BaseDataMgr.instance.GetDataById<SysSoul>(mainSoul.soulId);
            if (soul == null)
            {
                return 0;
            }
            if (BaseDataMgr.instance.GetSoulExpVo(soul.color,mainSoul.lvl+1u)==null)
            {
                return 0;
            }
            var eatSysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(eatSoul.soulId);
            SysSoulExp exp = BaseDataMgr.instance.GetSoulExpVo(soul.color, mainSoul.lvl);
            uint expada = 0;
            // The eaten soul gives its base swallow value plus all the experience it has built up.
            var eatExp = eatSysSoul.swallow_exp+GetSoulExp(eatSoul);
            while (eatExp > 0)
            {
                // Example: level 1 needs 100, the main soul has 40 and eats 150. It takes 60 to
                // level 2, leaving 90; level 2 needs 200, so the 90 is banked and 150 is returned.
                uint val = exp.exp - mainSoul.exp;
                if (val <= eatExp)
                {
                    mainSoul.lvl++;
                    mainSoul.exp = 0;
                    expada                   += val;
                    eatExp                   -= val;
                    exp = BaseDataMgr.instance.GetSoulExpVo(soul.color, mainSoul.lvl);
                    // Stops at the cap; any leftover eaten experience is not counted.
                    if (exp == null || BaseDataMgr.instance.GetSoulExpVo(soul.color, mainSoul.lvl+1u) == null)
                    {
                        return expada;
                    }
                }
                else
                {
                    mainSoul.exp += eatExp;
                    expada       += eatExp;
                    eatExp       =  0;
                }
            }
            return expada;
        }

        /// <summary>
        /// Total experience built up: the requirement of each level below the current one, plus
        /// current progress. For example, level 3 with 30 gives exp(1) + exp(2) + 30.
        /// </summary>
        public uint GetSoulExp(PSoul p)
        {
            uint totalExp = 0;
            uint i = 1;
            SysSoul sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(p.soulId);
            while (i<p.lvl)
            {
                SysSoulExp exp = BaseDataMgr.instance.GetSoulExpVo(sysSoul.color,i);
                totalExp += exp.exp;
                i++;
            }
            totalExp += p.exp;
            return totalExp;
        }

        public Dictionary<PropertyConst,int> GetPSoulListAttrDic(List<PSoul> souls) {

            Dictionary<PropertyConst,int> dic = new Dictionary<PropertyConst, int>();
            SysSoul sysSoul;
            foreach (var p in souls)
            {
                sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(p.soulId);
                int pre = 0;
                GetSoulAttrDic(sysSoul , p.lvl, ref dic,ref pre);
            }
            return dic;
        }

        /// <summary>
        /// Each row of s.grow[0] holds a property id, a value format (pre) and then one value per
        /// level, so level lv is read from index lv + 1 and level 1 from index 2. Values add into
        /// dic, and pre ends up as the last row's format.
        /// </summary>
        public void GetSoulAttrDic(SysSoul s, int lv,ref  Dictionary<PropertyConst, int> dic,ref int pre)
        {
            foreach (uint[] item in s.grow[0])
            {
                PropertyConst siKey = (PropertyConst) item[0];
                pre = (int)item[1];
                int          siVal = (int) item[lv + 1];
                if (dic.ContainsKey(siKey))
                {
                    dic[siKey] += siVal;
                }
                else
                {
                    dic[siKey] = siVal;
                }
            }
        }

       public bool checkRedTips()
        {
            return false;
        }

        public PSoul BuildPSoul(SysSoul sysSoul)
        {
            // A level-1 soul holding only the config id, used for display.
            return new PSoul() {soulId = sysSoul.id, lvl = 1 };
        }
    }
}

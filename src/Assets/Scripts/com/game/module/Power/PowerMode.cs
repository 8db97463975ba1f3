/*
 * Holds the client's copy of power items: a sorted bag list, plus a grid of equipped items keyed 1
 * to 8 with five holes each. Server handlers replace or patch these collections and re-sort the
 * bag with PowerSort. They then raise DataUpdate codes so listeners refresh. The grid is built
 * lazily the first time booldPowerDic is read. ShowTips caches the red-dot result of
 * checkPowerTips until NeedReCheckTips is set to true again, so code that changes items must set
 * that flag for the red dot to refresh.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Power
{
    /// <summary>
    /// Elsewhere in this class the instance is reached through Singleton&lt;PowerMode&gt;.Instance,
    /// as in GetEquipEmbedIdList and GetPartsUpTipShow.
    /// </summary>
    class PowerMode : BaseMode<PowerMode>
    {

        public readonly int UPDATE_CODE_1 = 1;//背包变化
        public readonly int UPDATE_CODE_1_2 = 2;//已装备精灵变化
        public readonly int UPDATE_CODE_4=4;//镶嵌成功
        public readonly int UPDATE_CODE_5 = 5;//一件镶嵌成功
        /// <summary>
        /// Raised by UpdatePartData with a list of {powerId, added count} pairs for the bag items
        /// that grew or appeared.
        /// </summary>
        public readonly int UPDATE_ADD_ITEM = 520;

        private bool _isShowTips;
     
        /// <summary>
        /// Starts true, so the first read of ShowTips computes the red-dot state instead of
        /// returning the default false.
        /// </summary>
        private bool _needReCheckTips = true;
        private List<PPower> _bagList = new List<PPower>();
        /// <summary>
        /// Stays null until InitBooldPowerDic runs, so always read it through booldPowerDic.
        /// </summary>
        private Dictionary<uint, List<PPower>> _booldPowerDic;
        private bool hadInitDic;

        /// <summary>
        /// Recomputes only when NeedReCheckTips is set. Otherwise it returns the last cached
        /// result, even if the bag or holes have changed since.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = checkPowerTips();
                    NeedReCheckTips = false;
                  
                }
              
                return _isShowTips;


            }
        }

        public bool NeedReCheckTips
        {
            get {return _needReCheckTips;}
            set { _needReCheckTips = value; }
        }

        public List<PPower> bagList
        {
            get { return _bagList; }
            private set { _bagList = value; }
        }

        public Dictionary<uint, List<PPower>> booldPowerDic
        {
            get
            {
                if (!hadInitDic)
                {
                    InitBooldPowerDic();
                }
                return _booldPowerDic;
            }
        }

        /// <summary>
        /// Creates keys 1 to 8, each with a list of five nulls. A hole's index is pos - 1 and null
        /// means empty. The fixed size lets later code assign by index without calling Add.
        /// </summary>
        private void InitBooldPowerDic()
        {
            _booldPowerDic = new Dictionary<uint, List<PPower>>();
            for (int i = 0; i < 8; i++)
            {
                uint booldId=(uint)( i+1);
                List<PPower> powerList=new List<PPower>();
                for (int j = 0; j < 5; j++)
                {
                    powerList.Add(null);
                }
                _booldPowerDic.Add(booldId,powerList);
            }
            hadInitDic = true;
        }

        #region 通讯

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so the in-place sort also reorders
        /// the list the caller passed in.
        /// </summary>
        public void UpdateAllBagData(List<PPower> dataList)
        {
            _bagList = dataList;
            _bagList.Sort(PowerSort);

            DataUpdate(UPDATE_CODE_1);           
        }

       

        /// <summary>
        /// Ranks type 5 and below as 1, types 11 to 15 as 2, above 15 as 3 and types 6 to 10 as 0.
        /// Lower rank comes first, then higher quality, then higher color. Example: same rank, a
        /// quality 3 and b quality 5 gives (5-3)*100 = 200, which is positive, so b sorts before a.
        /// Rank dominates only while quality and color differences stay below 100.
        /// </summary>
        private int PowerSort(PPower a, PPower b)
        {
            SysPower totalconfig = BaseDataMgr.instance.GetDataById<SysPower>(a.powerId);
            SysPower totalconfig2 = BaseDataMgr.instance.GetDataById<SysPower>(b.powerId);
            int apower = 0;
            if (isPowerItem(totalconfig))
            {
         
                apower =1;
            }
            else if (isDeDris(totalconfig))
            {       
                apower = 2;
            }
            else if (isExpItem(totalconfig))
            {     
                apower = 3;
            }
            int bpower = 0;
            if (isPowerItem(totalconfig2))
            {
                bpower = 1;
            }
            else if (isDeDris(totalconfig2))
            {
                bpower = 2;
            }
            else if (isExpItem(totalconfig2))
            {
                bpower = 3;
            }

            return ((apower - bpower) * 10000 + (totalconfig2.quality - totalconfig.quality) * 100 + (totalconfig2.color - totalconfig.color));
        }

        

        //类型到精灵碎片
        public bool isPowerItem(SysPower power)
        {
            return (power.type <= 5);
        }

        public bool isDeDris(SysPower power)
        {
            return (power.type <= 15 && power.type >= 11);
        }

        //精灵经验item
        public bool isExpItem(SysPower power)
        {
            return (power.type > 15);
        }


        /// <summary>
        /// Each item's repos selects the key (1 to 8) and its pos the hole (1 to 5). Values outside
        /// these ranges throw. Holes not named in dataList keep their earlier contents.
        /// </summary>
        public void UpdateEquipedPower(List<PPower> dataList)
        {

            foreach (PPower p in dataList)
            {
                SysPower config = BaseDataMgr.instance.GetDataById<SysPower>(p.powerId);
                uint booldId = p.repos;//精灵Id
                booldPowerDic[booldId][p.pos-1] = p;
        
            }

            DataUpdate(UPDATE_CODE_1_2);

        }

        
        /// <summary>
        /// repos 0 means the item is in the bag; any other repos is an equipped key. A count of 0
        /// removes the bag entry or empties the hole.
        /// </summary>
        public void UpdatePartData(List<PPower> dataList)
        {
           bool updateBag = false;
           bool updateEquipBool = false;
           //动态添加物品
           List<uint[]> paramList = new List<uint[]>();
           foreach (PPower p in dataList)
            {
                if (p.repos == 0)
                {
                    updateBag = true;
                    int index = GetBagPowerIndexById(p.id);              
                    if (index >= 0)
                    {
                        // Only increases are reported. Example: a held count of 3 becoming 5 adds
                        // {powerId, 2}; a drop to 1 adds nothing.
                        if (p.count > bagList[index].count)
                        {
                            paramList.Add(new uint[] { p.powerId, p.count - bagList[index].count });
                        }
                        if (p.count == 0)
                        {
                            bagList.RemoveAt(index);
                        }
                        else
                        {                   
                            bagList[index] = p;
                        }
                        
                    }
                    else
                    {
                        // An id not yet in the bag is reported with its whole count and appended
                        // at the end, which the sort below puts back in order.
                        paramList.Add(new uint[] { p.powerId, p.count });
                        bagList.Add(p);
                    }
                  
                }
                else
                {
                    updateEquipBool = true;
                    SysPower config = BaseDataMgr.instance.GetDataById<SysPower>(p.powerId);
                    uint booldId = p.repos;//精灵Id
                    if (p.count == 0)
                    {
                        booldPowerDic[booldId][p.pos - 1] = null;
                    }
                    else
                    {
                        booldPowerDic[booldId][p.pos -1] = p;
                    }
                 
                }
            }
           // Sorting once after the loop covers both the appended items and the replaced items
           // whose sort keys may have changed.
           if (updateBag)
           {
               _bagList.Sort(PowerSort);
               DataUpdate(UPDATE_CODE_1);
               // paramList can be empty when the batch only removed items or lowered counts.
               DataUpdateWithParam(UPDATE_ADD_ITEM, paramList);
           }
           if (updateEquipBool)
           {
               DataUpdate(UPDATE_CODE_1_2);
           }

        }

        /// <summary>
        /// msg.repos 0 removes the listed ids from the bag. Any other value empties every hole,
        /// under any key, that holds a listed id.
        /// </summary>
        public void DeletePowerData(PowerRemoveMsg_56_3 msg)
        {
            bool updateBag = false;
            bool updateEquipBool = false;
            if (msg.repos==0)
            {
                updateBag = true;
                foreach (uint pid in msg.list)
                {
                    // Walking backwards lets RemoveAt run without skipping the element that shifts
                    // into the removed index.
                    for (int i = bagList.Count - 1; i >= 0; i--)
                    {
                        if (bagList[i].id == pid)
                        {
                            bagList.RemoveAt(i);
                        }
                    }
                }

                DataUpdate(UPDATE_CODE_1);
            }
            else
            {
                updateEquipBool = true;
                foreach (uint pid in msg.list)
                {
                    RemoveEquipPowerById(pid);
                }

            }
            if (updateBag)
            {
                _bagList.Sort(PowerSort);
                DataUpdate(UPDATE_CODE_1);
            }
            if (updateEquipBool)
            {
                DataUpdate(UPDATE_CODE_1_2);
            }
           
        }


        public void embedSucced()
        {
            DataUpdate(UPDATE_CODE_4);
        }

        public void embedAllSucced()
        {
            DataUpdate(UPDATE_CODE_5);
        }
       
        #endregion

        /// <summary>
        /// Returns the first match in current bag order. Because the bag is sorted, this is the
        /// highest-ranked stack of that powerId.
        /// </summary>
        public PPower GetBagPowerByPowerId(uint powerId)
        {
            foreach (PPower p in bagList)
            {
                if (p.powerId == powerId)
                {
                    return p;
                }
            }
            return null;
        }

        public PPower GetBagPowerById(uint id)
        {
            foreach (PPower p in bagList)
            {
                if (p.id == id)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when the id is absent, which UpdatePartData treats as a new item.
        /// </summary>
        public int GetBagPowerIndexById(uint id)
        {
            for (int i = 0; i < bagList.Count; i++)
            {
                if (bagList[i].id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public PPower GetEquipPowerById(uint id)
        {
            foreach (List<PPower> powerList in booldPowerDic.Values)
            {
                foreach (PPower p in powerList)
                {
                    if (p != null && p.id == id)
                    {
                        return p;
                    }
                }

            }
            return null;
        }


        /// <summary>
        /// Does not stop at the first hit, so a duplicated id is cleared from every hole that holds
        /// it.
        /// </summary>
        private void RemoveEquipPowerById(uint id)
        {
            foreach (List<PPower> powerList in booldPowerDic.Values)
            {
                for (int i = 0; i < powerList.Count;i++)
                {
                    if (powerList[i] != null && powerList[i].id == id)
                    {
                        powerList[i] = null;
                    }
                }

            }
         
        }

        /// <summary>
        /// Adds up fight over all filled holes under all eight keys, skipping empty ones.
        /// </summary>
        public uint GetBooldPowerTotalValue()
        {
            uint total = 0;
            foreach (List<PPower> powerList in booldPowerDic.Values)
            {
                foreach (PPower p in powerList)
                {
                    if (p == null)
                    {
                        continue;
                    }
                    total += p.fight;
                }
              
            }
           
            return total;
        }

        /// <summary>
        /// Parses suitConfig.group into ids and counts the filled holes of booldId whose powerId is
        /// among them. Repeats count each time. Example: group 101,102 with holes 101,101,103 gives
        /// 2.
        /// </summary>
        public int CalcSuitAchieveCount(uint suitId,uint booldId)
        {
            SysPowerSuit suitConfig=BaseDataMgr.instance.GetDataById<SysPowerSuit>(suitId);
            List<int> suitIdList = new List<int>(StringUtils.GetStringToInt(suitConfig.group));
            List<uint> equipEmbedId=GetEquipEmbedIdList(booldId);
            int count = 0;
            for (int i = 0; i < equipEmbedId.Count;i++)
            {
                if (suitIdList.Contains((int)equipEmbedId[i]))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Lists powerIds of the filled holes in hole order with empty holes skipped, so list
        /// positions need not match hole positions.
        /// </summary>
        public List<uint> GetEquipEmbedIdList(uint booldId)
        {
      
            List<PPower> booldList = Singleton<PowerMode>.Instance.booldPowerDic[booldId];
            List<uint> embedIdList = new List<uint>();
            foreach (PPower hole in booldList)
            {
                if (hole != null)
                {
                    embedIdList.Add(hole.powerId);
                }

            }
            return embedIdList;
        }


        #region 精灵小红点

        /// <summary>
        /// Keys 1 to 8 are each gated by open state 76 + boold - 1, so key 1 checks 76 and key 8
        /// checks 83. The first open key with an improvable hole ends the search with true.
        /// </summary>
        public bool checkPowerTips()
        {
            //遍历所有的孔位,找到是否有比当前孔位的当前孔精灵ID品质大的精灵
           
            for (uint boold = 1; boold <= 8; boold++)
            {
                bool isOpen = OpenLevelLimitManager.CheckOpenState(76 + (int)boold - 1, false);
                if (!isOpen)
                {
                    continue;
                }
                if (equipCanEmbed(boold))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks holes 1 to 5 of the given key, passing each hole's current item (or null) and its
        /// 1-based index.
        /// </summary>
        public bool equipCanEmbed(uint booldId)//第几个宝石 从1开始
        {
            List<PPower> booldList = booldPowerDic[booldId];
            for (int j = 0; j < 5; j++)
            {
                if (powerHoleCanEmbed(booldList[j],j+1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first bag item, in sorted order, whose pos equals holeIndex and has a config
        /// decides the answer. An empty hole then gives true. A filled hole gives true only if that
        /// bag item's quality is strictly higher.
        /// </summary>
        public bool powerHoleCanEmbed(PPower vo, int holeIndex)
        {         
            foreach (PPower p in bagList)
            {
                SysPower powerConfig = BaseDataMgr.instance.GetDataById<SysPower>(p.powerId);
                if (powerConfig==null)
                {
                    continue;
                }
                if (p.pos == holeIndex)
                {
                    if (vo == null)
                    {
                        return true;
                    }
                    SysPower emptyPconfig = BaseDataMgr.instance.GetDataById<SysPower>(vo.powerId);
                    return emptyPconfig.quality < powerConfig.quality;
                }
            }
            return false;
        }

        /// <summary>
        /// Integer arithmetic truncates. Example: up.exp 250 and exp_ratio 120 give 250*120/100 =
        /// 300. Returns 0 when either config is missing.
        /// </summary>
        public int getPowerUpLvNeedExp(int curLv, uint powerId)
        {
            SysPower config = BaseDataMgr.instance.GetDataById<SysPower>(powerId);
            SysPowerGrowUp up = BaseDataMgr.instance.GetDataById<SysPowerGrowUp>((uint)curLv);
            if (config != null && up != null)
            {
                return up.exp * config.exp_ratio / 100;
            }
            return 0;
        }

        #endregion

        #region 精灵Item升级小红点
        /// <summary>
        /// Uses the equipment's pos as the key, under the same open-state gate as checkPowerTips,
        /// and then asks whether any hole under that key can take a better item.
        /// </summary>
        public bool GetPartsUpTipShow(PGoods parts)
        {
            int posT = VoUtils.GetEquiptVo(parts).pos;
            bool open = OpenLevelLimitManager.CheckOpenState(76 + posT - 1, false);
            return open && Singleton<PowerMode>.Instance.equipCanEmbed((uint)posT);
        }
        #endregion
    }

}

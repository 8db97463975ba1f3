/*
 * Holds the client's list of trumps (TrumpVo objects built from server PTrump records) and
 * announces changes through DataUpdate codes such as TrumpList, NewTrump and UPDATE_TRAIN.
 * SetTrumpList replaces the whole list, while AddOneTrump and updateTrunpList merge into it. Each
 * of these three re-sorts with TrumpLogic.SortTrump before firing events, so an index from
 * GetTrumpIndexById is only valid until the next update. SetTrumpList and updateTrunpList set
 * NeedReCheckTips, so the next ShowTips read recomputes its result. The class also turns the
 * SysTipsVo table into level-keyed TipVo rows for pet speech, and maps training attribute slots
 * 0–4 to properties and config values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Proto;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using GoodsType = Com.Game.Module.Role.GoodsMode.GoodsType;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.module.tiangong;
using com.game.utils;

namespace Com.Game.Module.Trump
{
    class TrumpMode : BaseMode<TrumpMode>
    {
        /// <summary>
        /// 洗髓次数最大5次
        /// </summary>
        public const int TrumpTrainAttrMax = 5;

        /// <summary>
        /// 宠物列表
        /// </summary>
        public const int TrumpList = 1;
        /// <summary>
        /// 新得到宠物
        /// </summary>
        public const int NewTrump = 2;
        /// <summary>
        /// 宠物信息更新
        /// </summary>
        public const int UpdatedTrump = 3;
        /// <summary>
        /// 宠物进化
        /// </summary>
        public const int UpEvloveTrump = 4;
        /// <summary>
        /// 宠物升星
        /// </summary>
        public const int UpQualityTrump = 5;
        /// <summary>
        /// 宠物技能升级
        /// </summary>
        public const int SkillUpgrade = 6;
        public const int LevelUpgrade = 10;

        [Obsolete("use CommonEnum->PetTitleConst")]
        public readonly byte LEGEND_PET_TITLE = 4;

        /// <summary>
        /// These event codes go out through DataUpdate or DataUpdateWithParam. UPDATE_ASSIST_LIST
        /// carries the owning TrumpVo, UPDATE_ASSIST_STATE carries the list of trump ids whose
        /// assist flag changed, and UPDATE_NEW_SKILL carries the learned skill id.
        /// </summary>
        public const int UpdateRebirthSkill = 11;
        public const int UPDATE_SKILL_UNDERSTAND = 12;
        public const int UPDATE_ASSIST_LIST = 13;
        public const int UPDATE_ASSIST_STATE = 14;
        public const int UPDATE_NEW_SKILL = 15;
        public const int AUTO_TRAIN_STOP = 16; //自动洗髓停止
        public const int UPDATE_TRAIN = 17; //洗髓刷新

        public const int TrumpInLingBaoNumMax = 4;

        /// <summary>
        /// True when the latest SetTrumpList contained a trump with trumpId 101. updateTrunpList
        /// can set it to true but never clears it.
        /// </summary>
        public bool have101{get;set;}
        
        private bool _isShowTips = false;
        /// <summary>
        /// Lazy cache: TrumpLogic.checkNeedTips runs only on the first read after NeedReCheckTips
        /// becomes true. The flag is then cleared, so later reads return the cached value until the
        /// list changes again.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = TrumpLogic.checkNeedTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }
        /// <summary>
        /// Starts true, so the first ShowTips read always computes its value.
        /// </summary>
        private bool _needReCheckTips = true;
        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }

        /// <summary>
        /// AddOneTrump sets this to each newly added trump just before that trump's NewTrump event,
        /// so NewTrump listeners read it inside their callback.
        /// </summary>
        public TrumpVo CurrentTrump { get; private set; }
        public uint[] UpgradedSkill { get; private set; }
        /// <summary>
        /// Null until SetTrumpList or AddOneTrump first runs. It is re-sorted at the end of every
        /// bulk change.
        /// </summary>
        public List<TrumpVo> AllTrumps { get; private set; }
        /// <summary>
        /// Snapshot of a trump's previous data, taken in updateTrunpList before the server values
        /// overwrite it. When one message updates several existing trumps, only the last one's
        /// snapshot remains.
        /// </summary>
        public TrumpVo trumpVoOld;

        /// <summary>
        /// Returns a new list holding the same TrumpVo objects in AllTrumps order. Callers can add
        /// or remove entries without touching the stored list, but the objects themselves are
        /// shared. AllTrumps must already exist, because reading Count on null throws.
        /// </summary>
        public List<TrumpVo> GetAllLingBao()
        {
            List<TrumpVo> lingBaoList = new List<TrumpVo>();

            int trumpCount = AllTrumps.Count;
            for (int i = 0; i < trumpCount; i++)//灵宝个数
            {
                var pet = AllTrumps[i];
                lingBaoList.Add(pet);
            }
            return lingBaoList;
        }

        /// <summary>
        /// 获取所有宠物列表，按照灵宝列表的顺序
        /// </summary>
        public List<TrumpVo> GetAllTrump(bool HaveTiangong = false)
        {
            // Copies AllTrumps in sorted order. Unless HaveTiangong is true, it leaves out every
            // trump that TianGongMode.checkHaveTrump reports. Like GetAllLingBao, it needs
            // AllTrumps to exist.
            List<TrumpVo> trumpList = new List<TrumpVo>();

            int trumpCount = AllTrumps.Count;
            for (int i = 0; i < trumpCount; i++)//灵宝个数
            {
                var pet = AllTrumps[i];
                if (!HaveTiangong)
                {
                    if (TianGongMode.Instance.checkHaveTrump(pet.trumpId))
                    {
                        continue;
                    }
                }
                trumpList.Add(pet);
            }
            return trumpList;
        }

        /// <summary>
        /// Stays null until InitConfig succeeds; GetTipVoByLevel treats null as meaning no speech
        /// config.
        /// </summary>
        private List<TipVo> tipsConfigs = null;
        bool inited = false;
        private char[] spl = new char[] { '|' };
        /// <summary>
        /// Full replacement: the existing list object is cleared and refilled in place, so code
        /// already holding AllTrumps sees the new contents. have101 is rebuilt from scratch, and
        /// the list is sorted before TrumpList fires, so listeners see the final order.
        /// </summary>
        public void SetTrumpList(List<PTrump> trumps)
        {
            if (AllTrumps == null)
            {
                AllTrumps = new List<TrumpVo>();
            }
            AllTrumps.Clear();

            have101 = false;
            foreach (PTrump pt in trumps)
            {
                if (pt.trumpId == 101)
                {
                    have101 = true;
                }
                AllTrumps.Add(TrumpLogic.CreateTrumpVo(pt));
            }
            AllTrumps.Sort(TrumpLogic.SortTrump);

            DataUpdate(TrumpList);

            NeedReCheckTips = true; // 重新检查tips

        }

        /// <summary>
        /// Linear search on the config trumpId, not the instance Id. Returns the first match, or
        /// null when there is no match or the list was never set.
        /// </summary>
        public TrumpVo GetTrumpByTrumpId(uint trumpId)
        {
            if (AllTrumps != null)
            {
                foreach (TrumpVo tv in AllTrumps)
                {
                    if (tv.trumpId == trumpId)
                    {
                        return tv;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search keyed on the instance Id; the training messages below locate their trump
        /// this way.
        /// </summary>
        public TrumpVo GetTrumpById(uint uid)
        {
            if (AllTrumps != null)
            {
                foreach (TrumpVo tv in AllTrumps)
                {
                    if (tv.Id == uid)
                    {
                        return tv;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Position in the sorted list, or -1 when the id is absent.
        /// </summary>
        public int GetTrumpIndexById(uint uid)
        {
            if (AllTrumps != null)
            {
                for (int i = 0; i < AllTrumps.Count; i++)
                {
                    if (AllTrumps[i].Id == uid)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 当前出战的宠物(坐骑不算)
        /// </summary>
        public TrumpVo GetFightPetVo()
        {
            return null;

        }

        private PPet GetFightPet()
        {
            return null;
        }

        /// <summary>
        /// Appends every given trump, re-sorts, and fires TrumpList once. It then fires NewTrump
        /// once per added trump, with CurrentTrump pointing at that trump. For an empty argument
        /// only TrumpList fires.
        /// </summary>
        public void AddOneTrump(List<TrumpVo> trumps)
        {
            if (AllTrumps == null)
            {
                AllTrumps = new List<TrumpVo>();
            }
            AllTrumps.AddRange(trumps);

            AllTrumps.Sort(TrumpLogic.SortTrump);

            DataUpdate(TrumpList);

            foreach (TrumpVo tv in trumps)
            {
                CurrentTrump = tv;
                DataUpdate(NewTrump);
            }
        }

        /// <summary>
        /// Closes TrumpSkillUnderstandView first, then sends UPDATE_NEW_SKILL with the learned
        /// skill id as its parameter.
        /// </summary>
        public void UpdateLearnSkill(uint skillId)
        {
            Singleton<com.game.module.Trump.TrumpSkillUnderstandView>.Instance.CloseView();
            DataUpdateWithParam(UPDATE_NEW_SKILL, skillId);
        }

        /// <summary>
        /// Merges a partial server update: unknown trumpIds become new entries, and known ones are
        /// overwritten in place. Events wait until the loop ends. UpdatedTrump fires only if
        /// TrumpOperationView shows one of the updated trumps. Then UpEvloveTrump or UpQualityTrump
        /// fires, with evolution winning when both rose, followed by TrumpList. Example: one
        /// message that raises trump A's quality and trump B's evolution fires UpEvloveTrump and
        /// then TrumpList.
        /// </summary>
        public void updateTrunpList(List<PTrump> turmpList)
        {
            bool isUpCurr = false;
            bool isUpEvolveTrump = false;  //判断是否要飘字进化
            bool isUpQualityTrump = false; //判断是否要飘字升品级

            foreach (PTrump ptrum in turmpList)
            {
                if (ptrum.trumpId == 101)
                {
                    have101 =true;
                }
                TrumpVo tvCurrent = GetTrumpByTrumpId(ptrum.trumpId);
                if (tvCurrent == null)//宠物不存在,也会下发
                {
                    tvCurrent = TrumpLogic.CreateTrumpVo(ptrum);

                    // Checked before the Add below, so a Count of 0 means this is the player's
                    // first trump. The list must already exist at this point.
                    if (AllTrumps.Count == 0)
                    {
                        //如果是第一只宠物，直接出战
                        Singleton<LingBaoGroupMode>.Instance.FirstGetLingBao(ptrum.id);
                        Singleton<TrumpView>.Instance.CloseView();
                    }

                    AllTrumps.Add(tvCurrent);
                    // 新得到的宠物弹窗特效
                    if (!Singleton<LuckDraw.LuckDrawView>.Instance.IsOpened && !Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened)
                    {
                        // The popup is skipped while either of the two draw views is open. Its
                        // callback reads AllTrumps.Count when the popup finishes, so the first-pet
                        // story plays only if exactly one trump exists at that time.
                        Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.OpenGetTrump(ptrum.trumpId, () =>
                        {
                            if (AllTrumps.Count == 1)
                            {
                                Singleton<Story.StoryControl>.Instance.PlayFirstPetStory();
                            }
                        });
                    }
                }
                else
                {
                    // These comparisons must run before the SetTrumpVo calls below, which replace
                    // the old values being compared.
                    if (ptrum.quality - tvCurrent.pTrump.quality > 0)
                        isUpQualityTrump = true;
                    if (ptrum.evolution - tvCurrent.pTrump.evolution > 0)
                        isUpEvolveTrump = true;
                    //将原始数据保存下来，用于升阶的时候进行数据对比
                    trumpVoOld = new TrumpVo();
                    // The snapshot is built from the old pTrump first; swapping these two calls
                    // would copy the new data instead.
                    TrumpLogic.SetTrumpVo(tvCurrent.pTrump, trumpVoOld, 0);
                    TrumpLogic.SetTrumpVo(ptrum, tvCurrent, 0);     //已经存在宠物,刷新宠物属性
                }

                //刷新,炼化界面宠物信息
                if (!isUpCurr)
                {
                    // isUpCurr stays true once any trump in the batch matches the instance shown
                    // in TrumpOperationView, so later items skip this check.
                    if (Singleton<TrumpOperationView>.Instance.currentTrumpVo != null && Singleton<TrumpOperationView>.Instance.currentTrumpVo.Id == ptrum.id)
                    {
                        isUpCurr = true;
                    }
                }
            }
            // New entries were appended unsorted above, so the sort has to come before any event
            // fires.
            AllTrumps.Sort(TrumpLogic.SortTrump);

            if (isUpCurr)
            {
                DataUpdate(UpdatedTrump);
            }
            //宠物进化飘字
            if (isUpEvolveTrump)
            {
                DataUpdate(UpEvloveTrump);
            }
            //宠物升品飘字
            else if (isUpQualityTrump)
            {
                DataUpdate(UpQualityTrump);
            }

            DataUpdate(TrumpMode.TrumpList);

            NeedReCheckTips = true; // 重新检查tips
        }

        /// <summary>
        /// Fires UpdatedTrump without changing any stored trump.
        /// </summary>
        public void updateTrumpSkillGrid()
        {
            DataUpdate(UpdatedTrump);
        }

        public void updateTrumpRebirth(uint id, byte type)
        {
        }

        public int GetPetEquipByPos(PTrump trump, uint pos)
        {
            return -1;
        }

        public List<TrumpVo> GetMyRentTrumps(bool isRent,bool isControl = false)
        {
            List<TrumpVo> myTrump = new List<TrumpVo>();

            int trumpCount = AllTrumps.Count;
            for (int i = 0; i < trumpCount; i++)//灵宝个数
            {
                var pet = AllTrumps[i];
                var trumpTable = BaseDataMgr.instance.GetDataById<SysTrumpVo>(AllTrumps[i].trumpId);
                myTrump.Add(pet);
            }

            return myTrump;
        }

        public void UpdateTrumpRent(uint trumpId, bool rent)
        {
        }
        /// <summary>
        /// 读取宠物对话配置表
        /// </summary>
        public void InitConfig()
        {
            // Runs at most once. It returns early, leaving inited false so a later call can retry,
            // when the SysTipsVo table is not loaded yet. Each row becomes a TipVo. content and
            // tips are split on '|' with empty pieces dropped, so "a||b" yields two entries. Only
            // the first two interval numbers are used; with fewer than two, the TipVo keeps its 20
            // and 30 defaults.
            if (inited) return;
            if (BaseDataMgr.instance.GetDicByType<SysTipsVo>() == null) return;
            inited = true;
            Dictionary<uint, object>.ValueCollection speakConfigs = BaseDataMgr.instance.GetDicByType<SysTipsVo>().Values;
            tipsConfigs = new List<TipVo>();
            foreach (SysTipsVo e in speakConfigs)
            {
                TipVo tipVo = new TipVo();
                tipVo.startLevel = e.lvl;
                tipVo.petWords = e.content.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                tipVo.quoteStrings = e.tips.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                int[] interval = StringUtils.GetArrayStringToInt(e.interval);
                if (interval.Length >= 2)
                {
                    tipVo.minTime = interval[0];
                    tipVo.maxTime = interval[1];
                }
                tipsConfigs.Add(tipVo);
            }
        }

        /// <summary>
        /// Picks the row with the highest startLevel that does not exceed level. Example: rows at
        /// 1, 20 and 40 with level 25 give the row at 20. Because max starts at 0, a row with
        /// startLevel 0 or below is never chosen, and null is returned when no row qualifies.
        /// </summary>
        private TipVo GetTipVoByLevel(int level)
        {
            if (tipsConfigs == null) InitConfig();
            if (tipsConfigs == null) return null;
            TipVo tipsVo = null;
            int max = 0;
            for (int i = 0; i < tipsConfigs.Count; i++)
            {
                if (level >= tipsConfigs[i].startLevel && (max) < tipsConfigs[i].startLevel)
                {
                    max = tipsConfigs[i].startLevel;
                    tipsVo = tipsConfigs[i];
                }
            }
            return tipsVo;
        }

        /// <summary>
        /// With several words, UnityEngine.Random.Range on ints excludes the upper bound, so every
        /// index from 0 to Length-1 can be picked. A picked value of "0" returns an empty string.
        /// </summary>
        public string GetPetSay()
        {
            TipVo tipsVo = GetTipVoByLevel(MeVo.instance.Level);
            if (tipsVo == null)
            {
                return String.Empty;
            }
            string petWord = tipsVo.petWords[0];
            if (tipsVo.petWords.Length > 1)
            {
                petWord = tipsVo.petWords[UnityEngine.Random.Range(0, tipsVo.petWords.Length)];
            }
            if (petWord == "0")
            {
                return String.Empty;
            }
            return petWord;
        }

        /// <summary>
        /// Returns 30 when no row applies. Otherwise it returns an integer in [minTime, maxTime),
        /// so the defaults give a value from 20 to 29.
        /// </summary>
        public int GetPetSayInternal()
        {
            TipVo tipsVo = GetTipVoByLevel(MeVo.instance.Level);
            if (tipsVo == null)
            {
                return 30; //默认30s
            }
            return UnityEngine.Random.Range(tipsVo.minTime, tipsVo.maxTime);
        }

        /// <summary>
        /// Uses quoteStrings when the row has any and falls back to the first pet word otherwise.
        /// With two or more quotes, one is chosen at random.
        /// </summary>
        public string GetQuoteString()
        {
            TipVo tipsVo = GetTipVoByLevel(MeVo.instance.Level);
            if (tipsVo == null)
            {
                return String.Empty;
            }
            string quote = tipsVo.quoteStrings.Length > 0 ? tipsVo.quoteStrings[0] : tipsVo.petWords[0];
            if (tipsVo.quoteStrings.Length > 1)
            {
                quote = tipsVo.quoteStrings[UnityEngine.Random.Range(0, tipsVo.quoteStrings.Length)];
            }
            return quote;
        }
        public float nextSpeak = 0;

        //兼容旧
        public static void SetPTrumpInfo(PTrump trump, int lvl, int star)
        {
            // A null trump or one with trumpId 0 is ignored. lvl is cast to ushort, so values
            // above 65535 wrap, and star is added onto the existing talentSkill rather than
            // replacing it.
            if (trump != null && trump.trumpId != 0)
            {
                trump.level = (ushort)(lvl);
                trump.talentSkill = (uint)(trump.talentSkill + star);
            }
        }

        /// <summary>
        /// 从背包物品中筛选出宠物数据
        /// </summary>
        /// <param name="goodsId"></param>
        public bool IsPetItem(uint goodsId)
        {
            // 从背包物品中筛选出宠物物品
            var sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            // An item id with no config row returns false instead of going on to the type checks.
            if (sysItem == null)
                return false;
            var goodsType = (GoodsType)sysItem.type;   // 物品类型
            var subType = VoUtils.GetGoodsSubType(goodsId);

            // 宠物物品筛选条件：碎片类型，亲密度物品，思念符
            if (goodsType == GoodsType.Debris && subType == 2)  // 碎片类型
                return true;
            if (goodsType == GoodsType.Other && subType == 1)   //宠物亲密度
                return true;
            if (goodsType == GoodsType.Fabao && subType == 3)   // 宠物思念符
                return true;
            return false;
        }
        /// <summary>
        /// 是否传奇宠物
        /// </summary>
        internal bool IsLegendPet(TrumpVo item)
        {
            // The title comparison is inclusive, so ChuanShuo and every higher title count as
            // legendary.
            var sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(item.trumpId);
            if (sysTrump.title >= (int)PetTitleConst.ChuanShuo)
                return true;
            return false;
        }

        /// <summary>
        /// Clears isAssist on every old assistant, then sets it on every new one, so an id in both
        /// lists ends at 1. refreshList collects the ids found in only one of the two lists: old
        /// {3,5} and new {5,7} refresh {3,7}. UPDATE_ASSIST_STATE fires only when that set is
        /// non-empty. Every id must resolve through GetTrumpByTrumpId, because each result is
        /// dereferenced directly.
        /// </summary>
        public void updateTrumpAssist(uint trumpId, List<uint> assistIds)
        {
            TrumpVo tv = GetTrumpByTrumpId(trumpId);
            List<uint> old = tv.pTrump.assistList;
            List<uint> refreshList = new List<uint>();

            foreach (uint i in old)
            {
                TrumpVo oldAssist = GetTrumpByTrumpId(i);
                oldAssist.pTrump.isAssist = 0;
                if (!assistIds.Contains(i))
                {
                    refreshList.Add(i);
                }
            }

            foreach (uint i in assistIds)
            {
                TrumpVo newAssist = GetTrumpByTrumpId(i);
                newAssist.pTrump.isAssist = 1;
                if (!old.Contains(i))
                {
                    refreshList.Add(i);
                }
            }

            // The caller's list object itself is stored, so later edits to that list show up in
            // assistList.
            tv.pTrump.assistList = assistIds;
            DataUpdateWithParam(UPDATE_ASSIST_LIST, tv);

            if (refreshList.Count > 0)
            {
                DataUpdateWithParam(UPDATE_ASSIST_STATE, refreshList);
            }
        }

        //灵宝洗髓
        public void UpdateTrumpTrainData(TrumpTrainMsg_38_54 info)
        {
            // An unknown instance id is ignored and no event fires. Otherwise the training level
            // and both attribute fields are copied from the message before UPDATE_TRAIN.
            TrumpVo tv = GetTrumpById(info.id);
            if (tv != null)
            {
                tv.pTrump.trainLvl = info.trainLvl;
                tv.pTrump.trainAttr = info.trainAttr;
                tv.pTrump.trainSumAttr = info.trainSumAttr;
                DataUpdate(UPDATE_TRAIN);
            }
        }

        //灵宝洗髓属性升级
        public void UpdateTrumpTrainData(TrumpTrainUpgradeMsg_38_55 info)
        {
            // Same handling for the upgrade message. Both overloads share UPDATE_TRAIN, so one
            // listener covers both.
            TrumpVo tv = GetTrumpById(info.id);
            if (tv != null)
            {
                tv.pTrump.trainLvl = info.trainLvl;
                tv.pTrump.trainAttr = info.trainAttr;
                tv.pTrump.trainSumAttr = info.trainSumAttr;
                DataUpdate(UPDATE_TRAIN);
            }
        }

        //自动洗髓停止
        public void TrumpTrainAutoStop()
        {
            DataUpdate(AUTO_TRAIN_STOP);
        }

        /// <summary>
        /// Maps training slot 0–4 to a property, and any other slot falls back to hp. The slot
        /// order matches GetTrumpTrainVoAttr, so slot n's property pairs with the config value that
        /// method reads.
        /// </summary>
        public static PropertyConst GetTrumpTrainAttrConst(int n)
        {
            switch(n)
            {
                case 0:
                    return PropertyConst.hp;
                case 1:
                    return PropertyConst.hurt;
                case 2:
                    return PropertyConst.hurt_element;
                case 3:
                    return PropertyConst.def_element;
                case 4:
                    return PropertyConst.hurt_final;
                default:
                    break;
            }
            return PropertyConst.hp;
            
        }

        /// <summary>
        /// Slots outside 0–4 return 0. vo defaults to null but is read for slots 0–4, so callers
        /// must pass it for those slots.
        /// </summary>
        public static uint GetTrumpTrainVoAttr(int n, SysTrumpTrainVo vo = null)
        {
            switch (n)
            {
                case 0:
                    return vo.hp;
                case 1:
                    return vo.damage;
                case 2:
                    return vo.elem_dmg;
                case 3:
                    return vo.elem_def;
                case 4:
                    return vo.final;
                default:
                    break;
            }
            return 0;
            
        }
    }
    /// <summary>
    /// One speech row: it applies from startLevel upward, and minTime/maxTime bound the random
    /// pause in seconds.
    /// </summary>
    class TipVo
    {
        public int startLevel;
        public string[] petWords;
        public string[] quoteStrings;
        public int minTime = 20;
        public int maxTime = 30;
    }
}

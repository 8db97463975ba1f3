/*
 * Holds the player's wing state received from the server and answers wing queries for the UI.
 * Server handlers call updateWingInfo, UpdateWingCongeal and updateWingBless. These store the
 * message or change its lists in place, then broadcast a numeric code through DataUpdate so
 * listeners can refresh. The red-dot flag behind ShowTips is computed lazily. Setting
 * NeedReCheckTips to true broadcasts UPDATA_RED_TIPS, and the next read of ShowTips reruns
 * checkAdvancedRedTips once and caches the result. InitConfig must run before the id lists are
 * read. Several methods read wingInfo without a null check, so the wing message must have arrived
 * before they are called.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingMode : BaseMode<WingMode>
    {
        /// <summary>
        /// Codes broadcast through DataUpdate: 1 after a wing is obtained, 2 after wing or congeal
        /// data changes, 5 after equipping, and 6 after a bless value changes.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_9 = 9;
        public readonly int UPDATE_CODE_10 = 10;
        public readonly int UPDATE_CODE_11 = 11;

        /// <summary>
        /// Broadcast each time the red-tip cache is marked stale, so listeners can reread ShowTips.
        /// </summary>
        public readonly int UPDATA_RED_TIPS = 100;

        /// <summary>
        /// Cached result of checkAdvancedRedTips, meaningful only while _needReCheckTips is false.
        /// </summary>
        private bool _isShowTips = false;
        /// <summary>
        /// Starts true so that the first read of ShowTips computes the flag instead of returning
        /// the default false.
        /// </summary>
        private bool _needReCheckTips = true;

        /// <summary>
        /// Attribute list from the latest congeal message; UpdateWingCongeal replaces the reference
        /// rather than copying entries.
        /// </summary>
        public List<PKeyValue> List_Congeal = new List<PKeyValue>();

        public uint[] lastNum = new uint[3];

        public List<PKeyValue> list_TrainValue = new List<PKeyValue>();

        public List<uint> AddInfo = new List<uint>();

        public override bool ShowTips
        {
            get
            {
                // The check runs only when the cache is stale, so repeated reads between wing
                // updates cost nothing.
                if (NeedReCheckTips)
                {
                    _isShowTips = checkAdvancedRedTips();
                    // Clearing the flag through the setter broadcasts nothing, because the setter
                    // notifies only on true.
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set
            {
                _needReCheckTips = value;
                // Only marking the cache stale notifies listeners; they then read ShowTips, which
                // recomputes it.
                if (_needReCheckTips)
                    DataUpdate(UPDATA_RED_TIPS);
            }
        }

        public bool autoBuyItem_advanced = false;
        public bool autoBuyItem_awaken = false;

        public bool isInWingCongeal = false;

        public void updateData()
        {
            DataUpdate(UPDATE_CODE_2);
        }

        #region 配置表
        public List<uint> WingAdvancedIdList { get; private set; }     /* 翅膀进阶id List */
        public List<uint> WingChangeIdList { get; private set; }       /* 翅膀换翼 id List */
        #endregion

        #region 配置表初始化
        public void InitConfig()
        {
            WingAdvancedIdList = new List<uint>();
            WingChangeIdList = new List<uint>();
            // Both lists are filled from the same vo.wing field, so they end up identical. Each
            // holds distinct wing ids in the order they are first met while enumerating the growth
            // table.
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysWingGrowVo>();
            foreach (SysWingGrowVo vo in dic.Values)
            {
                if (!WingAdvancedIdList.Contains((uint)vo.wing))
                {
                    WingAdvancedIdList.Add((uint)vo.wing);
                }

                if (!WingChangeIdList.Contains((uint)vo.wing))
                {
                    WingChangeIdList.Add((uint)vo.wing);
                }
            }
        }
        #endregion

        #region 	翅膀服务器信息



        /// <summary>
        /// 翅膀信息
        /// </summary>
        public WingInfoMsg_51_2 wingInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// 翅膀凝羽信息
        /// </summary>
        public WingCongealMsg_51_9 wingCongealInfo
        {
            get;
            private set;
        }

        public void wingGetSuccsed()
        {
            DataUpdate(UPDATE_CODE_1);
        }

        public void wingEquipedSuccsed()
        {
            DataUpdate(UPDATE_CODE_5);
        }

        public void updateWingBless(uint wingid, uint bless)
        {
            bool isNeed = true;
            // Upsert keyed by wing id: the matching entry's val is overwritten in place, and a new
            // entry is appended only when none matches.
            for (int i = 0; i < wingInfo.awakeBlessList.Count; i++)
            {
                if (wingid == wingInfo.awakeBlessList[i].key)
                {
                    wingInfo.awakeBlessList[i].val = bless;
                    isNeed = false;
                    break;
                }
            }
            if (isNeed)
            {
                PKeyValue vo = new PKeyValue();
                vo.key = wingid;
                vo.val = bless;
                wingInfo.awakeBlessList.Add(vo);
            }
            DataUpdate(UPDATE_CODE_6);
        }

        /// <summary>
        /// 翅膀信息更新协议
        /// </summary>
        /// <param name="info"></param>
        public void updateWingInfo(WingInfoMsg_51_2 info)
        {
            // Marking tips stale broadcasts code 100 before code 2, so the red dot is recomputed
            // against the new message.
            wingInfo = info;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_2);
        }

        public void UpdateWingCongeal(WingCongealMsg_51_9 info)
        {
            wingCongealInfo = info;
            // The view, List_Congeal and wingCongealInfo all end up referring to the same attrList
            // object.
            Singleton<WingAcongealView>.Instance.newWingInfo = info.attrList;
            List_Congeal = info.attrList;
            DataUpdate(UPDATE_CODE_2);
        }

        /// <summary>
        /// Only forwards the new evolve level to the view; no state is stored and no update code is
        /// broadcast.
        /// </summary>
        public void UpdateWingUpInfo(WingEvolveMsg_51_10 info)
        {
            //成功进阶
            Singleton<WingAcongealView>.Instance.showWingCongeal(null, info.evoLvl);
        }


        /// <summary>
        /// 获取翅膀基础属性
        /// </summary>
        public Dictionary<PropertyConst, int> GetWingAttr()
        {
            // att_min is seeded with 0 so the key is always present. growAdd is mapped by
            // position: index 0 to att_max, 1 to def_p, 2 to def_m, so it must hold at most three
            // entries.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            dic[PropertyConst.att_min] = 0;
            PropertyConst[] tmpKeys = { PropertyConst.att_max, PropertyConst.def_p, PropertyConst.def_m };

            for (int i = 0; i < wingInfo.growAdd.Count; i++)
            {
                uint val = wingInfo.growAdd[i];
                dic[tmpKeys[i]] = (int)val;
            }

            // Awaken and change bonuses are added on top through setAttr, and zero values are
            // skipped. For example, growAdd [100,20,30] plus an awakeAdd entry of def_p 5 gives
            // def_p 25.
            foreach (PKeyValue item in wingInfo.awakeAdd)
            {
                if (item.val > 0u)
                {
                    setAttr(dic, item);
                }
            }

            for (int i = 0; i < wingInfo.changeAdd.Count; i++)
            {
                PKeyValue item = wingInfo.changeAdd[i];
                if (item.val > 0u)
                {
                    setAttr(dic, item);
                }
            }
            return dic;
        }

        /// <summary>
        /// Casts the key to PropertyConst, starts a missing key at 0, then adds the value, so
        /// repeated keys from different lists accumulate.
        /// </summary>
        private void setAttr(Dictionary<PropertyConst, int> dic, PKeyValue kv)
        {
            PropertyConst proKey = (PropertyConst)kv.key;
            if (!dic.ContainsKey(proKey))
            {
                dic[proKey] = 0;
            }
            dic[proKey] = dic[proKey] + (int)kv.val;
        }
        #endregion

        #region 翅膀卡级升阶需求
        /// <summary>
        ///    翅膀卡级升阶需求
        /// </summary>
        public bool checkAdvancedRedTips()
        {
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            // No message or no owned wing means nothing to advance.
            if (info == null || info.growList.Count <= 0) {
                return false;
            }
            SysWingGrowVo cfgInfo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            SysWingGrowVo nextCfgInfo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level + 1);
            // A missing row for the next level means the wing is at the top level.
            if (nextCfgInfo == null) {
                return false;
            }

            // The wing level may not reach past the player's level.
            if (info.level >= MeVo.instance.Level) {
                return false;
            }

            // canUp becomes true if any stat is still below the current level's cap. If every stat
            // has reached its cap, the method returns true at once without checking the cost. For
            // example, growAdd [500,200,200] against caps 500, 200, 200 gives canUp false and the
            // tip shows.
            if (info.growAdd.Count > 0) {
                bool canUp = false;
                for (int j = 0; j < info.growAdd.Count; j++) {
                    switch (j) {
                    case 0:
                        if (info.growAdd[j] < cfgInfo.att_max) {
                            canUp = true;
                        }
                        break;
                    case 1:
                        if (info.growAdd[j] < cfgInfo.def_p) {
                            canUp = true;
                        }
                        break;
                    case 2:
                        if (info.growAdd[j] < cfgInfo.def_m) {
                            canUp = true;
                        }
                        break;
                    }
                }

                if (!canUp) {
                    return true;
                }
            }

            // The parsed goods array is used as [itemId, requiredCount].
            int[] itemArr = StringUtils.GetStringToInt(cfgInfo.goods);
            //判断物品数量是否够
            SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemArr[0]);
            int itemDataSum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemInfo.id);

            // The tip shows only when both the gold cost and the item count are covered. For
            // example, a required count of 3 with 2 in the bag returns false.
            return (ulong)cfgInfo.gold <= MeVo.instance.gold &&
                     itemArr[1] <= itemDataSum;
        }
        #endregion

        #region 翅膀品阶提示
        /// <summary>
        /// 翅膀品阶提示
        /// </summary>
        public bool checkAwakenRedTips()
        {
            // Returns true as soon as any owned wing can be awakened.
            if (wingInfo.growList.Count <= 0) {
                return false;
            }
            foreach (var keyValue in wingInfo.growList) {
                if (checkWingCanWaken(keyValue.key)) {
                    return true;
                }
            }
            return false;
        }

        public bool checkWingCanWaken(uint wingId)
        {
            // This local shadows the wingInfo property; it is the growList entry, whose val is the
            // wing's current star.
            PKeyValue wingInfo = Singleton<WingMode>.Instance.FindOwnWing(wingId);
            byte nextWingStar = 0; // 下一个品阶
            byte CurWingStar = 0;
            if (wingInfo != null) {
                // The star is truncated to a byte; the next star is the current one plus one.
                nextWingStar = (byte)(wingInfo.val + 1);
                CurWingStar = (byte)wingInfo.val;
            } else {
                return false;
            }
            // No config row for the next star means the wing is already at its highest star.
            if (BaseDataMgr.instance.GetWingAwakenVo(wingId, nextWingStar) == null) {
                return false;
            }
            SysWingAwakeVo cfgCurData = BaseDataMgr.instance.GetWingAwakenVo(wingId, CurWingStar);
            // The cost comes from the current star's row: goods[0] is the item id and goods[1] the
            // required count.
            int[] itemArr = cfgCurData.goods;
            
            //判断物品数量是否够
            SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemArr[0]);
            int itemDataSum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemInfo.id);
            return itemDataSum >= itemArr[1];
        }

        #endregion

        #region 翅膀信息
        public byte GetWingStar(uint wingId)
        {
            // Returns 0 both for an unowned wing and for an owned wing at star 0.
            PKeyValue wingInfo = FindOwnWing(wingId);
            if (wingInfo != null)
            {
                return (byte)wingInfo.val;
            }
            else
            {
                return 0;
            }
        }

        public PKeyValue FindOwnWing(uint wingId)
        {
            if(wingInfo == null)
                return null;
            
            // A linear search that returns the live entry, so changing its val changes wingInfo
            // itself.
            foreach (var keyValue in wingInfo.growList) {
                if (wingId == keyValue.key) {
                    return keyValue;
                }
            }
            return null;
        }

        public int GetGrowWingCount()
        {
            if(wingInfo == null)
                return 0;
            return wingInfo.growList.Count;
        }

        public float FindWingBless(uint wingId)
        {
            if(wingInfo == null)
                return 0f;
            
            // Returns the bless value as a float, or 0 when there is no message or no entry for
            // the wing.
            foreach (var keyValue in wingInfo.awakeBlessList) {
                if (wingId == keyValue.key) {
                    return keyValue.val;
                }
            }
            return 0f;
        }

        #endregion

        public bool FindOwnWingAll(uint wingId) {
            SysEquipVo cfgGoods = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
            if (cfgGoods == null) {
                return false;
            }
            // The equip subtype decides which list proves ownership: advanced wings are looked up
            // in growList by key, transformation wings in changeList.
            if (cfgGoods.subtype == (int)GoodsConst.WingSubType.Advanced) {
                //Wing
                return Singleton<WingMode>.Instance.FindOwnWing(wingId) != null;
            } else if (cfgGoods.subtype == (int)GoodsConst.WingSubType.Transformation) {
                //A_WingRandom
                return wingInfo != null && wingInfo.changeList.Contains(wingId);
            }
            return false;
        }

        public List<PKeyValue> GetWingGrowAttrs(uint lv = 0u)
        {
            // The config row for lv must exist, since its fields are read without a null check.
            // The default lv of 0 reads the level-0 row.
            SysWingGrowVo cfgWingLv = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(lv);
            PKeyValue att = new PKeyValue() { key = (uint)PropertyConst.att_max, val = (uint)cfgWingLv.att_max };
            PKeyValue def_p = new PKeyValue() { key = (uint)PropertyConst.def_p, val = (uint)cfgWingLv.def_p };
            PKeyValue def_m = new PKeyValue() { key = (uint)PropertyConst.def_m, val = (uint)cfgWingLv.def_m };

            return new List<PKeyValue>() { att, def_p, def_m };
        }

        /// <summary>
        /// 翅膀图鉴显示的
        /// </summary>
        public PGoods CreateSimpleWing(uint goodsId, uint lv = 0u) {
            SysEquipVo cfgGoods = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            PGoods data = new PGoods();

            data.goodsId = goodsId;
            // Builds display-only goods placed in the wing slot with a count of 1.
            data.pos = (byte)GoodsConst.POS_WING;
            data.count = 1;

            PEquip equip = new PEquip();
            equip.wingAttr = GetWingGrowAttrs(lv);
            data.equip.Add(equip);

            // The fight point is computed from the three growth stats only, with no awaken or
            // change bonuses.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < equip.wingAttr.Count; i++) {
                dic[(PropertyConst)equip.wingAttr[i].key] = (int)equip.wingAttr[i].val;
            }
            equip.fightPoint = (uint)GoodsConst.CalcFightPoint(dic);

            return data;
        }
    }
}

/*
 * Keeps the client-side wardrobe state for three categories (god, fashion, wing), applies server
 * messages to it, and broadcasts change codes through DataUpdate and DataUpdateWithParam so views
 * can refresh. The lists are kept sorted with equipped entries first, then by expiry. After each
 * full or partial info update, updateNotice queues entries that are within an hour of expiry and
 * arms a timer to check the rest again later. notice then shows one renewal alert at a time on one
 * map. Attribute helpers combine configuration tables with owned entries to total the stats for
 * display and fight-point calculation.
 */
using System;
using System.Collections.Generic;
using Proto;
using com.game;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.Public.Message;
using com.game.data;

using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Closet;
using com.game.utils;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.module.SystemData;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.core;

namespace Com.Game.Module.Closet
{
    class ClosetMode : BaseMode<ClosetMode>
    {
        public readonly int UPDATE_1 = 1;
        public readonly int UPDATE_2 = 2;
        public readonly int UPDATE_6 = 6;
        public static byte AUTO_STOP=10;
        public byte UPDATE_INFUSE_COST_INFO = 7;
        public byte UPDATE_INFUSE = 8;
        public byte UPDATE_CHANGE_COLOR = 9;
        /// <summary>
        /// UPDATE_DYE_INFO and UPDATE_RECAST share the value 11, and UPDATE_RED_TIPS shares 10 with
        /// AUTO_STOP, so listeners cannot tell those pairs apart by code alone.
        /// </summary>
        public readonly int UPDATE_DYE_INFO = UPDATE_RECAST;
        public readonly int UPDATE_RED_TIPS = 10;
        public const int UPDATE_RECAST = 11;
        public static byte Fashion_Max_Star = 10;

        /// <summary>
        /// Set by UpdateInfuseCostInfo from the server list and null until the first one arrives.
        /// </summary>
        public List<PCustomDataType.PWardrobePourCost> ListInfuseCostInfo { get; private set; }
        public DyeInfoVO dyeInfo;
        /// <summary>
        /// Lazily built list of distinct dye_source ids; null means isDyeSource rebuilds it on its
        /// next call.
        /// </summary>
        private List<uint> dyeSourceIds;
        public void ClearDyeSource()
        {
            dyeSourceIds = null;
        }

        /// <summary>
        /// On first use, collects each distinct nonzero dye_source from wardrobe configs whose
        /// fashion display is not closed. Later calls only search the cached list, until
        /// ClearDyeSource resets it.
        /// </summary>
        public bool isDyeSource(uint id)
        {
            if (dyeSourceIds == null)
            {
                dyeSourceIds = new List<uint>();
                var sourceVos = BaseDataMgr.instance.GetDataListByType<SysWardrobeVo>();
                sourceVos = sourceVos.FindAll(o => { return o.dye_source != 0 && !GameConfig.IsDisplayClose(o.id, DisplayCloseType.Fashion); });
                foreach (var item in sourceVos)
                {
                    if (dyeSourceIds.IndexOf(item.dye_source) == -1)
                    {
                        dyeSourceIds.Add(item.dye_source);
                    }
                }
            }
            return dyeSourceIds.IndexOf(id) == -1 ? false : true;
        }
        public void updateDyeInfo(WardrobeDyeMsg_72_12 info)
        {
            dyeInfo = new DyeInfoVO(info);
            DataUpdate(UPDATE_DYE_INFO);
        }
        public void updateDyeInfo(WardrobeDyeInfoMsg_72_11 info)
        {
            this.dyeInfo = new DyeInfoVO(info);
            DataUpdate(UPDATE_DYE_INFO);
        }

        /// <summary>
        /// True only while a dye record exists and its overTime is still after the current server
        /// time.
        /// </summary>
        public bool isDying()
        {
            if (this.dyeInfo == null || dyeInfo.overTime <= ServerTime.Instance.Timestamp)
            {
                return false;
            }
            return true;
        }

        private bool _needReCheckTips = true;
        private bool _isShowTips;
        /// <summary>
        /// The result of checkRedTips is cached and recomputed only after NeedReCheckTips is set to
        /// true. The getter clears the private field directly so reading it does not raise
        /// UPDATE_RED_TIPS again.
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

        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            // Setting either value raises UPDATE_RED_TIPS, so listeners read ShowTips again, and
            // it recomputes when the flag is true.
            set
            {
                _needReCheckTips = value;
                DataUpdate(UPDATE_RED_TIPS);
            }
        }

        /// <summary>
        /// Every category key is created up front, so closetInfo[type] finds a list for these three
        /// types; a type value outside them throws on lookup.
        /// </summary>
        public Dictionary<ClosetDataType, List<PCustomDataType.PWardrobe>> closetInfo = new Dictionary<ClosetDataType, List<PCustomDataType.PWardrobe>>()
	    {
		    {ClosetDataType.god,new List<PCustomDataType.PWardrobe>()},
            {ClosetDataType.fashion,new List<PCustomDataType.PWardrobe>()},
		    {ClosetDataType.wing,new List<PCustomDataType.PWardrobe>()},
	    };

        /// <summary>
        /// Both lists are null until InitConfig runs. GetActiveNeedGoodsId, and through it
        /// CanActive, iterate SysClosetItemList.
        /// </summary>
        public List<SysItemVo> SysClosetItemList;
        public List<SysItemVo> SysFumoDebrisList;
        public void InitConfig()
        {
            SysFumoDebrisList = new List<SysItemVo>();
            SysClosetItemList = new List<SysItemVo>();
            foreach (SysItemVo item in BaseDataMgr.instance.GetDicByType<SysItemVo>().Values)
            {
                // && binds before ||, so this matches type 20 with subtype 2 or 3, or the single
                // id 100086, which is always put at the front of the debris list.
                if (item.type == 20 && (item.subtype == 3 || item.subtype == 2) || item.id == 100086)
                {
                    if (item.id == 100086)
                    {
                        SysFumoDebrisList.Insert(0, item);
                    }
                    else
                    {
                        SysFumoDebrisList.Add(item);
                    }

                }
                if (GoodsConst.isClosetItem((uint)item.id))
                {
                    SysClosetItemList.Add(item);
                }
            }
        }

        /// <summary>
        /// type 0 is a full snapshot: every category is cleared and refilled. Any other type
        /// updates only that category and replaces an existing entry with the same id. In both
        /// cases each received id gets a timePass entry of 0 so the expiry timer tracks it again.
        /// The lists are then re-sorted, and expiry notices are recomputed before UPDATE_1 is
        /// raised.
        /// </summary>
        internal void UpdateInfo(WardrobeInfoMsg_72_1 message)
        {
            if (message.type == 0)
            {
                foreach (var typeWardrobes in closetInfo.Values)
                {
                    typeWardrobes.Clear();
                }
                foreach (var item in message.list)
                {
                    ClosetDataType type = (ClosetDataType)item.type;
                    closetInfo[type].Add(item);
                    timePass[item.id] = 0;
                }
                foreach (var typeWardrobes in closetInfo.Values)
                {
                    typeWardrobes.Sort(sort);
                }
            }
            else
            {
                ClosetDataType type = (ClosetDataType)message.type;
                foreach (var item in message.list)
                {
                    PCustomDataType.PWardrobe oldData = getMyWardrobe(item.id);
                    if (oldData == null)
                    {
                        closetInfo[type].Add(item);
                    }
                    else
                    {
                        closetInfo[type].Remove(oldData);
                        closetInfo[type].Add(item);
                    }
                    timePass[item.id] = 0;
                }
                closetInfo[type].Sort(sort);
            }
            updateNotice();
            DataUpdate(UPDATE_1);

        }

        /// <summary>
        /// Needed for the map-change path of notice; without it, queued alerts appear only when
        /// updateNotice or the timer calls notice.
        /// </summary>
        internal void RegistHandler()
        {
            MapMode.Instance.dataUpdated += changeMap;
        }
        /// <summary>
        /// isShow is true while an alert is open, so only one alert shows at a time. listIdNoticed
        /// records ids already alerted and is never cleared here, so each id is alerted at most
        /// once. isFirst makes the first notice call do nothing.
        /// </summary>
        bool isShow;
        List<uint> listIdNoticed = new List<uint>();
        bool isFirst = true;
        /// <summary>
        /// Map code 40010 clears isFirst before calling notice, so alerts can appear after that
        /// event even if no earlier notice call ran.
        /// </summary>
        private void changeMap(object sender, int code)
        {
            if (sender == MapMode.Instance && code == 40010)
            {
                isFirst = false;
                notice();
            }
        }
        /// <summary>
        /// Takes ids from the front of listNoticeIds and skips, by recursion, any already alerted.
        /// It shows a renewal choice only on map 10000 and only when no other alert is open. Both
        /// buttons clear isShow and call notice again, which chains through the queue; the confirm
        /// button first sends request4 for the id.
        /// </summary>
        private void notice()
        {
            if (isFirst)
            {
                isFirst = false;
                return;
            }
            if (listNoticeIds.Count > 0 && MapParser.Instance.MapId == 10000 && !isShow)
            {
                uint id = listNoticeIds[0];
                listNoticeIds.RemoveAt(0);
                if (listIdNoticed.Contains(id))
                {
                    notice();
                    return;
                }
                listIdNoticed.Add(id);
                isShow = true;
                SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
                    string content = string.Format(LanguageManager.GetWord("ClosetMode_100")
                        , wardrobeVo.name, wardrobeVo.renew);
                    ConfirmMgr.Instance.ShowSelectOneAlert(content, "SELECT_ONE", () =>
                    {
                        ClosetControl.Instance.request4(id);
                        isShow = false;
                        notice();
                    },
                    
                    LanguageManager.GetWord("ClosetMode_200"), () => { isShow = false; notice(); },LanguageManager.GetWord("ClosetMode_300"));
            }
        }
        /// <summary>
        /// Ids waiting for a renewal alert, added by updateNotice and closetDelayHandler and taken
        /// from the front by notice.
        /// </summary>
        List<uint> listNoticeIds = new List<uint>();
        /// <summary>
        /// The keys are the ids the expiry timer still checks. updateNotice drops expired and
        /// permanent entries, and closetDelayHandler drops each entry once it is queued.
        /// </summary>
        Dictionary<uint,uint> timePass = new Dictionary<uint, uint>();
        /// <summary>
        /// Holds the earliest expiry, then becomes the delay the timer was armed with;
        /// closetDelayHandler reuses it as the elapsed time.
        /// </summary>
        uint expireMin = uint.MaxValue;
        /// <summary>
        /// Scans every entry: expired or permanent ones (expire 0) stop being tracked, ones within
        /// 3600 of expiry are queued once, and the rest feed the earliest expiry.
        /// </summary>
        private void updateNotice()
        {
            expireMin = uint.MaxValue;
            foreach (var typeWardrobes in closetInfo.Values)
            {
                foreach (var item in typeWardrobes)
                {
                    if (IsOutDate(item) || isForeverCloset(item.id))
                    {
                        timePass.Remove(item.id);
                        continue;
                    }
                    if (item.expire - ServerTime.Instance.Timestamp <= 3600)
                    {
                        if (!listNoticeIds.Contains(item.id))
                        {
                            listNoticeIds.Add(item.id);
                        }
                    }
                    else
                    {
                        uint timeOut = item.expire;
                        if (timeOut < expireMin)
                        {
                            expireMin = timeOut;
                        }
                    }
                }
            }
            notice();
            // Cancels any pending timer for the handler so that only one is armed after each
            // rescan.
            vp_Timer.CancelAll("closetDelayHandler");
            if (expireMin != uint.MaxValue)
            {
                // Delay until the earliest entry reaches the one-hour window; e.g. expire 10000 at
                // time 1000 gives 10000 - 1000 - 3600 = 5400.
                expireMin = expireMin - (uint)ServerTime.Instance.Timestamp - 3600u;
                vp_Timer.In(expireMin, closetDelayHandler);
            }
        }

        /// <summary>
        /// Timer callback. Each tracked entry's offset grows by the delay that just elapsed, and
        /// the remaining time is measured against the current server time before comparing it to
        /// the one-hour window. Entries that enter the window are queued and stop being tracked, and the next
        /// shortest delay is re-armed.
        /// </summary>
        private void closetDelayHandler()
        {
            List<uint> timekeys = new List<uint>(timePass.Keys);
            foreach (uint i in timekeys)
            {
                // Adds the delay that was armed, read from expireMin before it is reset below.
                timePass[i] += expireMin;
            }
            expireMin = uint.MaxValue;
            foreach (var typeWardrobes in closetInfo.Values)
            {
                foreach (var item in typeWardrobes)
                {
                    // Entries that are no longer tracked (expired, permanent or already queued)
                    // are skipped.
                    if (!timePass.ContainsKey(item.id))
                    {
                        continue;
                    }
                    if (item.expire - ServerTime.Instance.Timestamp <= 3600)
                    {
                        if (!listNoticeIds.Contains(item.id))
                        {
                            listNoticeIds.Add(item.id);
                        }
                        timePass.Remove(item.id);
                    }
                    else
                    {
                        // Time left until this entry enters the window; e.g. expire 9000 at time
                        // 4000 gives 9000 - 4000 - 3600 = 1400.
                        uint timeOut = item.expire - (uint)(ServerTime.Instance.Timestamp) - 3600u;
                        if (timeOut < expireMin)
                        {
                            expireMin = timeOut;
                        }
                    }
                }
            }
            notice();

            if (expireMin != uint.MaxValue)
            {
                vp_Timer.In(expireMin, closetDelayHandler);
            }
        }


        /// <summary>
        /// Equipped entries come first. When both have the same equip state, the smaller expire
        /// comes first, so an expire of 0 comes before timed entries. E.g. a equipped and b not
        /// returns -1.
        /// </summary>
        private int sort(PCustomDataType.PWardrobe a, PCustomDataType.PWardrobe b)
        {
            if (a.isEquip != b.isEquip)
            {
                return b.isEquip ? 1 : -(a.isEquip ? 1 : 0);
            }
            else
            {
                return (int)(a.expire - b.expire);
            }
        }

        /// <summary>
        /// Equipping first clears isEquip on every entry in the same category, so each category
        /// keeps at most one equipped entry; unequipping touches only this entry. Unknown ids are
        /// ignored.
        /// </summary>
        internal void UpdateEquiped(uint id, bool isEquiped)
        {
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(id);
            if (wardrobe != null)
            {
                ClosetDataType type = (ClosetDataType)wardrobe.type;
                if (isEquiped)
                {
                    foreach (var item in closetInfo[type])
                    {
                        item.isEquip = false;
                    }
                }
                wardrobe.isEquip = isEquiped;
                closetInfo[type].Sort(sort);
                DataUpdate(UPDATE_2);
            }
        }

        /// <summary>
        /// Does not re-sort, so the list keeps the order of the old expire value until the next
        /// sort.
        /// </summary>
        internal void UpdateExpire(uint id, uint expire)
        {
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(id);
            if (wardrobe != null)
            {
                wardrobe.expire = expire;
                DataUpdate(UPDATE_1);
            }
        }

        /// <summary>
        /// When the level moves from below 7 to exactly 7, a message with the item name is shown
        /// and the category is re-sorted. Unknown ids are ignored.
        /// </summary>
        internal void UpdateStren(WardrobeStrenMsg_72_5 message)
        {
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(message.id);
            if (wardrobe != null)
            {
                bool sortInfo = false;
                if (message.strenLvl == 7 && wardrobe.strenLvl < 7)
                {
                    sortInfo = true;
                }
                wardrobe.expire = message.expire;
                wardrobe.strenExp = message.strenExp;
                wardrobe.strenLvl = message.strenLvl;

                if (sortInfo)
                {
                    SysWardrobeVo ward = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wardrobe.id);
                    MessageManager.Show(ward.name + LanguageManager.GetWord("ClosetMode_400"),MessageManager.ShowType.NORMAL);
                    closetInfo[(ClosetDataType)wardrobe.type].Sort(sort);
                }
                DataUpdate(UPDATE_1);
            }
        }

        /// <summary>
        /// Finds the highest color among enchant slots that are new or differ from the stored slot
        /// in color, type or value; if nothing was stored, every new slot counts. E.g. stored
        /// [(2,a,5)] and new [(2,a,5),(4,b,3)] gives 4, while identical lists give 0. That color is
        /// sent with UPDATE_CHANGE_COLOR, followed by UPDATE_6.
        /// </summary>
        internal void UpdateFumo(uint id, List<PCustomDataType.PWardrobeEnchant> enchantAttr)
        {
            uint color = 0;
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(id);
            if (wardrobe != null)
            {
                if (wardrobe.enchantAttr != null && wardrobe.enchantAttr.Count > 0)
                {
                    for (int i = 0; i < enchantAttr.Count; i++)
                    {
                        PCustomDataType.PWardrobeEnchant j = enchantAttr[i];
                        if (i >= wardrobe.enchantAttr.Count)
                        {
                            if (j.color > color)
                            {
                                color = j.color;
                            }
                        }
                        else
                        {
                            if (j.color != wardrobe.enchantAttr[i].color || j.type != wardrobe.enchantAttr[i].type || j.val != wardrobe.enchantAttr[i].val)
                            {
                                if (j.color > color)
                                {
                                    color = j.color;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (enchantAttr.Count > 0)
                    {
                        for (int i = 0; i < enchantAttr.Count; i++)
                        {
                            if (enchantAttr[i].color > color)
                            {
                                color = enchantAttr[i].color;
                            }
                        }
                    }
                }

                wardrobe.enchantAttr = enchantAttr;
                DataUpdateWithParam(UPDATE_CHANGE_COLOR, color);
                DataUpdate(UPDATE_6);
            }
        }

        /// <summary>
        /// True only for an unowned id whose unlocking item exists in the config and has a count
        /// above zero in the bag.
        /// </summary>
        public bool CanActive(uint id)
        {
            if (IsOwn(id))
            {
                return false;
            }
            uint itemId = GetActiveNeedGoodsId(id);
            if (itemId > 0)
            {
                return Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId) > 0;
            }
            return false;
        }

        public uint GetActiveNeedGoodsId(uint id)
        {
            foreach (var item in SysClosetItemList)
            {
                uint closetid = getClosetIdFromItemOhter(item);
                if (closetid == id)
                {
                    return (uint)item.id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Takes the first comma-separated number of other after removing leading brackets, e.g.
        /// "[1004,1]" gives 1004; uint.Parse throws on a non-numeric value.
        /// </summary>
        public uint getClosetIdFromItemOhter(SysItemVo i)
        {
            return uint.Parse(i.other.TrimStart('[').Split(',')[0]);
        }

        public bool IsOwnById(uint goodsId)
        {
            if (!GoodsConst.isClosetItem(goodsId))
            {
                return false;
            }
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            string[] strColsetId = itemVo.other.TrimStart('[').Split(',');
            if (strColsetId != null && strColsetId.Length > 0)
            {
                UInt32 closetId = UInt32.Parse(strColsetId[0]);
                return IsOwn(closetId);
            }
            return false;
        }

        public bool IsOwn(uint id)
        {
            return (getMyWardrobe(id) != null);
        }

        public PCustomDataType.PWardrobe getMyWardrobe(uint id)
        {
            foreach (var typeWardrobes in closetInfo.Values)
            {
                foreach (var item in typeWardrobes)
                {
                    if (item.id == id)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Permanent means owned with expire 0; unowned ids return false.
        /// </summary>
        public bool isForeverCloset(uint id)
        {
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(id);
            return wardrobe != null && wardrobe.expire == 0;
        }

        private bool checkRedTips()
        {
            return checkFashionNeedRedTips() || checkLightWeaponNeedRedTips();
        }

        public bool checkFashionNeedRedTips()
        {
            return false;
        }

        public bool checkLightWeaponNeedRedTips()
        {
            return false;
        }

        /// <summary>
        /// Returns fixed texts for unowned, permanent or expired entries, and otherwise the
        /// remaining time to expiry formatted by TimeUtil.
        /// </summary>
        public string GetClosetTimeDesc(uint id)
        {
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(id);
            if (wardrobe == null)
            {
                return LanguageManager.GetWord("ClosetMode_700");
            }
            else
            {
                if (wardrobe.expire == 0)
                {
                    return LanguageManager.GetWord("ClosetMode_500");
                }
                else
                {
                    if (IsOutDate(wardrobe))
                    {
                        return LanguageManager.GetWord("ClosetMode_600");
                    }
                    return TimeUtil.GetTimeDdHhmmss2((int)(wardrobe.expire - ServerTime.Instance.Timestamp));
                }
            }
        }

        public bool IsOutDate(PCustomDataType.PWardrobe data)
        {
            // expire 0 marks a permanent entry, which never counts as out of date.
            return data.expire > 0 && data.expire - ServerTime.Instance.Timestamp < 0;
        }

        public string GetClosetName(string name)
        {
            return string.Format("[4e321e]{0}[-]", name);
        }

        /// <summary>
        /// The base value is att[1] plus str[0..strenLv-1], each multiplied by the owned entry's
        /// dyeMulti (1 when unowned or 0). E.g. att[1] 100, str [10,20], strenLv 2 and dyeMulti 2
        /// give 200 + 20 + 40 = 260. strenLv must not exceed the length of str.
        /// </summary>
        public uint GetClosetBaseAttr(uint id, byte strenLv)
        {

            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            uint mulit = 1;
            PCustomDataType.PWardrobe wardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            if (wardrobe != null && wardrobe.dyeMulti > 0)
            {
                mulit = wardrobe.dyeMulti;
            }
            uint att = vo.att[1] * mulit;
            for (int i = 0; i < strenLv; i++)
            {
                att += vo.str[i] * mulit;
            }
            return att;
        }

        public uint GetClosetBaseAttr(uint id)
        {
            PCustomDataType.PWardrobe wardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            return GetClosetBaseAttr(id, wardrobe == null ? (byte)0 : wardrobe.strenLvl);
        }

        public string GetFumoAttrDesc(PCustomDataType.PWardrobeEnchant i)
        {
            // Percentage values are stored in hundredths of a percent, e.g. 1500 shows as 15%.
            string val = i.isPerc ? (i.val / 100) + "%" : i.val.ToString();
            return ColorUtils.GetEquipColor(i.color, VoUtils.RoleAttrFormat1(i.type, val));
        }

        public string GetRecastAttrDesc(PCustomDataType.PWardrobeEnchant i)
        {
            string val = i.isPerc ? (i.val / 100) + "%" : i.val.ToString();
            return ColorUtils.GetEquipColor(i.color, VoUtils.RoleAttrFormat1(i.type, val));
        }

        /// <summary>
        /// Copies the recast level, exp and attributes onto the owned entry; the id must be owned,
        /// since the entry is used without a null check.
        /// </summary>
        public void UpdateRecastInfo(WardrobeRecastMsg_72_9 recast)
        {
            PCustomDataType.PWardrobe data = getMyWardrobe(recast.id);
            data.recastLvl = recast.recastLvl;
            data.recastExp = recast.recastExp;
            data.recastAttr = recast.recastAttr;
            DataUpdate(UPDATE_RECAST);
        }

        /// <summary>
        /// Resets recast progress and clears its attributes; the id must be owned and recastAttr
        /// must be non-null.
        /// </summary>
        public void UpdateRecastInfoReset(uint id)
        {
            PCustomDataType.PWardrobe data = getMyWardrobe(id);
            data.recastLvl = 0;
            data.recastExp = 0;
            data.recastAttr.Clear();
            DataUpdate(UPDATE_RECAST);
        }

        /// <summary>
        /// attr_percent is in ten-thousandths: 500 on a value of 2000 gives +100, or +1% for a
        /// percentage attribute. Returns empty text when the level gives no bonus.
        /// </summary>
        public string GetRecastAttrAddDesc(PCustomDataType.PWardrobeEnchant i, ushort lv)
        {
            SysWardrobeRecastVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeRecastVo>(lv);
            if (vo.attr_percent == 0)
            {
                return string.Empty;
            }
            int attrValue = (int)(vo.attr_percent * i.val / 10000);
            string val = i.isPerc ? (attrValue / 100) + "%" : attrValue.ToString();
            return ColorUtils.GetEquipColor(i.color, "+" + val);
        }
        /// <summary>
        /// Number of items needed to fill the rest of the level's exp, using each item's value and
        /// rounding up. E.g. exp 1000, current 250 and value 100 give ceil(7.5) = 8. Returns 0 when
        /// the level needs no exp.
        /// </summary>
        public int getNextNeedCount(uint soulId, ushort lv, uint exp)
        {
            SysWardrobeRecastVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeRecastVo>(lv);
            if (vo.exp == 0)
            {
                return 0;
            }
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(soulId);
            int needExp = (int)(vo.exp - exp);
            return (int)Math.Ceiling(needExp * 1f / int.Parse(itemVo.value));
        }

        /// <summary>
        /// effect[0] is the attribute type, effect[1] equal to 1 marks a percentage, and effect[2]
        /// is the value.
        /// </summary>
        public string GetSuitEffectDesc(SysWardrobeSuit i)
        {
            string val = i.effect[1] == 1 ? (i.effect[2] / 100) + "%" : i.effect[2].ToString();
            return VoUtils.RoleAttrFormat1((int)i.effect[0], val);
        }

        /// <summary>
        /// A suit counts only for the player's job and only when every form id is owned and not
        /// expired; a suit with an empty form list counts as active.
        /// </summary>
        public List<SysWardrobeSuit> GetActiveSuit()
        {
            List<SysWardrobeSuit> activeSuits = new List<SysWardrobeSuit>();
            foreach (SysWardrobeSuit item in BaseDataMgr.instance.GetDicByType<SysWardrobeSuit>().Values)
            {
                if (item.job != MeVo.instance.job)
                {
                    continue;
                }
                bool active = true;
                foreach (uint i in item.form)
                {
                    PCustomDataType.PWardrobe ward = Singleton<ClosetMode>.Instance.getMyWardrobe(i);
                    if (ward == null || Singleton<ClosetMode>.Instance.IsOutDate(ward))
                    {
                        active = false;
                        break;
                    }
                }
                if (active)
                {
                    activeSuits.Add(item);
                }
            }
            return activeSuits;
        }

        /// <summary>
        /// Adds the base and enchant stats of every non-expired entry, then adds each active suit's
        /// effect[2] under its effect[0] attribute.
        /// </summary>
        public Dictionary<PropertyConst, int> GetTotalAttrDic()
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            foreach (var typeWardrobes in closetInfo.Values)
            {
                foreach (var item in typeWardrobes)
                {
                    if (IsOutDate(item))
                    {
                        continue;
                    }
                    GetAttrDic(dic, item);
                }
            }
            List<SysWardrobeSuit> suits = GetActiveSuit();
            foreach (SysWardrobeSuit i in suits)
            {
                DicAddValue(dic, (PropertyConst)i.effect[0], (int)i.effect[2]);
            }
            return dic;
        }

        private static void DicAddValue(Dictionary<PropertyConst, int> dic, PropertyConst key, int value)
        {
            if (dic.ContainsKey(key))
            {
                dic[key] += value;
            }
            else
            {
                dic.Add(key, value);
            }
        }

        /// <summary>
        /// Creates the dictionary when given null, as GetFightPoint does. Each enchant adds its
        /// value plus a rounded-up share from the matching pour slot, in ten-thousandths. E.g.
        /// value 200 with pour 1500 gives 200 + 30 = 230; slots without a pour value add only the
        /// base.
        /// </summary>
        private Dictionary<PropertyConst, int> GetAttrDic(Dictionary<PropertyConst, int> dic, PCustomDataType.PWardrobe j)
        {
            if (dic == null)
            {
                dic = new Dictionary<PropertyConst, int>();
            }
            SysWardrobeVo config = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(j.id);
            DicAddValue(dic, (PropertyConst)config.att[0], (int)GetClosetBaseAttr(j.id));
            for (int i = 0; i < j.enchantAttr.Count; i++)
            {
                PCustomDataType.PWardrobeEnchant i2 = j.enchantAttr[i];
                float percent = i < j.pourList.Count ? j.pourList[i] / 10000f : 0;
                DicAddValue(dic, (PropertyConst)i2.type, (int)(i2.val + Math.Ceiling(i2.val * percent)));
            }
            return dic;
        }

        public ulong GetFightPoint(PCustomDataType.PWardrobe j)
        {
            return GoodsConst.CalcFightPoint(GetAttrDic(null, j), true);
        }
        /// <summary>
        /// Jobs 1 to 3 map to fixed ids; any other job gives 0.
        /// </summary>
        public uint GetMarryFashionID(int job)
        {
            if (job == 1)
            {
                return 1004;
            }
            else if (job == 2)
            {
                return 1005;
            }
            else if (job == 3)
            {
                return 1006;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Computes the gain per slot against the stored pour values, counting new slots in full,
        /// then stores the server list. E.g. stored [100,200] and received [150,200,50] give
        /// [50,0,50]. The id must be owned, since the entry is used without a null check.
        /// </summary>
        public void UpdateInfuse(WardrobeOnekeyPourMsg_72_10 msg)
        {
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(msg.id);
            List<ushort> addlist = new List<ushort>();
            for (int i = 0, max = msg.pourList.Count; i < max; i++)
            {
                if (i >= wardrobe.pourList.Count)
                {
                    addlist.Add(msg.pourList[i]);
                }
                else
                {
                    addlist.Add((ushort)(msg.pourList[i] - wardrobe.pourList[i]));
                }
            }
            wardrobe.pourList = msg.pourList;
            DataUpdateWithParam(UPDATE_INFUSE, new com.game.Public.core.Tuple<uint, List<ushort>>()
            {
                item1 = msg.id,
                item2 = addlist,
            });
        }
        /// <summary>
        /// Applies the increments locally, appending slots beyond the stored length, and broadcasts
        /// them in the same shape as the server-driven overload. The id must be owned.
        /// </summary>
        public void UpdateInfuse(uint id, List<ushort> increments)
        {
            PCustomDataType.PWardrobe wardrobe = getMyWardrobe(id);
            for (int i = 0, max = increments.Count; i < max; i++)
            {
                if (i >= wardrobe.pourList.Count)
                {
                    wardrobe.pourList.Add(increments[i]);
                }
                else
                {
                    wardrobe.pourList[i] += increments[i];
                }
            }
            DataUpdateWithParam(UPDATE_INFUSE, new com.game.Public.core.Tuple<uint, List<ushort>>()
            {
                item1 = id,
                item2 = increments,
            });
        }

        /// <summary>
        /// Only broadcasts AUTO_STOP and changes no state.
        /// </summary>
        public void StopAutoInfuse()
        {
            DataUpdate(AUTO_STOP);
        }

        internal void UpdateInfuseCostInfo(List<PCustomDataType.PWardrobePourCost> costList)
        {
            ListInfuseCostInfo = costList;
            DataUpdate(UPDATE_INFUSE_COST_INFO);
        }
    }
}

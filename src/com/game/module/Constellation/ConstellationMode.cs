/*
 * Keeps the player's equipped constellation items in two lists, common and holy, and raises
 * numbered DataUpdate codes so that listening views refresh. Incoming item lists replace entries
 * that share an id, and removal lists drop them. GetPropertys sums the items' stats into flat and
 * percentage totals. The open slot count comes from level-gated guide records plus ExtraCount. The
 * red-dot tip is cached and recomputed only after the common list changes, and it stays hidden
 * while the window is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.core;
using com.game.vo;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.Guide;

namespace com.game.module.Constellation
{
    class ConstellationMode : BaseMode<ConstellationMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate; views compare against these to decide what to redraw.
        /// </summary>
        public const byte UPDATE_LIST = 1;
        public const byte UPDATE_EXTRA_COUNT = 2;
        public const byte UPDATE_HOLY_COUNT = 3;
        public const byte UPDATE_HOLY_LIST = 4;

        public List<PCustomDataType.PGoods> equipList = new List<PCustomDataType.PGoods>();
        public List<PCustomDataType.PGoods> equipHolyList = new List<PCustomDataType.PGoods>();
        public byte ExtraCount { get; private set; }
        public byte HolyCount { get; private set; }

        public bool IsShowView;
        /// <summary>
        /// Returns false while the window is open. Otherwise it reuses the cached value until an
        /// equip change sets isUpdateShowTips. The tip shows when fewer items are equipped than
        /// slots are open and the bag holds at least one item that passes the view's ShowRule.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (IsShowView)
                    return false;
                if (!isUpdateShowTips)
                    return _showTips;
                isUpdateShowTips = false;
                int openCount = getConstellationOpenCount();
                _showTips = equipList.Count < openCount && GetConstellationCountInBag() > 0;
                return _showTips;
            }
        }

        /// <summary>
        /// Starts true so the first read computes the tip; it is reset to true by each common-list
        /// change.
        /// </summary>
        private bool isUpdateShowTips = true;
        private bool _showTips;

        private string[] names;
        /// <summary>
        /// Names are split once from the rules text of guide-limit record 228 on the full-width
        /// comma '，' and then cached; index must fall within the number of split entries.
        /// </summary>
        public string GetConstellationName(int index)
        {
            if (names==null)
            {
                names = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)228).rules.Split('，');
            }
            return names[index];
        }
        /// <summary>
        /// A null list returns without raising events. Otherwise each incoming item first removes
        /// any entry with the same id, so an update replaces an item rather than duplicating it.
        /// </summary>
        public void UpdateEquipsInfo(List<PCustomDataType.PGoods> equipsInfo)
        {
            if (equipsInfo==null)
                return;
            foreach (var goods in equipsInfo)
            {
                equipList.RemoveAll(pg => pg.id == goods.id);
                equipList.Add(goods);
            }
            isUpdateShowTips = true;
            DataUpdate(UPDATE_LIST);
            DataUpdate(UPDATE_EXTRA_COUNT);
        }

        /// <summary>
        /// Ids not present are ignored. Only UPDATE_LIST is raised here, not the extra-count code.
        /// </summary>
        public void RemoveEquips(List<uint> ids)
        {
            foreach (var uid in ids)
            {
                equipList.RemoveAll(pg => pg.id == uid);
            }
            isUpdateShowTips = true;
            DataUpdate(UPDATE_LIST);
        }

        /// <summary>
        /// Same replace-by-id rule as UpdateEquipsInfo but on the holy list; RoleMode then rebuilds
        /// its equip skill list because the holy items changed.
        /// </summary>
        public void UpdateHolyEquipsInfo(List<PCustomDataType.PGoods> equipsInfo)
        {
            if (equipsInfo == null)
                return;
            foreach (var goods in equipsInfo)
            {
                equipHolyList.RemoveAll(pg => pg.id == goods.id);
                equipHolyList.Add(goods);
            }
            DataUpdate(UPDATE_HOLY_LIST);
            DataUpdate(UPDATE_HOLY_COUNT);
            Singleton<RoleMode>.Instance.UpdateEquipSkillList();
        }
        public void RemoveHolyEquips(List<uint> ids)
        {
            foreach (var uid in ids)
            {
                equipHolyList.RemoveAll(pg => pg.id == uid);
            }
            DataUpdate(UPDATE_HOLY_LIST);
            DataUpdate(UPDATE_HOLY_COUNT);
            Singleton<RoleMode>.Instance.UpdateEquipSkillList();
        }

        /// <summary>
        /// Result maps each property to (flat total in item1, percentage total in item2). Each item
        /// contributes its base stats plus the appraise and holy-appraise attributes of its first
        /// equip entry.
        /// </summary>
        public Dictionary<PropertyConst, com.game.Public.core.Tuple<int, uint>> GetPropertys(bool isHoly = false)
        {
            var all = new Dictionary<PropertyConst, com.game.Public.core.Tuple<int, uint>>();
            foreach (var goods in isHoly ? equipHolyList : equipList)
            {
                AddProperty(all, GoodsConst.GetEquipPropertyInt(goods));
                AddProperty(all, goods.equip[0].appraiseAttr);
                AddProperty(all, goods.equip[0].holyAppraiseAttr);
            }
            return all;
        }

        /// <summary>
        /// Base stats are flat only: a zero value is skipped, and a new key starts at (value, 0).
        /// </summary>
        private void AddProperty(Dictionary<PropertyConst, com.game.Public.core.Tuple<int, uint>> all, Dictionary<PropertyConst, int> gp)
        {
            foreach (var type in gp.Keys)
            {
                int propertyVal = gp[type];
                if (propertyVal == 0)
                    continue;
                if (all.ContainsKey(type))
                {
                    var tuple = all[type];
                    tuple.item1 += propertyVal;
                    all[type] = tuple;
                }
                else
                {
                    all.Add(type, new com.game.Public.core.Tuple<int, uint>(propertyVal, 0));
                }

            }
        }

        /// <summary>
        /// Entries flagged isPerc add to item2, the others to item1. For example, if the total
        /// already holds (10, 0) and an entry with isPerc and val 500 arrives, it becomes (10,
        /// 500).
        /// </summary>
        private void AddProperty(Dictionary<PropertyConst, com.game.Public.core.Tuple<int, uint>> all, List<PCustomDataType.PEquipAppraise> attrs)
        {
            foreach (var type in attrs)
            {
                if (type.val == 0)
                    continue;
                if (all.ContainsKey((PropertyConst)type.type))
                {
                    var tuple = all[(PropertyConst)type.type];
                    if (type.isPerc)
                    {
                        tuple.item2 += type.val;
                    }
                    else
                    {
                        tuple.item1 += (int)type.val;
                    }
                    // The modified tuple is stored back under the same key.
                    all[(PropertyConst)type.type] = tuple;
                }
                else
                {
                    var data = new com.game.Public.core.Tuple<int, uint>();
                    if (type.isPerc)
                    {
                        data.item2 = type.val;
                    }
                    else
                    {
                        data.item1 = (int)type.val;
                    }
                    all.Add((PropertyConst)type.type, data);
                }

            }
        }

        /// <summary>
        /// Counts how many of the 12 guide records with ids 143 to 154 exist and have a level
        /// requirement the player meets, then adds ExtraCount. For example, meeting 5 records with
        /// ExtraCount 2 gives 7.
        /// </summary>
        public int getConstellationOpenCount()
        {
            var ret = 0;
            for (uint i = 0; i < 12; i++)
            {
                SysGuideLimitVo guide = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(142 + i + 1);
                if (guide == null || MeVo.instance.Level < guide.lvl)
                {

                }
                else
                {
                    ret += 1;
                }
            }
            ret += ExtraCount;//额外开启
            return ret;
        }

        /// <summary>
        /// Counts bag equipment that passes ConstellationView.ShowRule. The result therefore
        /// follows the view's current tab and one-key attribute filter.
        /// </summary>
        public int GetConstellationCountInBag()
        {
            var bagInfo = Singleton<GoodsMode>.Instance.GetEquipListInBag();
            var showRules = new List<PCustomDataType.PGoods>();
            foreach (var goods in bagInfo)
            {
                var equipVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
                if (Singleton<ConstellationView>.Instance.ShowRule(goods))
                {
                    showRules.Add(goods);
                }
            }

            return showRules.Count;
        }
        /// <summary>
        /// 已装备圣域法套装，key:suit_id值id，value:当前装备数(评圣评尖评星不算)
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, int> GetSuitDic()
        {
            // Only holy items with a nonzero suit_id and transLvl of at least 15 count. For
            // example, three such items of suit 7 give {7: 3}.
            var dic = new Dictionary<int, int>();
            foreach (var goods in equipHolyList)
            {
                SysEquipVo goVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
                if (goVo.suit_id != 0 && goods.equip[0].transLvl >= 15)
                {
                    if (dic.ContainsKey(goVo.suit_id))
                    {
                        dic[goVo.suit_id] = dic[goVo.suit_id] + 1;
                    }
                    else
                    {
                        dic[goVo.suit_id] = 1;
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// Values come straight from the caller; each setter raises its matching code.
        /// </summary>
        internal void UpdateExtraCount(byte count)
        {
            ExtraCount = count;
            DataUpdate(UPDATE_EXTRA_COUNT);
        }

        internal void UpdateHolyCount(byte count)
        {
            HolyCount = count;
            DataUpdate(UPDATE_HOLY_COUNT);
        }

        /// <summary>
        /// Raises both holy codes without changing data, so holy views redraw.
        /// </summary>
        internal void UpdateHolyAction()
        {
            DataUpdate(UPDATE_HOLY_COUNT);
            DataUpdate(UPDATE_HOLY_LIST);
        }
    }
}

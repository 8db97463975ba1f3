/*
 * Serves config rows to the rest of the game from one dictionary of tables, which SysDataRead
 * builds from the Config/SysData resource when the shared instance is created. Lookups by primary
 * key go through GetDataById, which picks a table by the record type's class name. Lookups by
 * other columns scan a whole table with Find and return the first match the enumeration reaches.
 * List getters copy a table's rows into a new list on every call, and map layouts are loaded on
 * demand and cached for the life of the instance.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// The config tables. The blob is loaded and read once, when the instance is made; each table
    /// is filed under its record class name and maps a row's unikey to the record.
    /// </summary>
    public class BaseDataMgr
    {
        /// <summary>
        /// The one shared instance; creating it loads and parses the whole config blob.
        /// </summary>
        public static BaseDataMgr instance = new BaseDataMgr();

        /// <summary>
        /// Filled once by the constructor and only read afterwards; GetDataByTypeAndId can also
        /// reach a table with a name string instead of a type.
        /// </summary>
        private readonly Dictionary<string, Dictionary<uint, object>> tables;
        /// <summary>
        /// Map layouts by map id. GetMapDataVo adds an entry on the first request, including an
        /// empty one for a map with no layout resource, and entries are never removed.
        /// </summary>
        private readonly Dictionary<uint, MapDataVo> mapData = new Dictionary<uint, MapDataVo>();

        public BaseDataMgr()
        {
            // The path is relative to a Resources folder and has no extension, as Resources.Load
            // expects.
            TextAsset blob = Resources.Load<TextAsset>("Config/SysData");
            tables = SysDataRead.Read(blob.bytes);
        }

        public Dictionary<uint, object> GetDicByType<T>()
        {
            Dictionary<uint, object> dic;
            // An unknown type gives a fresh empty dictionary rather than null, so callers can
            // enumerate without checks; adding to that dictionary does not create a table.
            return tables.TryGetValue(typeof(T).Name, out dic) ? dic : new Dictionary<uint, object>();
        }

        public List<T> GetDataListByType<T>()
        {
            List<T> rows = new List<T>();
            // The order follows the dictionary's enumeration, which is not sorted by unikey.
            foreach (object vo in GetDicByType<T>().Values) rows.Add((T)vo);
            return rows;
        }

        public T GetDataById<T>(uint id) where T : class
        {
            object vo;
            // Returns null when either the table or the id is missing; the cast throws if the
            // stored row is not a T.
            return GetDicByType<T>().TryGetValue(id, out vo) ? (T)vo : null;
        }

        public T GetDataById<T>(int id) where T : class
        {
            // Negative ids wrap in the cast: -1 becomes 4294967295, so it finds nothing unless
            // such a unikey exists.
            return GetDataById<T>((uint)id);
        }

        public T GetDataByTypeAndId<T>(string type, uint id) where T : class
        {
            Dictionary<uint, object> dic;
            object vo;
            // Unlike GetDataById, the table is chosen by the given name, so type need not equal
            // T's class name; the result is null when either lookup misses.
            return tables.TryGetValue(type, out dic) && dic.TryGetValue(id, out vo) ? (T)vo : null;
        }

        private T Find<T>(System.Predicate<T> match) where T : class
        {
            // A linear scan on every call, so the cost grows with the table; when several rows
            // match, the first one enumerated wins.
            foreach (object vo in GetDicByType<T>().Values)
                if (match((T)vo)) return (T)vo;
            return null;
        }

        /// <summary>The numbers of a list cell such as "[1001,2]", in order.</summary>
        private static List<int> Ints(string text)
        {
            List<int> numbers = new List<int>();
            // Each run of digits with an optional leading minus becomes one number, and brackets,
            // commas and other text are ignored: "[1001,-2]" gives 1001 and -2.
            foreach (Match m in Regex.Matches(text, @"-?\d+")) numbers.Add(int.Parse(m.Value));
            return numbers;
        }

        public SysItemVo getGoodsVo(uint id) { return GetDataById<SysItemVo>(id); }
        public SysEquipVo getEquipVo(uint id) { return GetDataById<SysEquipVo>(id); }
        public SysSkillBaseVo GetSysSkillBaseVo(uint id) { return GetDataById<SysSkillBaseVo>(id); }
        public SysSkillActionVo GetSysSkillActionVo(uint id) { return GetDataById<SysSkillActionVo>(id); }
        public SysMapVo GetMapVo(uint id) { return GetDataById<SysMapVo>(id); }
        /// <summary>
        /// The ulong id is cut to its low 32 bits before the lookup.
        /// </summary>
        public SysNpcVo GetNpcVoById(ulong id) { return GetDataById<SysNpcVo>((uint)id); }
        public SysPriceVo GetSysPriceVos(uint id) { return GetDataById<SysPriceVo>(id); }
        public SysMonsterVo getSysMonsterVo(uint id) { return GetDataById<SysMonsterVo>(id); }
        public SysMonsterAiVo getMonsterAiVo(uint id) { return GetDataById<SysMonsterAiVo>(id); }
        public SysTrumpVo GetSysTrump(uint id) { return GetDataById<SysTrumpVo>(id); }
        public SysColorVo getColorVo(uint color) { return GetDataById<SysColorVo>(color); }
        public SysVipInfoVo GetVIPInfoVo(uint vip) { return GetDataById<SysVipInfoVo>(vip); }
        public SysErrorCodeVo GetErrorCodeVo(uint code) { return GetDataById<SysErrorCodeVo>(code); }
        public SysDungeonTreeVo GetSysDungeonTree(uint id) { return GetDataById<SysDungeonTreeVo>(id); }
        /// <summary>
        /// Matched on map_id by scanning the table, not by the row key.
        /// </summary>
        public SysDungeonRewardVo GetSysDungeonReward(uint mapId) { return Find<SysDungeonRewardVo>(vo => vo.map_id == mapId); }
        public SysDailyGoalVo GetDailyGoalVo(uint id) { return GetDataById<SysDailyGoalVo>(id); }
        public List<SysDailyGoalVo> GetDailyGoalVoList() { return GetDataListByType<SysDailyGoalVo>(); }
        public List<SysDailyNoticeVo> GetSysDailyNoticeVoList() { return GetDataListByType<SysDailyNoticeVo>(); }
        public List<SysTianGongVo> GetSysTianGongVoList() { return GetDataListByType<SysTianGongVo>(); }
        public List<SysTianGongSuitVo> GetTianGongSuitList() { return GetDataListByType<SysTianGongSuitVo>(); }
        public Dictionary<uint, object> GetSysOpenFunction() { return GetDicByType<SysFunctionOpen>(); }
        public SysFindBackVo GetRewardFind(uint id) { return GetDataById<SysFindBackVo>(id); }
        public SysAdventure GetAdventure(uint id) { return GetDataById<SysAdventure>(id); }
        /// <summary>
        /// Matched on JobId by a full scan; the first row found for the job wins.
        /// </summary>
        public SysRoleBaseInfoVo GetSysRoleBaseInfo(int job) { return Find<SysRoleBaseInfoVo>(vo => vo.JobId == job); }
        /// <summary>
        /// Returns the single row whose unikey equals type.
        /// </summary>
        public SysMedicineVo getMedicineVoList(uint type) { return GetDataById<SysMedicineVo>(type); }
        public SysThroughVo GetTower(uint id) { return GetDataById<SysThroughVo>(id); }
        public List<SysThroughVo> GetTowerList() { return GetDataListByType<SysThroughVo>(); }

        /// <summary>The layout of a map resource, named by its id: read from Map/ID (MapDataVo.Read) where
        /// res/ has it; else, as a scene's art is missing, with no elements, transfers or tiles.</summary>
        public MapDataVo GetMapDataVo(uint id)
        {
            MapDataVo vo;
            if (!mapData.TryGetValue(id, out vo))
            {
                // The entry is cached before the load, so a map with no resource is not looked up
                // again and later calls return the same empty layout.
                mapData[id] = vo = new MapDataVo { name = id.ToString() };
                TextAsset layout = Resources.Load<TextAsset>("Map/" + id);
                // Without a layout asset the vo keeps only its name.
                if (layout != null) vo.Read(layout.text);
            }
            return vo;
        }

        /// <summary>The reward of a rank: the row with the smallest rank limit at or above it; null
        /// past the last limit.</summary>
        public SysMultiDuelRankRewardVo GetCrossDuelRankRewardVo(uint rank)
        {
            SysMultiDuelRankRewardVo best = null;
            foreach (SysMultiDuelRankRewardVo vo in GetDataListByType<SysMultiDuelRankRewardVo>())
                if (vo.rank >= rank && (best == null || vo.rank < best.rank)) best = vo;
            return best;
        }

        public SysBuffVo GetSysBuffVo(uint id, uint lvl = 1)
        {
            // lvl defaults to 1, so a caller passing only id gets the level-1 row.
            return Find<SysBuffVo>(vo => vo.id == id && vo.lvl == lvl);
        }

        public SysWingSendVo GetWingSendVo(uint type, byte id)
        {
            // Because id is a byte, only rows with id 0 to 255 can match.
            return Find<SysWingSendVo>(vo => vo.type == type && vo.id == id);
        }

        public SysWingAwakeVo GetWingAwakenVo(uint id, int lvl)
        {
            return Find<SysWingAwakeVo>(vo => vo.id == id && vo.lvl == lvl);
        }

        public SysSoulExp GetSoulExpVo(uint color, uint lvl)
        {
            return Find<SysSoulExp>(vo => vo.color == color && vo.lvl == lvl);
        }

        public SysContractVo GetContractVO(int type, int lvl)
        {
            return Find<SysContractVo>(vo => vo.type == type && vo.lvl == lvl);
        }

        /// <summary>The contracts of each type, in table order.</summary>
        public Dictionary<ContractType, List<SysContractVo>> GetContractDic()
        {
            Dictionary<ContractType, List<SysContractVo>> dic = new Dictionary<ContractType, List<SysContractVo>>();
            foreach (SysContractVo vo in GetDataListByType<SysContractVo>())
            {
                // A list is created the first time a type appears. The integer is cast straight to
                // ContractType, so a type that is not a named enum value still gets its own key.
                if (!dic.ContainsKey((ContractType)vo.type)) dic[(ContractType)vo.type] = new List<SysContractVo>();
                dic[(ContractType)vo.type].Add(vo);
            }
            return dic;
        }

        public SysMagicLoopVo GetSysMagicLoopVo(uint id, uint node)
        {
            return Find<SysMagicLoopVo>(vo => vo.id == id && vo.node == node);
        }

        public SysStoresVo GetStoreVo(byte type, int lvl)
        {
            return Find<SysStoresVo>(vo => vo.type == type && vo.lvl == lvl);
        }

        public SysResourceDomainVo GetResourceDomainVo(byte id, byte type)
        {
            return Find<SysResourceDomainVo>(vo => vo.id == id && vo.type == type);
        }

        public SysPurify GetSysPurifyVoByStar(uint star)
        {
            return Find<SysPurify>(vo => vo.star == star);
        }

        public int GetPurifyMaxLv()
        {
            int max = 0;
            // Starts at 0, so an empty table gives 0.
            foreach (SysPurify vo in GetDataListByType<SysPurify>()) max = Mathf.Max(max, vo.star);
            return max;
        }

        public int GetExtractionMaxLv()
        {
            int max = 0;
            foreach (SysExtractionVo vo in GetDataListByType<SysExtractionVo>()) max = Mathf.Max(max, vo.star);
            return max;
        }

        /// <summary>The gifts of one gift group (the id column), in table order.</summary>
        public List<SysGiftVo> GetGiftListByID(int id)
        {
            // The id column repeats across rows, so this is a filtered scan rather than a key
            // lookup; the list is empty when no row matches.
            return GetDataListByType<SysGiftVo>().FindAll(vo => vo.id == id);
        }

        public List<SysTitleVo> GetTitleListByType(int type)
        {
            return GetDataListByType<SysTitleVo>().FindAll(vo => vo.type == type);
        }

        /// <summary>The lowest VIP level whose privilege of this type has a value other than 0;
        /// 0 when no level has it.</summary>
        public int GetVIPLowestGrade(int type)
        {
            // -1 marks that no row has matched yet.
            int lowest = -1;
            foreach (SysVipDroitVo vo in GetDataListByType<SysVipDroitVo>())
                if (vo.type == type && !string.IsNullOrEmpty(vo.value) && vo.value != "0" && (lowest < 0 || vo.vip < lowest)) lowest = vo.vip;
            // With no match the result is 0, the same as a match at level 0.
            return lowest < 0 ? 0 : lowest;
        }

        /// <summary>The tiers of one suit, keyed by the number of pieces each tier needs.</summary>
        public Dictionary<int, SysSuitAttrVo> getSuitAttrVo(int suitId)
        {
            Dictionary<int, SysSuitAttrVo> dic = new Dictionary<int, SysSuitAttrVo>();
            foreach (SysSuitAttrVo vo in GetDataListByType<SysSuitAttrVo>())
                if (vo.suit_id == suitId) dic[vo.need] = vo;
            return dic;
        }

        /// <summary>The monsters of a map's monster list; with unique set, each id once.</summary>
        public uint[] GetMapMonList(uint mapId, bool unique)
        {
            // The map's row is found by map_id, and a missing row gives an empty array.
            SysDungeonMon vo = Find<SysDungeonMon>(mon => mon.map_id == mapId);
            List<uint> monsterIds = new List<uint>();
            if (vo == null) return monsterIds.ToArray();
            // Every number in the list cell counts as a monster id: "[101,101,102]" gives 101,
            // 101, 102, or 101, 102 when unique is set.
            foreach (int id in Ints(vo.list))
                if (!unique || !monsterIds.Contains((uint)id)) monsterIds.Add((uint)id);
            return monsterIds.ToArray();
        }

        /// <summary>Material item id to the id of the item it is combined into, from the items'
        /// formula (material id first, then the count). Fragments (type 20 subtype 1) name the
        /// equipment they make there instead, so they are left out.</summary>
        public Dictionary<uint, uint> getCompositeRelations()
        {
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            foreach (SysItemVo vo in GetDataListByType<SysItemVo>())
                if (!(vo.type == 20 && vo.subtype == 1)) AddRelation(dic, vo.formula, vo.id);
            return dic;
        }

        /// <summary>
        /// The same mapping for the power table, with no type filter.
        /// </summary>
        public Dictionary<uint, uint> getCompositeRelations_power()
        {
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            foreach (SysPower vo in GetDataListByType<SysPower>()) AddRelation(dic, vo.formula, vo.id);
            return dic;
        }

        private static void AddRelation(Dictionary<uint, uint> dic, string formula, int id)
        {
            // A null formula is read as empty text, which yields no numbers.
            List<int> f = Ints(formula ?? "");
            // Only the first number, the material id, is used. An item that names a material
            // already stored overwrites it. Example: formula "[2001,5]" on item 3001 stores 2001
            // -> 3001.
            if (f.Count > 0) dic[(uint)f[0]] = (uint)id;
        }
    }
}

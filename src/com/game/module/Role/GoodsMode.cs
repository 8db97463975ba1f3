using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's bag: goods by instance id for each bag store (items, debris, gems, books),
    /// filled by the goods replies (5_1 info, 5_2 delete) through GoodsControl, and the unlocked
    /// slot count of the item store.
    /// </summary>
    public class GoodsMode : BaseMode<GoodsMode>
    {
        /// <summary>The bag tabs, in the order of their toggles; the item tab opens first.</summary>
        public enum BagCategory
        {
            Item = 0,
            Equip = Item,
            Debris = 1,
            Store = 2,
            Gem = 3,
            Book = 4,
            MaxFlag = 5,
        }

        /// <summary>SysItemVo.type.</summary>
        public enum GoodsType
        {
            Consumable = 1,
            Medicine = 2,
            Gem = 3,
            Debris = 4,
            Fabao = 5,
            Contract = 12,
            Other = 99,
        }

        public readonly int UPDATE_GOODS = 1;
        public readonly int UPDATE_BAG_COUNT = 2;
        public readonly int UPDATE_PET_GOODS = 3;
        public readonly int UPDATE_ATTR_FRUIT = 4;
        public readonly int UPDATE_BossHunpo = 5;

        /// <summary>The store that worn equipment is taken from when put on.</summary>
        public readonly byte GOODS_REPOS = Bag;

        // The bag stores (GoodsConst.REPOS_*).
        private const byte Bag = 1, DebrisStore = 4, GemStore = 5, BookStore = 13;

        /// <summary>Goods ids above this are items (the ones below are the base currencies).</summary>
        public readonly uint GoodsId = 0;

        public const int CapacityStart = 20;
        public int capacity = CapacityStart;

        /// <summary>The goods id the bag view marks for combining; 0 for none.</summary>
        public uint mergeGoodsId;

        public List<PKeyValue> AttrFruitList = new List<PKeyValue>();

        private readonly Dictionary<int, Dictionary<uint, PGoods>> stores = new Dictionary<int, Dictionary<uint, PGoods>>
        {
            { Bag, new Dictionary<uint, PGoods>() },
            { DebrisStore, new Dictionary<uint, PGoods>() },
            { GemStore, new Dictionary<uint, PGoods>() },
            { BookStore, new Dictionary<uint, PGoods>() },
        };

        public static GoodsMode instance { get { return Instance; } }

        public Dictionary<uint, PGoods> AllDic { get { return stores[Bag]; } }
        public Dictionary<uint, PGoods> GemDic { get { return stores[GemStore]; } }
        public Dictionary<uint, PGoods> BookDic { get { return stores[BookStore]; } }

        /// <summary>The item store by slot.</summary>
        public Dictionary<int, PGoods> goodsPosDic { get { return ByPos(AllDic); } }

        public override bool ShowTips
        {
            get
            {
                foreach (PGoods goods in stores[DebrisStore].Values)
                {
                    if (ShowCombinTips(goods.goodsId)) return true;
                }
                return false;
            }
        }

        public bool IsBagStore(int repos)
        {
            return stores.ContainsKey(repos);
        }

        /// <summary>Goods with a count of 0 are gone from the store; the others replace what it held.</summary>
        public void UpdateGoodsInfo(int repos, List<PGoods> goodsInfo)
        {
            Dictionary<uint, PGoods> store = stores[repos];
            foreach (PGoods goods in goodsInfo)
            {
                store.Remove(goods.id);
                if (goods.count > 0) store[goods.id] = goods;
            }
            DataUpdate(UPDATE_GOODS);
        }

        public void DeleteGoods(int repos, List<uint> ids)
        {
            foreach (uint id in ids) stores[repos].Remove(id);
            DataUpdate(UPDATE_GOODS);
        }

        public void UpdateBagCount(int count)
        {
            capacity = count;
            DataUpdate(UPDATE_BAG_COUNT);
        }

        public void UpdateAttrFruit(List<PKeyValue> attrFruits)
        {
            foreach (PKeyValue kv in attrFruits)
            {
                AttrFruitList.RemoveAll(o => o.key == kv.key);
                AttrFruitList.Add(kv);
            }
            DataUpdate(UPDATE_ATTR_FRUIT);
        }

        /// <summary>How many of a goods id the bag stores hold together.</summary>
        public int getGoodsCountInBag(long goodsId)
        {
            int count = 0;
            foreach (Dictionary<uint, PGoods> store in stores.Values)
            {
                foreach (PGoods goods in store.Values)
                {
                    if (goods.goodsId == goodsId) count += goods.count;
                }
            }
            return count;
        }

        public PGoods GetPGoodsById(long id)
        {
            foreach (Dictionary<uint, PGoods> store in stores.Values)
            {
                PGoods goods;
                if (store.TryGetValue((uint)id, out goods)) return goods;
            }
            return null;
        }

        public PGoods GetPGoodsByGoodsId(long goodsId)
        {
            foreach (Dictionary<uint, PGoods> store in stores.Values)
            {
                foreach (PGoods goods in store.Values)
                {
                    if (goods.goodsId == goodsId) return goods;
                }
            }
            return null;
        }

        /// <summary>The slots of a tab; the store tab is the warehouse's and holds nothing here.</summary>
        public Dictionary<int, PGoods> GetPGoodsByCategory(BagCategory category)
        {
            switch (category)
            {
                case BagCategory.Item: return goodsPosDic;
                case BagCategory.Debris: return ByPos(stores[DebrisStore]);
                case BagCategory.Gem: return ByPos(GemDic);
                case BagCategory.Book: return ByPos(BookDic);
                default: return new Dictionary<int, PGoods>();
            }
        }

        public List<PGoods> GetPGoodsByType(GoodsType type)
        {
            return AllDic.Values.ToList().FindAll(g => ItemType(g) == (int)type);
        }

        public List<PGoods> GetPGoodsByTypeNew(GoodsType type, byte subtype)
        {
            return GetPGoodsByType(type).FindAll(g => BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == subtype);
        }

        /// <summary>The equipment in the item store.</summary>
        public List<PGoods> GetEquipListInBag()
        {
            return AllDic.Values.ToList().FindAll(g => IsEquip(g.goodsId));
        }

        /// <summary>What can be melted: the items and equipment with a melting value.</summary>
        public List<PGoods> GetCanForgeList()
        {
            return AllDic.Values.ToList().FindAll(g =>
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId);
                return IsEquip(g.goodsId) || vo != null && vo.smelting_value > 0;
            });
        }

        public string GetItemName(uint goodsId)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            return ColorUtils.GetEquipColor(vo.color, vo.name);
        }

        /// <summary>An attribute pill: an item with attributes whose value is its use cap.</summary>
        public bool IsAttrFruit(SysItemVo vo)
        {
            int cap;
            return vo.attr != null && vo.attr.Length > 2 && int.TryParse(vo.value, out cap);
        }

        /// <summary>
        /// Whether enough are held to combine a type 20 subtype 1 item by its own formula (the
        /// product, then the count needed).
        /// </summary>
        public bool ShowCombinTips(uint goodsId)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (vo == null) return false;
            if (!(vo.type == 20 && vo.subtype == 1)) return false;
            int[] formula = StringUtils.GetArrayStringToInt(vo.formula);
            return formula.Length > 1 && getGoodsCountInBag(goodsId) >= formula[1];
        }

        /// <summary>Equipment ids are told apart by range alone: 10001 to 99999 (as GoodsConst.IsEquip).</summary>
        private static bool IsEquip(uint goodsId)
        {
            return goodsId > 10000 && goodsId < 100000;
        }

        private static int ItemType(PGoods goods)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            return vo == null ? -1 : vo.type;
        }

        private static Dictionary<int, PGoods> ByPos(Dictionary<uint, PGoods> store)
        {
            Dictionary<int, PGoods> byPos = new Dictionary<int, PGoods>();
            foreach (PGoods goods in store.Values) byPos[goods.pos] = goods;
            return byPos;
        }
    }
}

/*
 * Holds the card system's state and turns incoming messages into notifications. It covers the bag,
 * the card groups (sets of slotted cards) and the draw round state. Handler calls such as
 * updateItems, PutOn, TakeOff and onDraw replace or mutate the stored message objects, then call
 * DataUpdate or DataUpdateWithParam with one of the codes declared here. Each bag update rebuilds
 * two filtered views that paging, wearing advice and smelting read from. Group attributes come
 * from SysCardPartVo config and feed the fight-point sum. Batch refining simulates upgrades on a
 * sorted copy of the smeltable list and leaves the stored lists as they are.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Card;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace Com.Game.Module.Card
{
    public class CardMode : BaseMode<CardMode>
    {
        /// <summary>
        /// Last message stored by updateCardInfo; onDraw and onExplorer change this object in
        /// place, so readers see the changed object rather than a new message.
        /// </summary>
        private Proto.CardInfoMsg_110_1 _cardInfo;
        //卡片组信息
        private Proto.CardGroupInfoMsg_110_5 _groupInfo;
        /// <summary>
        /// Notification codes passed to DataUpdate; each value from 1 to 15 is distinct, so a
        /// listener can tell which part of the state changed.
        /// </summary>
        public const int UPDATE_CARD_BAG = 1;
        public const int UPDATE_CARD_INFO = 2;
        public const int ON_DRAW_CARD = 3;
        public const int ON_PREVIEW = 4;
        public const int UPDATE_GROUP_INFO = 5;
        public const int UPDATE_GROUP_STATE = 6;
        public const int ON_REFINE_BAG_CARD = 7;
        public const int ON_REFINE_GROUP_CARD = 8;
        public const int UPDATE_CARD_BAG_SELECT = 9;
        public const int ON_CARD_EXPLORER = 10;
        public const int ON_PUT_ON = 11;
        public const int ON_TAKE_OFF = 12;
        public const int ON_FORGE = 13;
        public const int UPDATE_FIGHT_POINT = 14;
        public const int UPDATE_CARD_REFINE_BAG_SELECT = 15;
        /// <summary>
        /// changeGroup, updateList and updateGroup carry the payload of the last notification: they
        /// are set just before the matching DataUpdate call and are not cleared afterwards.
        /// </summary>
        public PCardGroup changeGroup;
        public List<PCard> updateList;
        //转换后的卡片组id
        public byte updateGroup;
        /// <summary>
        /// Full bag as sent by the server. itemsFilter holds the subtype 1 entries of it, and
        /// smeltableItems those entries with a non-zero smelting_value. Both filters are rebuilt
        /// in updateItems, and deleteItems drops the deleted ids from them too.
        /// </summary>
        private List<PGoods> items;
        private List<PGoods> itemsFilter;
        private List<PGoods> smeltableItems;
        /// <summary>
        /// CardComposeVo objects per group id, created lazily by getCardComposeVo and kept for the
        /// life of this object.
        /// </summary>
        private Dictionary<uint, CardComposeVo> dic = new Dictionary<uint, CardComposeVo>();
        /// <summary>
        /// Page size shared by getMaxPage and getListByPage.
        /// </summary>
        public const int PER_PAGE = 15;
        public const int CARD_NUM = 12;
        /// <summary>
        /// Chooses the list getItemsByType returns: shop reads the full bag, forge the smeltable
        /// list, any other view the subtype 1 list.
        /// </summary>
        public CardViewType curViewType = CardViewType.shop;
        /// <summary>
        /// 熔炼操作的物品
        /// </summary>
        public PGoods forgeOperateItem = null;
        /// <summary>
        /// Bag instance ids (PGoods.id) put into smelting; one id is added per selected unit, so
        /// the same id can appear several times and getItemCount counts the repeats.
        /// </summary>
        List<uint> forgeSelectIds = new List<uint>();
        private uint _refineSelectId;//已选中的炼化卡背包Id
        /// <summary>
        /// Row ids looked up in the SysPriceVo table by getResetMoney and getPreviewMoney.
        /// </summary>
        public const int RESET_FEE = 4812;
        public const int PREVIEW_FEE = 4813;
        /// <summary>
        /// Target of the last batch refine: GetBatchRefineMaterials moves it along the upgrade
        /// chain and onRefineBagItem resets it to 0.
        /// </summary>
        public uint selectTarget = 0;

        public Proto.CardInfoMsg_110_1 cardInfo
        {
            get
            {
                return _cardInfo;
            }
        }

        /// <summary>
        /// 通过id查找对象oid
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public uint findOIdByGoodsId(uint goodsId)
        {
            // Searches only the subtype 1 list and returns 0 before the first bag update and when
            // nothing matches, so 0 means not found.
            if (itemsFilter == null)
            {
                return 0;
            }
            PGoods p = itemsFilter.Find(o => o.goodsId == goodsId);
            // Maps a config goodsId to the instance id of the first matching entry, which depends
            // on the current bag order.
            return p == null ? 0 : p.id;
        }

        public uint refineSelectId
        {
            get
            {
                return _refineSelectId;
            }
            set
            {
                _refineSelectId = value;
                // Every assignment notifies, even when the value is unchanged.
                DataUpdate(UPDATE_CARD_REFINE_BAG_SELECT);
            }
        }

        /// <summary>
        /// 底牌重置价格
        /// </summary>
        public uint getResetMoney()
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(RESET_FEE);
            // The price is the first entry of the diam array of that row.
            return vo.diam[0];
        }

        /// <summary>
        /// 预览底牌价
        /// </summary>
        /// <returns></returns>
        public uint getPreviewMoney()
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(PREVIEW_FEE);
            return vo.diam[0];
        }

        /// <summary>
        /// 战斗力计算
        /// </summary>
        /// <returns></returns>
        public ulong CalcFightPoint()
        {
            // Stays 0 until group info has arrived.
            ulong fightPoint = 0;
            if (groupInfo != null)
            {
                Dictionary<PropertyConst, int> props = new Dictionary<PropertyConst, int>();
                // Groups that return null from getGroupAttr add nothing; the rest are merged into
                // one property map before a single fight-point calculation.
                foreach (PCardGroup p in groupInfo.list)
                {
                    Dictionary<PropertyConst, int> subProps = getGroupAttr(p);
                    if (subProps != null)
                    {
                        GoodsConst.AddProperyDic(props, subProps);
                    }
                }
                fightPoint = GoodsConst.CalcFightPoint(props);
            }
            return fightPoint;
        }

        /// <summary>
        /// 获取卡片组的属性
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Dictionary<PropertyConst, int> getGroupAttr(PCardGroup p)
        {
            // A negative index means the group holds fewer cards than its set has parts, so it
            // contributes no attributes.
            int index = getGroupAttrIndex(p);
            if (index < 0)
            {
                return null;
            }
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            SysCardPartVo vo = BaseDataMgr.instance.GetDataById<SysCardPartVo>(p.id);
            uint[][] props = vo.attr[index];
            AddProps(props, dic);
            // State 1 is what onUseGroup sets; only then are the attr_use values of the same row
            // added on top of attr.
            if (p.state == 1)
            {
                props = vo.attr_use[index];
                AddProps(props, dic);
            }
            return dic;
        }

        private void AddProps(uint[][] props, Dictionary<PropertyConst, int> dic)
        {
            // Each prop is [property id, mode, value]. Mode 1 treats value as parts per ten
            // thousand of the player's current value of that property, so a current 2000 with
            // value 500 adds 2000*500/10000 = 100. Any other mode adds value as a flat amount.
            foreach (uint[] prop in props)
            {
                if (prop[1] == 1)
                {
                    int val = (int)VoUtils.GetAttrValueById(MeVo.instance, (int)prop[0]);
                    // The float result is truncated toward zero when cast, so 1999*500/10000 =
                    // 99.95 adds 99.
                    GoodsConst.AddProperyDic(dic, (PropertyConst)prop[0], (int)(val * prop[2] / 10000f));
                }
                else
                {
                    GoodsConst.AddProperyDic(dic, (PropertyConst)prop[0], (int)prop[2]);
                }
            }
        }

        /// <summary>
        /// 获取榜单属性在套装中的的位置，因为不同套装的属性位置可能不一样
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public int getGroupAttrIndex(PCardGroup p)
        {
            SysCardPartVo vo = BaseDataMgr.instance.GetDataById<SysCardPartVo>(p.id);
            int len = vo.part.Length;
            // A group gets an attribute row only once it holds at least as many cards as the set
            // has parts.
            if (p.list.Count < len)
            {
                return -1;
            }
            // The row is chosen by the lowest big_icon among the worn cards, measured from the
            // big_icon of the set's first part. With a lowest value of 7 and a first part of 5,
            // the index is 2.
            int level = int.MaxValue;
            foreach (uint cardId in p.list)
            {
                int i = BaseDataMgr.instance.GetDataById<SysItemVo>(cardId).big_icon;
                if (i < level)
                {
                    level = i;
                }
            }
            int min = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.part[0]).big_icon;
            int index = level - min;
            // Clamps to the last row, so cards above the highest row reuse it.
            if (index >= vo.attr.Length)
            {
                index = vo.attr.Length - 1;
            }
            return index;
        }

        /// <summary>
        /// 背包里面存在的物品数量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int getGoodsCountInBag(uint id, List<PGoods> items)
        {
            // Sums count over every entry with this config id, since one config id can span
            // several bag entries; this overload lets GetBatchRefineMaterials count inside its
            // simulated copy.
            if (items == null)
            {
                return 0;
            }
            int count = 0;
            foreach (PGoods good in items)
            {
                if (good.goodsId == id)
                {
                    count += good.count;
                }
            }
            return count;
        }

        /// <summary>
        /// Same sum over the stored bag; 0 before the first bag update.
        /// </summary>
        public int getGoodsCountInBag(uint id)
        {
            if (items == null)
            {
                return 0;
            }
            int count = 0;
            foreach (PGoods good in items)
            {
                if (good.goodsId == id)
                {
                    count += good.count;
                }
            }
            return count;
        }

        public CardComposeVo getCardComposeVo(uint group)
        {
            if (dic.ContainsKey(group))
            {
                return dic[group];
            }
            CardComposeVo vo = new CardComposeVo(group);
            dic[group] = vo;
            return vo;
        }

        public PCardGroup getGroup(uint group)
        {
            if (groupInfo == null)
            {
                return null;
            }
            // Returns the first group with this id, or null when none matches or no group info has
            // arrived.
            return groupInfo.list.Find(o => o.id == group);
        }

        /// <summary>
        /// 卡片组信息
        /// </summary>
        public CardGroupInfoMsg_110_5 groupInfo
        {
            get
            {
                return _groupInfo;
            }
        }

        /// <summary>
        /// 下牌
        /// </summary>
        /// <param name="msg"></param>
        public void TakeOff(CardTakeOffCardMsg_110_9 msg)
        {
            PCardGroup g = getGroup(msg.groupId);
            if (g == null)
            {
                return;
            }
            // Only the first copy of cardId is removed.
            int index = g.list.IndexOf(msg.cardId);
            if (index != -1)
            {
                g.list.RemoveAt(index);
                changeGroup = g;
                updateGroup = (byte)g.id;
                // Removing a card resets the group state to 0, as onCancelGroup does, and records
                // the group in changeGroup and updateGroup for listeners.
                g.state = 0;
                DataUpdate(UPDATE_GROUP_STATE);
                DataUpdate(ON_TAKE_OFF);
            }
            // The fight-point code is sent even when the card was not in the group.
            DataUpdate(UPDATE_FIGHT_POINT);
        }

        /// <summary>
        /// 将榜单排序
        /// </summary>
        /// <param name="group"></param>
        public void sortWearList(PCardGroup group)
        {
            CardComposeVo vo = getCardComposeVo(group.id);
            // Sorts the worn list in place by the slot index CardComposeVo gives each card;
            // List.Sort is unstable, so cards with equal indexes keep no defined order.
            group.list.Sort(delegate(uint a, uint b)
            {
                int i = vo.getGroupIndex(a);
                int j = vo.getGroupIndex(b);
                if (i < j)
                {
                    return -1;
                }
                else if (i > j)
                {
                    return 1;
                }
                return 0;
            });
        }

        /// <summary>
        /// 穿牌
        /// </summary>
        public void PutOn(CardPutOnCardMsg_110_8 msg)
        {
            // Without group info the put-on is dropped and no notification is sent.
            if (groupInfo == null)
            {
                return;
            }
            PCardGroup g = getGroup(msg.groupId);
            if (g == null)
            {
                // A group not seen so far is created and appended to the stored message, so later
                // getGroup calls find it.
                g = new PCardGroup();
                g.id = msg.groupId;
                groupInfo.list.Add(g);
            }
            if (g.list == null)
            {
                g.list = new List<uint>() { msg.cardId };
            }
            else
            {
                // The new card replaces the first worn card that maps to the same slot index, or
                // is appended if none does. Putting a slot 2 card into a group holding slots 0 and
                // 2 overwrites the slot 2 card; into slots 0 and 1 it adds a third entry.
                CardComposeVo vo = getCardComposeVo(g.id);
                int newIndex = vo.getGroupIndex(msg.cardId);
                int oldIndex = -1;
                bool find = false;
                for (int i = 0; i < g.list.Count; i++)
                {
                    oldIndex = vo.getGroupIndex(g.list[i]);
                    if (oldIndex == newIndex)
                    {
                        //替换
                        g.list[i] = msg.cardId;
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    g.list.Add(msg.cardId);
                }
            }
            // Unlike TakeOff, this leaves updateGroup and the group state as they were.
            changeGroup = g;
            DataUpdate(ON_PUT_ON);
            DataUpdate(UPDATE_FIGHT_POINT);
        }

        /// <summary>
        /// 卸下
        /// </summary>
        /// <param name="group"></param>
        public void onCancelGroup(byte group)
        {
            // The state is changed before the notifications, so listeners read the new state.
            changeGroupState(group, 0);
            updateGroup = group;
            DataUpdate(UPDATE_GROUP_STATE);
            DataUpdate(UPDATE_FIGHT_POINT);
        }

        private void changeGroupState(byte group, byte state)
        {
            // Changes only the first group with this id and sends no notification itself;
            // onCancelGroup and onUseGroup do that.
            foreach (PCardGroup g in groupInfo.list)
            {
                if (g.id == group)
                {
                    g.state = state;
                    break;
                }
            }
        }

        public void onUseGroup(byte group)
        {
            changeGroupState(group, 1);
            updateGroup = group;
            DataUpdate(UPDATE_GROUP_STATE);
            DataUpdate(UPDATE_FIGHT_POINT);
        }

        /// <summary>
        /// 卡片组信息
        /// </summary>
        /// <param name="group"></param>
        public void updateGroupInfo(CardGroupInfoMsg_110_5 group)
        {
            // Replaces the whole group message, so groups that PutOn created in the old object are
            // dropped with it.
            _groupInfo = group;
            DataUpdate(UPDATE_GROUP_INFO);
        }

        /// <summary>
        /// 底牌预览
        /// </summary>
        public void onPreView()
        {
            DataUpdate(ON_PREVIEW);
        }

        /// <summary>
        /// Sorted copy of the smeltable list, so batch refining can change it without touching
        /// smeltableItems.
        /// </summary>
        private List<PGoods> CloneItems()
        {
            if (smeltableItems == null)
            {
                return null;
            }
            // GetRange copies the list but not the PGoods objects; batch refining only adds and
            // removes entries, so the stored entries keep their counts.
            List<PGoods> sortedItems = smeltableItems.GetRange(0, smeltableItems.Count);
            sortedItems.Sort(sortByPhaseAndId);
            return sortedItems;
        }

        /// <summary>
        /// Orders by big_icon ascending, then goodsId descending, so lower cards come first and are
        /// tried first when upgrading.
        /// </summary>
        private int sortByPhaseAndId(PGoods a, PGoods b)
        {
            SysItemVo vo1 = BaseDataMgr.instance.GetDataById<SysItemVo>(a.goodsId);
            SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(b.goodsId);
            if (vo1.big_icon > vo2.big_icon)
            {
                return 1;
            }
            else if (vo1.big_icon < vo2.big_icon)
            {
                return -1;
            }
            else
            {
                if (a.goodsId > b.goodsId)
                {
                    return -1;
                }
                else if (a.goodsId < b.goodsId)
                {
                    return 1;
                }
            }
            return 0;
        }

        private void removeItems(List<PGoods> items, uint goodsId)
        {
            // Walks backwards so RemoveAt does not shift entries still to be checked; every entry
            // with this config id is removed.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].goodsId == goodsId)
                {
                    items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// True when targetId equals cardId or is reached by following the other field from cardId.
        /// With A.other = "B", B.other = "C" and C.other = "0", checkCardType(A, C) is true and
        /// checkCardType(C, A) is false. An empty other or "0" ends the chain.
        /// </summary>
        private bool checkCardType(uint cardId, uint targetId)
        {
            //cardId和targetId同一张卡
            if (cardId == targetId)
            {
                return true;
            }
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(cardId);
            //cardId能进阶
            string other = vo.other;
            while (!string.IsNullOrEmpty(other))
            {
                // uint.Parse throws if other is not a number.
                cardId = uint.Parse(other);
                //0表示顶部
                if (cardId == 0)
                {
                    break;
                }
                if (targetId == cardId)
                {
                    //targetId能经过1级或多级进阶到cardId
                    return true;
                }
                else
                {
                    other = BaseDataMgr.instance.GetDataById<SysItemVo>(cardId).other;
                }
            }
            return false;
        }
        /// <summary>
        /// 批量炼化材料
        /// </summary>
        /// <returns></returns>
        public List<PKeyValue> GetBatchRefineMaterials(uint cardId = 0, byte group = 0)
        {
            // Simulates as many upgrades as possible and returns, per consumed config id, how many
            // copies would be used. With cardId 0 every upgradable card counts; otherwise only
            // cards whose chain reaches cardId, and the target moves up after each upgrade.
            // Returns null when there is no smeltable list, or when a target was given and it
            // never moved past the original.
            uint originalId = cardId;
            selectTarget = cardId;
            List<PGoods> items = CloneItems();
            if (items == null)
            {
                return null;
            }
            List<PKeyValue> ret = new List<PKeyValue>();
            // Keyed by color: phaseMoney holds the amount of the cost item still left in the bag,
            // refineMoney the amount each upgrade costs and refineCount the cards each upgrade
            // consumes. All three are read once from SysCardCostVo.
            Dictionary<int, int> phaseMoney = new Dictionary<int, int>();
            Dictionary<int, int> refineMoney = new Dictionary<int, int>();
            Dictionary<int, int> refineCount = new Dictionary<int, int>();
            // Config ids already examined. Each id is looked at no more than once in the whole
            // run, including ids produced by an earlier upgrade, so no id is upgraded twice.
            Dictionary<uint, bool> map = new Dictionary<uint, bool>();
            while (true)
            {
                // Counts the entries visited in this pass; the outer loop ends once a pass visits
                // every entry without an upgrade. An empty list gives 0 == 0 and ends at once.
                int repeatCount = 0;
                //检查每张卡是否可以进阶到目标卡
                foreach (PGoods i in items)
                {
                    repeatCount++;
                    if (map.ContainsKey(i.goodsId))
                    {
                        continue;
                    }
                    map.Add(i.goodsId, true);
                    //那些卡片可以合成目标卡
                    if (cardId != 0 && !checkCardType(i.goodsId, cardId))
                    {
                        continue;
                    }
                    //计算可以进阶的数量
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(i.goodsId);
                    // Cards at the top of their chain, with other empty or "0", have nothing to
                    // upgrade into.
                    if (string.IsNullOrEmpty(vo.other) || vo.other == "0")
                    {
                        continue;
                    }
                    int count = 0;
                    if (!phaseMoney.ContainsKey(vo.color))
                    {
                        //该阶能炼化的数量
                        SysCardCostVo cv = BaseDataMgr.instance.GetDataById<SysCardCostVo>((uint)vo.color);
                        count = getGoodsCountInBag(cv.cost[0]);
                        phaseMoney.Add(vo.color, count);
                        refineMoney.Add(vo.color, (int)cv.cost[1]);
                        refineCount.Add(vo.color, (int)cv.num);
                    }
                    else
                    {
                        count = phaseMoney[vo.color];
                    }
                    // With none of the cost item left for this color the card is skipped, and
                    // since its id is already in map it is never reconsidered.
                    if (count == 0)
                    {
                        continue;
                    }
                    //背包里面存在的数量
                    int existCnt = getGoodsCountInBag(i.goodsId, items);
                    //选择副卡时，目标卡算数
                    if (group != 0 && i.goodsId == originalId)
                    {
                        existCnt += 1;
                    }
                    // Example: 7 copies, 3 cards per upgrade, 50 of the cost item and 10 per
                    // upgrade give cardLimit 2 and moneyLimit 5. That means 2 upgrades and 30 of
                    // the cost item left for the color. It also adds an entry of the upgraded id
                    // with count 2 and a result pair of 6 consumed cards.
                    int cardLimit = existCnt / refineCount[vo.color];
                    int moneyLimit = count / refineMoney[vo.color];
                    int canCount = System.Math.Min(cardLimit, moneyLimit);
                    if (canCount > 0)
                    {
                        count -= canCount * refineMoney[vo.color];
                        phaseMoney[vo.color] = count;
                        uint outId = uint.Parse(vo.other);
                        PGoods g = new PGoods();
                        g.goodsId = outId;
                        g.count = (ushort)canCount;
                        // The produced entry joins the copy so it can be upgraded in a later pass,
                        // while every entry of the consumed id is removed even if only part of it
                        // was used.
                        items.Add(g);
                        removeItems(items, i.goodsId);
                        //这里存在一个bug,只能粗暴的进行重新排序
                        //原本的排序只能对新加的商品进行排序，而不能对已加入的商品进行排序
                        items.Sort(sortByPhaseAndId);
                        //之前新增了,要重新进行循环
                        repeatCount = -1;
                        PKeyValue pair = new PKeyValue();
                        pair.key = i.goodsId;
                        pair.val = (uint)(canCount * refineCount[vo.color]);
                        ret.Add(pair);
                        // With a target, the target follows the upgraded id, so later passes take
                        // only cards whose chain reaches the new target.
                        if (cardId != 0)
                        {
                            cardId = outId;
                            selectTarget = cardId;
                        }
                        // Leaves the pass after one upgrade because items changed during the
                        // foreach; repeatCount is -1, so it cannot equal items.Count and another
                        // pass starts.
                        break;
                    }
                }
                //之前整个循环过程中没有发生任何变化,可以跳出循环了
                if (repeatCount == items.Count)
                {
                    break;
                }
            }
            //设定目标
            if (originalId != 0 && selectTarget <= originalId)
            {
                selectTarget = originalId;
                return null;
            }
            return ret;
        }

        /// <summary>
        /// 底牌抽牌
        /// </summary>
        /// <param name="list"></param>
        public void onDraw(List<PCard> drawnCards)
        {
            // Copies only the state of each drawn card onto the stored card with the same pos;
            // drawn cards with no matching pos are ignored.
            foreach (PCard p in drawnCards)
            {
                PCard c = cardInfo.list.Find(o => o.pos == p.pos);
                if (c != null)
                {
                    c.state = p.state;
                }
            }
            // The drawn list stays in updateList for listeners; roundState becomes 2 and drawTimes
            // drops by one but never below 0.
            updateList = drawnCards;
            cardInfo.roundState = 2;
            if (cardInfo.drawTimes > 0)
            {
                cardInfo.drawTimes--;
            }
            DataUpdate(ON_DRAW_CARD);
        }

        /// <summary>
        /// 底牌结束
        /// </summary>
        public void onExplorer()
        {
            // Does nothing before the first card info; otherwise sets roundState to 1 and sends
            // both UPDATE_CARD_INFO and ON_CARD_EXPLORER.
            if (cardInfo != null)
            {
                cardInfo.roundState = 1;
                DataUpdate(UPDATE_CARD_INFO);
                DataUpdate(ON_CARD_EXPLORER);
            }
        }

        /// <summary>
        /// 卡片信息更新
        /// </summary>
        /// <param name="msg"></param>
        public void updateCardInfo(Proto.CardInfoMsg_110_1 msg)
        {
            // Stores the message object itself, which onDraw and onExplorer later change in place.
            _cardInfo = msg;
            DataUpdate(UPDATE_CARD_INFO);
        }

        public int getMaxPage()
        {
            // Page count for the current view: 31 entries give (31 + 14) / 15 = 3 pages, and an
            // absent or empty list still reports 1 page.
            List<PGoods> items = getItemsByType(curViewType);
            if (items == null)
            {
                return 1;
            }
            int total = items.Count;
            if (total == 0)
            {
                return 1;
            }
            return (total + PER_PAGE - 1) / PER_PAGE;
        }

        private List<PGoods> getItemsByType(CardViewType type)
        {
            List<PGoods> items = null;
            if (type == CardViewType.shop)
            {
                items = this.items;
            }
            else if (type == CardViewType.forge)
            {
                items = smeltableItems;
            }
            else
            {
                items = itemsFilter;
            }
            return items;
        }

        public List<PGoods> getListByPage(int page)
        {
            List<PGoods> items = getItemsByType(curViewType);
            if (items == null)
            {
                return null;
            }
            // Pages are 1-based and a page past the end is clamped to the last. Page 3 of 31
            // entries starts at 30 and returns 1 entry; page 1 of an empty list gives start 0 and
            // count 0, an empty range.
            int max = getMaxPage();
            if (page > max)
            {
                page = max;
            }
            int start = (page - 1) * PER_PAGE;
            int count = PER_PAGE;
            if (start + PER_PAGE > items.Count)
            {
                count = items.Count - start;
            }
            // The returned list is new but shares the PGoods objects with the stored list.
            return items.GetRange(start, count);
        }

        /// <summary>
        /// 卡片组炼化物品
        /// </summary>
        /// <param name="msg"></param>
        public void onRefineGroupItem(CardOneKeyUpgradeInGroupMsg_110_15 msg)
        {
            // The one-key upgrade and the single upgrade message both funnel into onRefinGroupItem
            // with the same NewCardVo.
            onRefinGroupItem(new NewCardVo(msg.groupId, msg.cardId, msg.newCardId));
        }

        private void onRefinGroupItem(NewCardVo vo)
        {
            PCardGroup g = getGroup(vo.groupId);
            if (g != null)
            {
                // Replaces the first copy of the old card in place, so the card keeps its position
                // in the worn list.
                int index = g.list.IndexOf(vo.cardId);
                if (index != -1)
                {
                    g.list[index] = vo.newCardId;
                }
            }
            // The notification and the fight-point code are sent even when the group or card was
            // not found.
            DataUpdateWithParam(ON_REFINE_GROUP_CARD, vo);
            DataUpdate(UPDATE_FIGHT_POINT);
        }

        public void onRefineGroupItem(CardUpgradeInGroupMsg_110_10 msg)
        {
            onRefinGroupItem(new NewCardVo(msg.groupId, msg.cardId, msg.newCardId));
        }

        public void onRefineBagItem(uint newCardId)
        {
            // Bag upgrades carry 0 for group and old card; selectTarget is cleared after the
            // notification call, ending the batch target once the new card is reported.
            DataUpdateWithParam(ON_REFINE_BAG_CARD, new NewCardVo(0, 0, newCardId));
            selectTarget = 0;
        }

        /// <summary>
        /// 卡片从熔炼中移除
        /// </summary>
        /// <param name="goods"></param>
        public void forgeToBag(PGoods goods)
        {
            // Takes back one selected unit of this bag entry; if the id was not selected nothing
            // changes and no notification is sent.
            int index = forgeSelectIds.IndexOf(goods.id);
            if (index != -1)
            {
                forgeSelectIds.RemoveAt(index);
                forgeOperateItem = goods;
                DataUpdate(UPDATE_CARD_BAG_SELECT);
            }
        }

        /// <summary>
        /// 当前物品被选择后还有多少
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public uint getItemCount(PGoods p)
        {
            // Subtracts the selected units from the entry's count: 5 in the bag with its id
            // selected twice gives 3.
            int count = 0;
            foreach (uint id in forgeSelectIds)
            {
                if (p.id == id)
                {
                    count++;
                }
            }
            return (uint)(p.count - count);
        }

        public void onForge()
        {
            DataUpdate(ON_FORGE);
        }

        public void clearForgeSelectIds()
        {
            // Clears the whole selection without sending a notification.
            forgeSelectIds.Clear();
        }

        /// <summary>
        /// 穿卡优化建议(0，不可替换、2只可替换该榜单任意槽位、1可替换该榜单当前槽位)
        /// </summary>
        /// <param name="group">套装</param>
        /// <param name="excludeIndexs">套装槽位</param>
        /// <returns></returns>
        public int getWearValue(uint group, List<int> excludeIndexs)
        {
            // Scans bag cards that map to a slot of this group. A card whose slot is not in
            // excludeIndexs returns 2 at once. A card in an excluded slot with a higher big_icon
            // than the worn card there sets 1 and the scan goes on, so a later card can still
            // raise it to 2. No matching card leaves 0.
            int result = 0;
            if (itemsFilter == null)
            {
                return result;
            }
            CardComposeVo vo = getCardComposeVo(group);
            PCardGroup pc = Singleton<CardMode>.Instance.getGroup(group);

            // Without a worn list for the group there is nothing to compare against, so excluded
            // slots never give 1.
            List<uint> targetCompose = pc != null ? vo.getComposeList(pc.list) : null;

            foreach (PGoods p in itemsFilter)
            {
                int index = vo.getGroupIndex(p.goodsId);
                if (index != -1)
                {
                    if (excludeIndexs.IndexOf(index) == -1)
                    {
                        //槽位数量超出可佩戴数量
                        result = 2;
                        break;
                    }
                    else
                    {
                        if (targetCompose != null && BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId).big_icon > BaseDataMgr.instance.GetDataById<SysItemVo>(targetCompose[index]).big_icon)
                        {
                            result = 1;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 找到同index的道具中，最高的道具
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public PGoods findBestGoods(CardComposeVo vo, int index)
        {
            if (itemsFilter == null)
            {
                return null;
            }
            // Keeps the first bag card with the highest big_icon for the slot, since an equal
            // value does not replace it; null when no card maps to the index.
            PGoods result = null;
            foreach (PGoods p in itemsFilter)
            {
                if (vo.getGroupIndex(p.goodsId) == index)
                {
                    if (result == null
                        || BaseDataMgr.instance.GetDataById<SysItemVo>(result.goodsId).big_icon < BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId).big_icon)
                    {
                        result = p;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True when any bag card maps to slot index. When goodsId is given, the card also needs a
        /// strictly higher big_icon than goodsId, so an equal card does not count.
        /// </summary>
        public bool canWear(uint group, int index, uint goodsId = 0)
        {
            if (itemsFilter == null)
            {
                return false;
            }
            bool ret = false;
            CardComposeVo vo = getCardComposeVo(group);
            foreach (PGoods p in itemsFilter)
            {
                int i = vo.getGroupIndex(p.goodsId);
                if (i != -1 && i == index)
                {
                    if (goodsId != 0)
                    {
                        int oldValue = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).big_icon;
                        int newValue = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId).big_icon;
                        if (newValue > oldValue)
                        {
                            ret = true;
                            break;
                        }
                    }
                    else
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        public uint[][][] getTotalPropDesc()
        {
            // Builds two arrays: the attr rows of every group with a valid row, and the attr_use
            // rows of groups with state 1, each merged by property id and mode.
            List<uint[]> oldVals = new List<uint[]>();
            List<uint[]> newVals = new List<uint[]>();
            if (groupInfo != null)
            {
                int index = -1;
                bool wear = false;
                foreach (PCardGroup p in groupInfo.list)
                {
                    index = Singleton<CardMode>.Instance.getGroupAttrIndex(p);
                    wear = p.state == 1;
                    SysCardPartVo vo = BaseDataMgr.instance.GetDataById<SysCardPartVo>(p.id);
                    if (index != -1)
                    {
                        addProp(vo.attr[index], oldVals);
                    }
                    if (wear)
                    {
                        addProp(vo.attr_use[index], newVals);
                    }
                }
            }
            return new uint[][][] { oldVals.ToArray(), newVals.ToArray() };
        }

        /// <summary>
        /// Merges by property id and mode, adding the value to every matching row. Unmatched props
        /// are added as new three-element arrays, so later sums never write into the config arrays.
        /// [5,0,10] then [5,0,4] give one row [5,0,14], while [5,1,4] would add a second row.
        /// </summary>
        private void addProp(uint[][] props, List<uint[]> src)
        {
            foreach (uint[] prop in props)
            {
                bool add = true;
                foreach (uint[] vals in src)
                {
                    if (vals[0] == prop[0] && vals[1] == prop[1])
                    {
                        vals[2] += prop[2];
                        add = false;
                    }
                }
                if (add)
                {
                    src.Add(new uint[] { prop[0], prop[1], prop[2] });
                }
            }
        }

        /// <summary>
        /// 获取组合属性
        /// </summary>
        /// <param name="props"></param>
        /// <param name="useColorFormat"></param>
        /// <param name="defaultColor"></param>
        /// <returns></returns>
        public string[] getPropDes(uint[][] props, bool useColorFormat = false, string defaultColor = "[FFFFFF]{0}[-]")
        {
            // When useColorFormat is false both sides use defaultColor; when it is true, null is
            // passed for both formats to convertAttr.
            string left = null;
            string right = null;
            if (!useColorFormat)
            {
                left = right = defaultColor;
            }
            string lStr = null;
            string rStr = null;
            int i = 0;
            // Alternates properties between two columns: with three props, the first and third go
            // left joined by a newline and the second goes right. A column that gets no prop stays
            // null, so an empty array returns two nulls.
            foreach (uint[] prop in props)
            {
                if (i % 2 == 0)
                {
                    if (lStr == null)
                    {
                        lStr = string.Empty;
                    }
                    else
                    {
                        lStr += "\n";
                    }
                    lStr += VoUtils.convertAttr(prop, "：", left, right);
                }
                else
                {
                    if (rStr == null)
                    {
                        rStr = string.Empty;
                    }
                    else
                    {
                        rStr += "\n";
                    }
                    rStr += VoUtils.convertAttr(prop, "：", left, right);
                }
                i++;
            }
            return new string[] { lStr, rStr };
        }

        public bool isSelected(uint id)
        {
            // True while at least one unit of this bag instance id is selected.
            return forgeSelectIds.IndexOf(id) != -1;
        }

        /// <summary>
        /// 卡片放入熔炼
        /// </summary>
        /// <param name="goods"></param>
        public void bagToForge(PGoods goods)
        {
            // Adds one unit without checking the entry's count; getItemCount shows how many
            // remain.
            forgeSelectIds.Add(goods.id);
            forgeOperateItem = goods;
            DataUpdate(UPDATE_CARD_BAG_SELECT);
        }

        /// <summary>
        /// 背包内容更新
        /// </summary>
        /// <param name="goods"></param>
        public void updateItems(List<PGoods> goods)
        {
            // The first call adopts the given list object as the bag; later calls merge into it by
            // bag instance id.
            bool addChange = false;
            if (items == null)
            {
                items = goods;
                addChange = true;
            }
            else
            {
                // Unknown ids with a positive count are appended and passed to GetItemView;
                // unknown ids with count 0 are ignored.
                foreach (PGoods p in goods)
                {
                    int index = items.FindIndex(gd => gd.id == p.id);
                    if (index < 0)
                    {
                        //添加新的
                        if (p.count > 0)
                        {
                            items.Add(p);
                            addChange = true;
                            Singleton<GetItemView>.Instance.SetPGoods(p);
                        }
                    }
                    else
                    {
                        //修改
                        PGoods old = items[index];
                        // A known id is removed; with a positive count the new object goes back in
                        // at the same index, keeping its place without re-sorting, and count 0
                        // deletes it.
                        items.RemoveAt(index);
                        if (p.count > 0)
                        {
                            items.Insert(index, p);
                            //新数量大于原来的
                            if (p.count > old.count)
                            {
                                // On a gain the old object, already out of the bag, is reused to
                                // carry the difference: 3 before and 5 now passes an entry with
                                // count 2 to GetItemView. A fall in count shows nothing.
                                old.count = (ushort)(p.count - old.count);
                                Singleton<GetItemView>.Instance.SetPGoods(old);
                            }
                        }
                    }
                }
                // OpenView is called after every merge, whether or not anything was gained.
                Singleton<GetItemView>.Instance.OpenView();
            }
            // Sorting runs only when entries were added; replaced entries keep their position.
            if (addChange)
            {
                sortBagItems(items);
            }
            //底牌
            itemsFilter = items.FindAll(o => BaseDataMgr.instance.GetDataById<SysItemVo>(o.goodsId).subtype == 1);
            //熔炼物品
            smeltableItems = items.FindAll(o => { SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(o.goodsId); return vo.subtype == 1 && vo.smelting_value != 0; });
            // Both filtered lists were rebuilt from the whole bag after sorting, so they follow
            // the bag order.
            DataUpdate(UPDATE_CARD_BAG);
        }

        private void sortBagItems(List<PGoods> bagItems)
        {
            // Bag order is the one sortBgFun gives.
            bagItems.Sort(sortBgFun);
        }

        private void sortForgeItem(List<PGoods> forgeItems)
        {
            forgeItems.Sort(sortFogeFun);
        }

        /// <summary>
        /// 排序：仅对 熔炼物品排序
        /// 按照熔炼值从低到高排序，熔炼值相同时按物品id从高到低排序
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private int sortFogeFun(PGoods a, PGoods b)
        {
            SysItemVo vo1 = BaseDataMgr.instance.GetDataById<SysItemVo>(a.goodsId);
            SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(b.goodsId);
            if (vo1.smelting_value > vo2.smelting_value)
            {
                return 1;
            }
            else if (vo1.smelting_value < vo2.smelting_value)
            {
                return -1;
            }
            else
            {
                if (a.goodsId > b.goodsId)
                {
                    return -1;
                }
                else if (a.goodsId < b.goodsId)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取熔炼所以消耗的物品
        /// </summary>
        /// <param name="num">材料转换后产生 熔炼值</param>
        /// <returns></returns>
        public List<PGoods> getForgeMaterials(int num)
        {
            // Returns one entry per unit, so the same PGoods can appear several times. It takes up
            // to num units, lowest smelting value first, and skips units already selected. With
            // num 4, A with 2 free units and B with 3 gives A, A, B, B; fewer than num come back
            // when the supply runs out.
            List<PGoods> goods = smeltableItems;
            List<PGoods> ret = new List<PGoods>();
            if (num < 1)
            {
                return ret;
            }
            //排序
            List<PGoods> sortedItems = new List<PGoods>();
            if (goods != null)
            {
                sortedItems.AddRange(goods);
            }
            sortForgeItem(sortedItems);

            PGoods p = null;
            for (int i = 0; i < sortedItems.Count; i++)
            {
                p = sortedItems[i];
                uint count = getItemCount(p);
                for (int k = 0; k < count; k++)
                {
                    ret.Add(p);
                    if (ret.Count >= num)
                    {
                        return ret;
                    }
                }
            }
            return ret;
        }

        private int sortBgFun(PGoods a, PGoods b)
        {
            // Higher big_icon first, then higher goodsId, the reverse of sortByPhaseAndId on
            // big_icon.
            SysItemVo vo1 = BaseDataMgr.instance.GetDataById<SysItemVo>(a.goodsId);
            SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(b.goodsId);
            if (vo1.big_icon > vo2.big_icon)
            {
                return -1;
            }
            else if (vo1.big_icon < vo2.big_icon)
            {
                return 1;
            }
            else
            {
                if (a.goodsId > b.goodsId)
                {
                    return -1;
                }
                else if (a.goodsId < b.goodsId)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// 删除背包物品
        /// </summary>
        /// <param name="ids"></param>
        public void deleteItems(List<uint> ids)
        {
            if (items == null)
            {
                return;
            }
            // Removes only the first entry with each id; ids not in the bag are skipped.
            foreach (uint id in ids)
            {
                int index = items.FindIndex(gd => gd.id == id);
                if (index >= 0)
                {
                    items.RemoveAt(index);
                }
            }
            // The filtered lists are pruned in place rather than rebuilt, so they keep their
            // current order.
            itemsFilter.RemoveAll(gd => ids.Contains(gd.id));
            smeltableItems.RemoveAll(gd => ids.Contains(gd.id));
            DataUpdate(UPDATE_CARD_BAG);
        }
    }
}

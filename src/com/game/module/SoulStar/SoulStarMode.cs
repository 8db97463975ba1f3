/*
 * Client-side store for star souls. Bag goods arrive through updateSoulList into listNotFilter.
 * That list is sorted by sortFun and filtered by FilterSoulList into list. In fumo or carve mode,
 * resetEquipSouls also builds copies of the eligible souls worn on the role's equipment. Server
 * result handlers change the cached PGoods in place and then raise one of the UPDATE_* codes
 * through DataUpdateWithParam so views can redraw. Paging helpers serve either the bag alone or
 * equipped souls followed by the bag. The attribute helpers total base, level bonus and smelt
 * attributes for one equipment position. The find-based handlers expect listNotFilter to have been
 * filled by an earlier updateSoulList call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.game.manager;
using Com.Game.Module.Role;
using Proto;
using PCustomDataType;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using com.game.vo;
namespace com.game.module.SoulStar
{
    /// <summary>
    /// Keeps the star soul bag, the filter and sort mode, cached equipment data, and the page and
    /// attribute calculations the star soul views read.
    /// </summary>
    public class SoulStarMode : BaseMode<SoulStarMode>
    {
        public const int SOUL_STAR_MAX = 8;
        /// <summary>
        /// Cache of the role's equipment positions built by getEquipPos. Setting it back to null
        /// through clearEquipInfos makes the next call rebuild it.
        /// </summary>
        private List<PEquipPos> equipInfos;

        /// <summary>
        /// Per-level layout rows, read through getSoulGridByLevel with index level-1, so levels 1
        /// to 5 are valid. Entry i has as many rows as poses entry i has positions: one, one, one,
        /// four and nine.
        /// </summary>
        public static List<int[][]> grids = new List<int[][]>(){
            new int[][]{
                new int[]{1,3,5,7,9},
            },
            new int[][]{
                new int[]{2,4,6,8}
            },
            new int[][]{
                new int[]{3,5,7}
            },
            new int[][]{
                new int[]{2,4},
                new int[]{3,5},
                new int[]{5,7},
                new int[]{6,8}
            },
            new int[][]{
                new int[]{1},
                new int[]{2},
                new int[]{3},
                new int[]{4},
                new int[]{5},
                new int[]{6},
                new int[]{7},
                new int[]{8},
                new int[]{9},
            },
        };

        /// <summary>
        /// Per-level position lists, read through getPos with index level-1. Their counts match the
        /// rows of grids at the same index, so the n-th row pairs with the n-th position.
        /// </summary>
        public static List<Vector2[]> poses = new List<Vector2[]>(){
            new Vector2[]{
                new Vector2(-109,69),
            },
            new Vector2[]{
                new Vector2(-109,69),
            },
            new Vector2[]{
                new Vector2(-109,69),
            },
            new Vector2[]{
                new Vector2(-143,101),
                new Vector2(-76,101),
                new Vector2(-143,35),
                new Vector2(-76,35),
            },
            new Vector2[]{
                new Vector2(-178,135),
                new Vector2(-110,135),
                new Vector2(-40,135),
                new Vector2(-178,69),
                new Vector2(-110,69),
                new Vector2(-40,69),
                new Vector2(-178,-1),
                new Vector2(-110,-1),
                new Vector2(-40,-1),
            },
        };

        /// <summary>
        /// Event codes passed as the first argument of DataUpdateWithParam. Listeners tell the kind
        /// of change apart by this number.
        /// </summary>
        public const int UPDATE_SOUL_STAR_VIEW = 1;
        public const int UPDATE_SOUL_STAR_EQUIP = 2;
        public const int UPDATE_SOUL_STAR_BAG = 3;
        public const int SOUL_STAR_STREN = 4;
        public const int UPDATE_SOUL_STAR_LOCK = 5;
        public const int ON_POP_TIP = 6;
        public const int UPDATE_SOUL_AUTO_STOP = 7;
        public const int UPDATE_SOUL_FUMO_SUCC = 8;
        public const int UPDATE_SOUL_CARVE_SUCC = 9;

        /// <summary>
        /// Page size shared by every paging helper. Page numbers are 1-based.
        /// </summary>
        public const int PER_PAGE = 12;
        /// <summary>
        /// 附魔开启等级
        /// </summary>
        public const int FUMO_OPEN_LEVEL = 5;

        /// <summary>
        /// 雕刻开启等级
        /// </summary>
        public const int CARVE_OPEN_LEVEL = 5;

        /// <summary>
        /// 雕刻开启星级
        /// </summary>
        public const int CARVE_OPEN_STAR = 4;
        /// <summary>
        /// Filtered view of listNotFilter. FilterSoulList replaces it with a new list object on
        /// every call, so a reference kept by a caller goes stale after the next filter.
        /// </summary>
        private List<PGoods> list;
        /// <summary>
        /// Full bag list. On the first updateSoulList call it is the caller's list object itself,
        /// not a copy.
        /// </summary>
        private List<PGoods> listNotFilter;

        /// <summary>
        /// Cache for getMaxSoulStarLvl. 0 means not yet computed; a computed value is always at
        /// least 1.
        /// </summary>
        private int maxSoulStarLvl = 0;

        public const int SOUL_STAR_STREN_PRICE_RATE = 1000;

        /// <summary>
        /// -1 marks "not yet scanned" for MaxCarveColor.
        /// </summary>
        private int _maxCarveColor = -1;
        public int MaxCarveColor
        {
            get {
                // Scans the carve table once for its largest id; for example, ids 1, 2 and 3 give
                // 3. If the table is empty the value stays -1, so the scan runs again on every
                // read.
                if(_maxCarveColor == -1)
                {
                    List<SysStarCarveVo> carveRows = BaseDataMgr.instance.GetDataListByType<SysStarCarveVo>();
                    for(int i = 0; i < carveRows.Count; i ++)
                    {
                        if (_maxCarveColor < carveRows[i].id)
                        {
                            _maxCarveColor = (int)carveRows[i].id;
                        }      
                    }
                }
                return _maxCarveColor;
            }
        }

        /// <summary>
        /// Maps a star level from 4 to 8 to a fixed goods id. Any other level, including levels
        /// below CARVE_OPEN_STAR, returns 0.
        /// </summary>
        public uint GetSoulCarveGoodsId(uint starlvl)
        {
            if (starlvl == 4)
                return 100225;
            else if (starlvl == 5)
                return 100226;
            else if (starlvl == 6)
                return 100227;
            else if (starlvl == 7)
                return 100228;
            else if (starlvl == 8)
                return 100229;
                return 0;
        }

        /// <summary>
        /// Builds the display name as the carve quality name, if a carve row exists, followed by
        /// the smelt-level word and the item name, tinted with the item's color.
        /// </summary>
        public string GetSoulName(PGoods good)
        {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(good.goodsId);
            // Each PGoods in this class carries its soul data in starSoul[0], so the goods must
            // have at least one entry.
            SysStarCarveVo carvevo =  BaseDataMgr.instance.GetDataById<SysStarCarveVo>(good.starSoul[0].carveColor);
            int smeltLvl = good.starSoul[0].smeltLvl;
            // If no carve row matches, carvevo?.quality_name is null and the concatenation just
            // leaves the prefix out.
            return carvevo?.quality_name+ ColorUtils.GetEquipColor(item.color, (string.Format(LanguageManager.GetWord("SoulStarTipsView_100"),  smeltLvl) + item.name));
        }

        /// <summary>
        /// 获取每一等级对应列表数量和位置的二位数组
        /// </summary>
        /// <param name="level">等级</param>
        public int[][] getSoulGridByLevel(int level){
            // ElementAt throws for a level outside 1 to 5, because grids has five entries.
            return grids.ElementAt(level-1);
        }
     
        /// <summary>
        /// 更新封印时的锁定状态
        /// </summary>
        public void updateSoulStarLock(uint id,bool isLock)
        {
            // Only the bag is searched. An id that is only worn is ignored, and nothing is raised.
            PGoods goodItem = listNotFilter.Find(delegate(PGoods item){ return item.id == id;});
            if(goodItem!=null)
            {
                goodItem.starSoul[0].isLocked = isLock;
                DataUpdateWithParam(UPDATE_SOUL_STAR_LOCK,goodItem);
            }
        }

        /// <summary>
        /// 自动熔炼阶段性回会
        /// </summary>
        public void updateAutoStor(ushort code)
        {
            // Forwards the server's stop code as the event parameter, unchanged.
            DataUpdateWithParam(UPDATE_SOUL_AUTO_STOP,code);
        }

        /// <summary>
        /// 更新附魔成功
        /// </summary>
        public void updateFumoSucc(uint id,byte pos,List<PEquipAppraise> newAttr)
        {
            // Looks in the bag first, then in the equipped fumo copies, so fumo also works on a
            // soul that is currently worn.
            PGoods goodItem = listNotFilter.Find(delegate(PGoods item){ return item.id == id;});
            if(goodItem==null && equipSoulsFumo != null)
            {
                goodItem = equipSoulsFumo.Find(delegate(PGoods item){ return item.id == id;});
            }
            if(goodItem!=null)
            {
                // pos is 1-based, so pos 1 replaces smeltAttr[0]. Only the first element of
                // newAttr is used.
                goodItem.starSoul[0].smeltAttr[pos-1] = newAttr[0];
                DataUpdateWithParam(UPDATE_SOUL_FUMO_SUCC,(int)pos);
                // A successful fumo clears the stored amplification to 0. findFromEquip lets the
                // worn soul's source record be cleared too.
                updateAddRate(id,0,true);
            }
        }

        /// <summary>
        /// Applies a carve result to a bag soul or, failing that, to an equipped carve copy.
        /// </summary>
        public void updateCarveSucc(uint id, byte carveColor)
        {
            PGoods goodItem = listNotFilter.Find(delegate (PGoods item) { return item.id == id; });
            if (goodItem == null && equipCarveSouls != null)
            {
                goodItem = equipCarveSouls.Find(delegate (PGoods item) { return item.id == id; });
            }
            if (goodItem != null)
            {
                bool suceessRare = false;
                // A carveColor of 0 leaves the color as it was and sends false. Any positive color
                // is stored and sends true.
                if (carveColor > 0)
                {
                    goodItem.starSoul[0].carveColor = carveColor;
                    suceessRare = true;
                }      
                DataUpdateWithParam(UPDATE_SOUL_CARVE_SUCC, suceessRare);
            }
        }

        /// <summary>
        /// 更新增幅
        /// </summary>
        public void updateAddRate(uint id,uint addRate,bool findFromEquip = false)
        {
            // Sets proAdd on the matching soul and raises a bag update. Equipped souls are
            // searched only when findFromEquip is true.
            PGoods goodItem = listNotFilter.Find(delegate(PGoods item){ return item.id == id;});
            // Entries in equipSoulsFumo are new PGoods built by resetEquipSouls. The rate must
            // therefore also be written to the PEquipStarSoul itself, or the next rebuild would
            // lose it.
            if(goodItem==null && findFromEquip && equipSoulsFumo !=null)
            {
                goodItem = equipSoulsFumo.Find(delegate (PGoods item) { return item.id == id; });
                if(goodItem!=null)
                {
                    updateEquipsoulRate(id, addRate);
                }
            }
            if(goodItem!=null)
            {
                goodItem.starSoul[0].proAdd = addRate;
                 DataUpdateWithParam(UPDATE_SOUL_STAR_BAG, null);
            }
        }

        /// <summary>
        /// 是否在最大等级
        /// </summary>
        public bool isMaxLevel(PEquipPos equipPos)
        {
            // The level counts as maximal when the exp table has no row for the next level.
            uint soulLvl = equipPos.starSoulLvl;
            SysStarSoulExpVo expVo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(soulLvl + 1);
            return expVo == null;
        }

        /// <summary>
        /// Drops the cached equipment list so the next getEquipPos reads fresh RoleMode data, then
        /// tells listeners the equipment changed.
        /// </summary>
        public void updateEquip()
        {
            Singleton<SoulStarMode>.Instance.clearEquipInfos();
            Singleton<SoulStarMode>.Instance.DataUpdateWithParam(UPDATE_SOUL_STAR_EQUIP, null);

        }

        public Vector2[] getPos(int level)
        {
            return poses.ElementAt(level - 1);
        }

        /// <summary>
        /// Writes the new level and exp onto the role's equipment position object. A position
        /// RoleMode does not know is ignored, and nothing is raised.
        /// </summary>
        public void updateSoulStarLevel(SmeltStarSoulStrenMsg_14_52 msg)
        {
            PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(msg.pos);
            if(equipPos != null)
            {
                equipPos.starSoulLvl = msg.lvl;
                equipPos.starSoulExp = msg.exp;
                DataUpdateWithParam(UPDATE_SOUL_STAR_VIEW, null);
            }
        }

        /// <summary>
        /// Max level is the exp row count plus one, so 10 rows give 11. It relies on one row per
        /// level step.
        /// </summary>
        public int getMaxSoulStarLvl()
        {
            if (maxSoulStarLvl != 0)
                return maxSoulStarLvl;
            List<SysStarSoulExpVo> expRows = BaseDataMgr.instance.GetDataListByType<SysStarSoulExpVo>();
            maxSoulStarLvl = expRows.Count + 1;
            return maxSoulStarLvl;
        }

        /// <summary>
        /// 删除数量为0的物品
        /// </summary>
        public void deleteItems(List<uint> ids)
        {
            // Nothing can be removed before the bag has been received.
            if(listNotFilter == null)
            {
                return;
            }
            //使用id找到完整物品
            foreach (uint id in ids)
            {
                // Each id removes at most its first match. Ids that are not present are skipped.
                int index = listNotFilter.FindIndex(delegate(PGoods gd) { return gd.id == id; });
                if (index >= 0)
                {
                    listNotFilter.RemoveAt(index);
                }
            }
            // Refilters before notifying so list no longer holds removed goods.
            FilterSoulList();
            DataUpdateWithParam(UPDATE_SOUL_STAR_BAG, null);
        }

        //根据Id获得某个星核在哪一页
        public int getFumoPageById(uint id, bool isFumo)
        {
            int index = -1;
            int baseCount = 0;

            List<PGoods> equipList = isFumo ? equipSoulsFumo : equipCarveSouls;

            if (equipList != null)
            {
                index = (equipList).FindIndex(delegate (PGoods o) { return o.id == id; });
                baseCount = equipList.Count;
            }
                
            // A bag hit is shifted past all equipped entries. With 5 equipped copies, bag index 8
            // becomes combined index 13.
            if (index == -1 && list != null)
            {
                index = list.FindIndex(delegate (PGoods o) { return o.id == id; });
                if (index != -1)
                    index += baseCount;
            }
            
            if (index < 0)
                return -1;
          
            // (index + 12) / 12 equals index / 12 + 1. Index 0 or 11 gives page 1, and index 12
            // gives page 2.
            return (index + PER_PAGE) / PER_PAGE;
        }

        //根据Id获得某个星核在哪一页
        public int getPageById(uint id)
        {
            // Same page rule as getFumoPageById but over the filtered bag only. -1 means not found
            // or no bag yet.
            if (list == null)
                return -1;
            int index = list.FindIndex(delegate(PGoods o) { return o.id == id; });
            if (index < 0)
                return -1;
            return (index + PER_PAGE) / PER_PAGE;
        }

        /// <summary>
        /// Merges a server goods update into the bag, then re-sorts or defers the sort, refilters
        /// and raises a bag update.
        /// </summary>
        public void updateSoulList(List<PGoods> goods)
        {
            if (listNotFilter == null)
            {
                listNotFilter = goods;
            }
            else
            {
                foreach (PGoods p in goods)
                {
                    int index = listNotFilter.FindIndex(delegate (PGoods gd) { return gd.id == p.id; });
                    // A new id is added only if its count is positive, and it is also queued in
                    // GetItemView.
                    if (index < 0)//新增
                    {
                        if (p.count > 0)
                        {
                            listNotFilter.Add(p);
                            Singleton<GetItemView>.Instance.SetPGoods(p);
                        }
                    }
                    else//更新
                    {
                        // An existing entry is replaced at the same index so the list order is
                        // kept. A count of 0 removes it.
                        PGoods oldGoods = listNotFilter[index];
                        listNotFilter.RemoveAt(index);
                        if (p.count > 0)
                        {
                            listNotFilter.Insert(index, p);
                            //数量增加,弹出飘窗
                            if (p.count > oldGoods.count)
                            {
                                // The old object is already out of the list, so its count is
                                // reused to hold the gain for the popup: old 3 and new 5 show 2.
                                oldGoods.count = (ushort)(p.count - oldGoods.count);
                                Singleton<GetItemView>.Instance.SetPGoods(oldGoods);
                            }
                        }

                    }
                }
                // The item popup opens only on merges, not on the first load.
                Singleton<GetItemView>.Instance.OpenView();
            }

            // While the refine view is open the bag is not re-sorted. sortChanged makes the next
            // resetSort apply the sort.
            if (!isOpenRefineView)
            {
                sortSoulList();
            }
            else
            {
                sortChanged = true;
            }
            FilterSoulList();
            DataUpdateWithParam(UPDATE_SOUL_STAR_BAG, null);
        }
        /// <summary>
        /// Star and level choices kept for the strengthen view. Both start at 1.
        /// </summary>
        public byte StarStrenStarSelect = 1;
        public byte StarStrenLevelSelect = 1;

        /// <summary>
        /// Set from outside. While true, updateSoulList defers sorting.
        /// </summary>
        public bool isOpenRefineView = false;
        public bool sortChanged = false;
        /// <summary>
        /// Re-sorts and refilters only when the mode flags change or a deferred sort is pending. It
        /// returns true when it did so.
        /// </summary>
        public bool resetSort(bool isStren, bool isFumo,bool isCarve)
        {
            if (sortChanged || this.isStren != isStren || this.isFumo != isFumo || this.isCarve != isCarve)
            {
                this.isStren = isStren;
                this.isFumo = isFumo;
                this.isCarve = isCarve;
                sortSoulList();
                FilterSoulList();
                sortChanged = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 选择排序附魔视图元素
        /// </summary>
        public void sortSoulList()
        {
            // Sorts listNotFilter in place with sortFun under the current mode flags. It does
            // nothing before the bag exists.
            if (listNotFilter == null)
                return;
            listNotFilter.Sort(sortFun);
        }
        /// <summary>
        /// 筛选星核列表
        /// </summary>
        private void FilterSoulList()
        {
            // Rebuilds list from listNotFilter using the mode thresholds and the subtype filter,
            // then rebuilds the equipped copies.
            if (listNotFilter == null)
                return;
            list = new List<PGoods>();
            for(int i = 0;i < listNotFilter.Count;i++)
            {
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(listNotFilter[i].goodsId);
                // Fumo mode keeps only souls with smelt level 5 or higher, the same value as
                // FUMO_OPEN_LEVEL.
                if (isFumo && listNotFilter[i].starSoul[0].smeltLvl < 5)
                    continue;
                // Carve mode also needs the item's value to parse to at least 4, the same as
                // CARVE_OPEN_STAR. int.Parse throws if value is not numeric.
                if (isCarve && ((listNotFilter[i].starSoul[0].smeltLvl < 5) || int.Parse(item.value) < 4))
                    continue;
                // A filterSubType of 0 keeps every subtype.
                if(filterSubType == 0)
                {
                    list.Add(listNotFilter[i]);
                }else
                {
                    if (item.subtype == filterSubType)
                        list.Add(listNotFilter[i]);
                }
            }
            // Keeps the equipped copies consistent with the new filter. resetEquipSouls returns
            // early unless fumo or carve mode is on.
            Singleton<SoulStarMode>.Instance.resetEquipSouls();
        }

        /// <summary>
        /// Subtype filter applied in both FilterSoulList and resetEquipSouls. 0 means no filter.
        /// </summary>
        byte filterSubType = 0;
        /// <summary>
        /// Refilters at once but raises no event, so the caller must redraw.
        /// </summary>
        public void UpdateFilterType(byte type)
        {
            filterSubType = type;
            FilterSoulList();
        }

        /// <summary>
        /// Mode flags set only through resetSort. They control sort direction, filter thresholds
        /// and whether equipped copies are built.
        /// </summary>
        bool isStren = false;
        bool isFumo = false;
        bool isCarve = false;

        /// <summary>
        /// 物品排序函数
        /// </summary>
        private int sortFun(PGoods a, PGoods b)
        {
            // Sorts descending by smelt level, then by the parsed item value, then by subtype.
            // Strengthen mode swaps the arguments, which reverses every key to ascending: smelt 6
            // before 5 normally, 5 before 6 in strengthen mode.
            if (isStren)
            {
                PGoods temp = a;
                a = b;
                b = temp;
            }

            int starLvlA = a.starSoul[0].smeltLvl;
            int starLvlB = b.starSoul[0].smeltLvl;
          
            if (starLvlA > starLvlB)
                return -1;
            else if (starLvlA < starLvlB)
                return 1;
            // Item rows are looked up only when the smelt levels tie.
            SysItemVo itemVoA = BaseDataMgr.instance.GetDataById<SysItemVo>(a.goodsId);
            SysItemVo itemVoB = BaseDataMgr.instance.GetDataById<SysItemVo>(b.goodsId);
            starLvlA = int.Parse(itemVoA.value);
            starLvlB = int.Parse(itemVoB.value);
            if (starLvlA > starLvlB)
                return -1;
            else if (starLvlA < starLvlB)
                return 1;
            starLvlA = itemVoA.subtype;
            starLvlB = itemVoB.subtype;
            if (starLvlA > starLvlB)
                return -1;
            else if (starLvlA < starLvlB)
                return 1;
            return 0;
        }
        /// <summary>
        /// 获取每一个附魔分页数据最大页数
        /// </summary>
        public int getFumoMaxPage(bool isFumo)
        {
            // Ceiling of the count of equipped copies plus bag goods over PER_PAGE. 25 items give
            // (25 + 11) / 12 = 3. An empty set still reports 1 page.
            int itemCount = 0;
            if (list != null)
            {
                itemCount = list.Count;
            }
            List<PGoods> equipList = isFumo ? equipSoulsFumo : equipCarveSouls;
            if (equipList != null)
            {
                itemCount += equipList.Count;
            }
            if (itemCount == 0)
                return 1;
            return (itemCount + PER_PAGE - 1) / PER_PAGE;
        }

        /// <summary>
        /// When equipSoulsFumo exists its answer is returned, and equipCarveSouls is consulted only
        /// while equipSoulsFumo is null. IndexOf matches the PGoods object from resetEquipSouls,
        /// not an id.
        /// </summary>
        public bool IsEquiped(PGoods p)
        {
            if (equipSoulsFumo != null)
            {
                return equipSoulsFumo.IndexOf(p) != -1;
            }
            if (equipCarveSouls != null)
            {
                return equipCarveSouls.IndexOf(p) != -1;
            }
            return false;
        }

        /// <summary>
        /// Returns one 1-based page of equipped copies followed by the filtered bag. Pages past the
        /// last one are clamped to it.
        /// </summary>
        public List<PGoods> getFumoSoulListByPage(int page, bool isFumo)
        {
            List<PGoods> equipList = isFumo ? equipSoulsFumo : equipCarveSouls;
            if (list == null && equipList == null)
                return null;
            int countEquip = 0;
            int count = 0;
            if (equipList != null)
            {
                countEquip += equipList.Count;
            }
            if (list != null)
            {
                count = list.Count;
            }
            int maxpage = getFumoMaxPage(isFumo);
            if (page > maxpage)
                page = maxpage;
            int startIndex = (page - 1) * PER_PAGE;
            int length = PER_PAGE;
            // The page starts inside the equipped part.
            if (startIndex < countEquip)//躺装备中
            {
                //如果从躺着的中取出的同时,从背包中取出
                if (startIndex + PER_PAGE > countEquip)
                {
                    List<PGoods> tempGoodsList = equipList.GetRange(startIndex, countEquip - startIndex);
                    if (list != null)
                    {
                        int tempContainLength = startIndex + PER_PAGE - countEquip;
                        if (tempContainLength > list.Count)
                            tempContainLength = list.Count;
                        List<PGoods> containBagList = list.GetRange(0, tempContainLength);
                        tempGoodsList.AddRange(containBagList);//两个队列组合
                    }
                    return tempGoodsList;
                }//一次性从躺着中取数据
                else
                {
                    // The whole page fits inside the equipped part.
                    return equipList.GetRange(startIndex, length);
                }
            }
            else//从背包中取数据
            {
                // The page lies wholly in the bag, so the start is shifted into bag indices. With
                // 5 equipped copies, page 2 starts at combined 12, which is bag index 7. This
                // branch needs list to be non-null.
                startIndex -= countEquip;
                // The last page is shortened to the goods that remain.
                if (startIndex + PER_PAGE > list.Count)
                {
                    length = list.Count - startIndex;
                }
                return list.GetRange(startIndex, length);
            }
           
        }
      


        /// <summary>
        /// Page count over the filtered bag only. It is never below 1.
        /// </summary>
        public int getMaxPage()
        {
            if (list == null)
                return 1;
            int itemCount = list.Count;
            if (itemCount == 0)
                return 1;
            return (itemCount + PER_PAGE - 1) / PER_PAGE;
        }
        /// <summary>
        /// 获取每一个附魔分页数据,按照pos排序过
        /// </summary>
        public List<PGoods> getSoulListByPage(int page)
        {
            // One 1-based page of the filtered bag, clamped to the last page, with the last page
            // shortened.
            if (list == null)
                return null;
            int maxpage = getMaxPage();
            if(page > maxpage)
                page = maxpage;

            int startIndex = (page - 1) * PER_PAGE;
            int length = PER_PAGE;
            if(startIndex + PER_PAGE > list.Count)
            {
                length = list.Count - startIndex;
            }
            return list.GetRange(startIndex, length);
        }
        /// <summary>
        /// 获取属性字符串
        /// </summary>
        public string[] getPropDesc(PEquipPos equipPos)
        {
            string[] result = new string[3] { string.Empty, string.Empty, string.Empty };
            Dictionary<string, PEquipAppraise> map = getBaseValue(equipPos,true);
            foreach (PEquipAppraise item in map.Values)
            {
                var name = VoUtils.GetRoleAttr(item.type);
                var val = item.val;
              
                result[0] += ColorUtils.SetTextColor(name + "：", val + "\n");

            }
            map = getBaseValue(equipPos, false);
            foreach (PEquipAppraise item in map.Values)
            {
                var name = VoUtils.GetRoleAttr(item.type);
                var val = item.val  ;
                result[1] += "+" + val + "\n";
            }
            List<KeyValuePair<string, PEquipAppraise>> additions = getadditionValue(equipPos);
            for (int i = 0; i < additions.Count; i += 3)
            {
                for (int j = 0; j < 3 && i + j < additions.Count; j++)
                {
                    PEquipAppraise item = additions[i + j].Value;
                    var name = VoUtils.GetRoleAttr(item.type);
                    // Percentage values are stored in hundredths, so 250 is shown as "2.5%".
                    var val = item.isPerc ? item.val / 100f + "%" : item.val.ToString();
                    result[2] += ColorUtils.SetTextColor(name + "：", val + "\n");
                }

            }
            return result;
        }

        /// <summary>
        /// Multiplier 1 + attr_percent / 10000, so 1500 gives 1.15. An unknown carve color gives 1.
        /// </summary>
        public float getCarveRate(byte carveColor)
        {
            float rate = 1;
            var carveVo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(carveColor);
            if(carveVo!=null)
            {
                rate = 1 + (float)carveVo.attr_percent * 1f / 10000f;
            }
            return rate;
        }

        /// <summary>
        /// 按总和计算强化属性,默认从大到小排序
        /// </summary>
        private Dictionary<string, PEquipAppraise> getBaseValue(PEquipPos equipPos,bool isBase)
        {
            // Gets the soul level row once. It must exist for equipPos.starSoulLvl, because
            // expVo.percent is read for every soul.
            SysStarSoulExpVo expVo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(equipPos.starSoulLvl);
            Dictionary<string, PEquipAppraise> map = new Dictionary<string, PEquipAppraise>();
            foreach (PEquipStarSoul equipSoul in equipPos.equipStarSoul)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(equipSoul.goodsId);
                int[] attrPair = StringUtils.GetArrayStringToInt(vo.attr);
                PEquipAppraise item = new PEquipAppraise();
                item.type = (byte)attrPair[0];
                // Base value is round(attr value × smelt level × carve rate). For example, 20 × 5
                // × 1.15 = 115.
                uint lvl =(uint)Mathf.RoundToInt(attrPair[1] * equipSoul.smeltLvl*getCarveRate(equipSoul.carveColor));
                // The level bonus is base × percent / 10000 in integer arithmetic, so 115 with
                // percent 2000 gives 23.
                long val = lvl * expVo.percent / 10000L;
                if(isBase)
                {
                    item.val = lvl;
                }else
                {
                    item.val = (uint)val;
                }
                
                // The key is type plus "_False", matching the key format getadditionValue uses for
                // non-percent attributes. A second soul of the same type replaces the first
                // instead of adding to it.
                string key = attrPair[0] + "_" + false;
                map[key] = item;
            }
            return map;
        }
        /// <summary>
        /// 获取总加成属性计算
        /// </summary>
        public List<KeyValuePair<string, PEquipAppraise>> getadditionValue(PEquipPos equipPos,bool sort = true)
        {
            // Sums every smelt attribute of every soul at this position, grouping by type and
            // percent flag into new objects, so the source attributes are not changed.
            Dictionary<string, PEquipAppraise> map = new Dictionary<string, PEquipAppraise>();
            List<PEquipStarSoul> PEquipoStarSoulList = equipPos.equipStarSoul;
            foreach (PEquipStarSoul PEquipoStarSoul in PEquipoStarSoulList)
            {
                List<PEquipAppraise> PEquipAppraiseList = PEquipoStarSoul.smeltAttr;
                foreach (PEquipAppraise item in PEquipAppraiseList)
                {
                    //同种的进行汇总
                    string key = item.type + "_" + item.isPerc;
                    PEquipAppraise newItem = null;
                    if (map.ContainsKey(key))
                    {
                        newItem = map[key];
                        newItem.val += item.val;
                    }
                    else
                    {
                        newItem = new PEquipAppraise();
                        newItem.type = item.type;
                        newItem.val = item.val;
                        newItem.isPerc = item.isPerc;
                        map[key] = newItem;
                    }
                }
            }
            List<KeyValuePair<string, PEquipAppraise>> properties = map.ToList();
            // Sorting by SortUtils is optional. Without it, the order is whatever map.ToList
            // returns.
            if(sort)
                SortUtils.sortProperty(properties);
            return properties;
        }
        /// <summary>
        /// 获取星魂全部属性加到玩家属性中
        /// </summary>
        public List<KeyValuePair<string, PEquipAppraise>> getSoulStarProp(PEquipPos equipPos,bool sort = true)
        {
            // Same summing as getadditionValue, then the base values from getBaseProp are merged
            // in, giving the total the souls add.
            Dictionary<string, PEquipAppraise> map = new Dictionary<string, PEquipAppraise>();
            // A null position or one with no souls gives an empty list.
            if (equipPos == null || equipPos.equipStarSoul.Count == 0)
            {//星魂等级为0
                return map.ToList() ;
            }
            List<PEquipStarSoul> PEquipoStarSoulList = equipPos.equipStarSoul;
            foreach (PEquipStarSoul PEquipoStarSoul in PEquipoStarSoulList)
            {
                List<PEquipAppraise> PEquipAppraiseList = PEquipoStarSoul.smeltAttr;
                foreach (PEquipAppraise item in PEquipAppraiseList)
                {
                    //同种的进行汇总
                    string key = item.type + "_" + item.isPerc;
                    PEquipAppraise newItem = null;
                    if (map.ContainsKey(key))
                    {
                        newItem = map[key];
                        newItem.val += item.val;
                    }
                    else
                    {
                        newItem = new PEquipAppraise();
                        newItem.type = item.type;
                        newItem.val = item.val;
                        newItem.isPerc = item.isPerc;
                        map[key] = newItem;
                    }
                }
            }
            //汇总基础属性并排序
            Dictionary<string, PEquipAppraise> baseProp = getBaseProp(equipPos) ;

            // Base entries whose key already exists add to that sum. Others are inserted as the
            // same object getBaseProp built.
            foreach (string key in baseProp.Keys)
            {
                if (map.ContainsKey(key))
                {
                    map[key].val += baseProp[key].val;
                }else
                {
                    map[key] = baseProp[key];
                }
            }

            List<KeyValuePair<string, PEquipAppraise>> properties = map.ToList() ;
            if (sort)
                SortUtils.sortProperty(properties);
            return properties;
        }

        /// <summary>
        /// 按总和计算强化属性,默认从大到小排序
        /// </summary>
        private Dictionary<string, PEquipAppraise> getBaseProp(PEquipPos equipPos)
        {
            // The exp row must exist for the current soul level.
            SysStarSoulExpVo expVo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(equipPos.starSoulLvl);
            Dictionary<string, PEquipAppraise> map = new Dictionary<string, PEquipAppraise>();
            foreach (PEquipStarSoul equipSoul in equipPos.equipStarSoul)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(equipSoul.goodsId);
                int[] attrPair = StringUtils.GetArrayStringToInt(vo.attr);
                PEquipAppraise item = new PEquipAppraise();
                item.type = (byte)attrPair[0];
                int attrValue = attrPair[1] * equipSoul.smeltLvl;
                // The value is attr × smelt level plus its percent share in integer math, with no
                // carve rate. For example, 100 + 100 × 2500 / 10000 = 125. Keys repeat as in
                // getBaseValue, so the last soul of a type wins.
                item.val = (uint)(attrValue + attrValue * expVo.percent / 10000);
                string key = attrPair[0] + "_" + false;
                map[key] = item;
            }
            return map;
        }

        /// <summary>
        /// 获取附魔
        /// </summary>
        public string getSmeltPropDesc(PGoods p,string color1 = "[ffffff]",string color2 = "[7c7c7c]",int addIndex = -1,int showNum = 0)
        {
            // Builds one line per smelt attribute, each tinted with its own color, joined by
            // newlines.
            string result = string.Empty;
            List<PEquipAppraise> smeltAttrs = p.starSoul[0].smeltAttr;
            for (int i = 0; i < smeltAttrs.Count; i++)
            {
                PEquipAppraise item = smeltAttrs[i];
                var val = item.isPerc ? item.val / 100f + "%" : item.val.ToString();
                if (result != string.Empty)
                    result += "\n";
                string lineText = ColorUtils.GetEquipColor(item.color, VoUtils.GetRoleAttr(item.type) + "：" + val);
                // The line at addIndex is cut to its first showNum characters before it is
                // colored, and showNum is capped at the line length.
                if(addIndex == i)
                {
                    lineText = VoUtils.GetRoleAttr(item.type) + "：" + val;
                    if (showNum > lineText.Length)
                        showNum = lineText.Length;
                    lineText = lineText.Substring(0, showNum);
                    lineText = ColorUtils.GetEquipColor(item.color, lineText);
                }
                result += lineText;
            }
            // Pads up to five lines with the numbered placeholder text, using color1, color2 and
            // the 1-based slot number. Souls with five or more attributes get no padding.
            for(int j = smeltAttrs.Count;j < 5;j++)
            {
                if (result != string.Empty)
                    result += "\n";
                result += string.Format(LanguageManager.GetWord("SoulStarTipsView_200"), color1, color2,(j + 1));
            }
            return result;
        }

        /// <summary>
        /// Linear scan that returns the first row whose id equals star and whose lvl equals lv, or
        /// null if none match.
        /// </summary>
        public SysStarSoulRefineVo getRefineVo(int star,int lv)
        {
            List<SysStarSoulRefineVo> refineRows = BaseDataMgr.instance.GetDataListByType<SysStarSoulRefineVo>();
            foreach (var v in refineRows)
            {
                if (v.id == star && v.lvl == lv)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the rate onto the first soul with this id in each cached equipment position.
        /// </summary>
        private void updateEquipsoulRate(uint id,uint rate)
        {
            List<PEquipPos> datas = getEquipPos();
            foreach (PEquipPos epos in datas)
            {
                List<PEquipStarSoul> espots = epos.equipStarSoul;
                if (espots != null && espots.Count > 0)
                {
                    foreach (PEquipStarSoul espot in espots)
                    {
                        if (espot.id == id)
                        {
                            espot.proAdd = rate;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Soul id to equipment position, filled by resetEquipSouls and read by getPosById.
        /// </summary>
        private Dictionary<uint, byte> idPos;
        /// <summary>
        /// Equipped copies eligible for fumo, sorted with sortFun.
        /// </summary>
        private List<PGoods> equipSoulsFumo;
        /// <summary>
        /// Equipped copies eligible for carve. Every entry also appears in equipSoulsFumo as the
        /// same object.
        /// </summary>
        private List<PGoods> equipCarveSouls;

        /// <summary>
        /// Rebuilds idPos and both equipped lists from the cached equipment positions. It runs only
        /// in fumo or carve mode and reuses the existing containers when they are present.
        /// </summary>
        public void resetEquipSouls()
        {
            if (!isFumo && !isCarve)
                return;
            if (idPos == null)
                idPos = new Dictionary<uint, byte>();
            else
                idPos.Clear();
            if (equipSoulsFumo == null)
                equipSoulsFumo = new List<PGoods>();
            else
                equipSoulsFumo.Clear();
            if (equipCarveSouls == null)
                equipCarveSouls = new List<PGoods>();
            else
                equipCarveSouls.Clear();

            List<PEquipPos> datas = getEquipPos();
            PGoods good = null;
            foreach (PEquipPos epos in datas)
            {
                List<PEquipStarSoul> espots = epos.equipStarSoul;
                if (espots != null && espots.Count > 0)
                {
                    foreach (PEquipStarSoul espot in espots)
                    {
                        var item = BaseDataMgr.instance.GetDataById<SysItemVo>(espot.goodsId);
                        // These locals hide the fields and apply the same thresholds as
                        // FilterSoulList: smelt level 5 or higher, and for carve also an item
                        // value of at least 4.
                        bool isFumo = espot.smeltLvl >= 5;
                        bool isCarve = espot.smeltLvl >= 5 && (int.Parse(item.value) >= 4);
                        if (isFumo || isCarve)
                        {
                            if (filterSubType != 0 && item.subtype != filterSubType)//如果设置了类型过滤，不匹配的就跳过
                                continue;
                            // Each copy is a new PGoods with count 1 and isLocked false. Its
                            // smeltAttr is the same list object as the worn soul's, so editing
                            // attributes through the copy changes the worn record as well.
                            good = new PGoods();
                            good.pos = espot.pos;
                            good.id = espot.id;
                            good.count = 1;
                            good.goodsId = espot.goodsId;
                            PStarSoul soul = new PStarSoul();
                            good.starSoul = new List<PStarSoul>(){soul};
                            soul.isLocked = false;
                            soul.proAdd = espot.proAdd;
                            soul.smeltLvl = espot.smeltLvl;
                            soul.smeltAttr = espot.smeltAttr;
                            soul.carveColor = espot.carveColor;
                            if (isFumo)
                            {
                                equipSoulsFumo.Add(good);
                            }
                            if (isCarve)
                            {
                                equipCarveSouls.Add(good);
                            }
                            // A later soul with the same id overwrites the stored position.
                            idPos[espot.id] = epos.pos;
                        }
                    }
                }
            }
            // Uses the same sortFun and mode flags as the bag, so equipped copies are ordered the
            // same way.
            equipSoulsFumo.Sort(sortFun);
            equipCarveSouls.Sort(sortFun);
        }



        /// <summary>
        /// Returns 0 for an unknown id. idPos stays null until resetEquipSouls has run in fumo or
        /// carve mode.
        /// </summary>
        public byte getPosById(uint id)
        {
            if (idPos.ContainsKey(id))
                return idPos[id];
            return 0;
        }

        /// <summary>
        /// 获取有附魔可以修改的星核
        /// </summary>
        public List<PEquipPos> getEquipPos()
        {
            // Built once per clearEquipInfos cycle from RoleMode. It keeps positions that pass
            // IsCommonEquip and hold equipment, sorted by ascending pos. The list holds the role's
            // own PEquipPos objects.
            if (equipInfos != null)
                return equipInfos;

            List<PEquipPos> roleEquipPos = Singleton<RoleMode>.Instance.equipPos;
            equipInfos = new List<PEquipPos>();
            foreach (PEquipPos pos in roleEquipPos)
            {
                if (GoodsConst.IsCommonEquip(pos.pos) && GoodsConst.GetEquipByPos(pos.pos) != null)
                    equipInfos.Add(pos);
            }
            equipInfos.Sort(comparePos);
            return equipInfos;
        }

        /// <summary>
        /// 清理缓存的已穿戴装备数据
        /// </summary>
        public void clearEquipInfos()
        {
            equipInfos = null;
        }

        /// <summary>
        /// Orders positions by ascending pos.
        /// </summary>
        private int comparePos(PEquipPos a, PEquipPos b)
        {
            return a.pos > b.pos ? 1 : a.pos < b.pos ? -1 : 0;
        }

        /// <summary>
        /// 根据装备位置的星核获取对应星核更新Pgoods
        /// </summary>
        public PGoods GetPGoodsById(uint id,PEquipPos equipPos)
        {
            // Builds a standalone PGoods with count 1 from the matching worn soul. If several
            // souls match, the last one wins; if none match, the result is null. id and proAdd are
            // not copied.
            PGoods item = null;

            foreach (PEquipStarSoul soul in equipPos.equipStarSoul)
            {
                if(soul.id == id)
                {
                    item = new PGoods();
                    item.goodsId = soul.goodsId;
                    item.starSoul = new List<PStarSoul>();
                    PStarSoul pstarSoul = new PStarSoul();
                    pstarSoul.smeltLvl = soul.smeltLvl;
                    pstarSoul.smeltAttr = soul.smeltAttr;
                    pstarSoul.carveColor = soul.carveColor;
                    item.starSoul.Add(pstarSoul);
                    item.count = 1;
                }
            }
            return item;
        }

        /// <summary>
        /// Localized names, looked up once when the class is first initialized. Language changes
        /// made after that are not reflected.
        /// </summary>
        public static string[] SubTypeNames = new string[] {
        LanguageManager.GetWord("SoulStarMode_100"),
        LanguageManager.GetWord("SoulStarMode_200"),
        LanguageManager.GetWord("SoulStarMode_300"),
        LanguageManager.GetWord("SoulStarMode_400"),
        LanguageManager.GetWord("SoulStarMode_500"),
        LanguageManager.GetWord("SoulStarMode_600"),
        LanguageManager.GetWord("SoulStarMode_700"),
        LanguageManager.GetWord("SoulStarMode_800"),
        LanguageManager.GetWord("SoulStarMode_900"),
        LanguageManager.GetWord("SoulStarMode_1000")};

    }
}

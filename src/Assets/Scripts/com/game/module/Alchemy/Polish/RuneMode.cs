/*
 * Tracks runes that can be socketed into equipment and derives the red-dot tip and the stat
 * bonuses from them. When ShowTips is read and a recheck is pending, it calls checkNeedTips. That
 * method clears the shared allRune list and asks checkEquipCanInlayRune about each of RoleMode's
 * equipment positions. The first such call refills allRune from GoodsMode.GemDic, and later
 * positions in the same pass reuse that list. getEquiptGemProperDic turns the runes socketed at
 * one position into property totals, scaled by a bonus ratio taken from their summed levels, and
 * GetAllEquipGemFightPoint adds these up across positions. The success methods only broadcast
 * DataUpdate codes to listeners.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.Public.UICommon;
    using global::com.game.utils;
    using global::com.game.vo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Com.Game.Module.Role;

    /// <summary>
    /// Other code reaches it as Singleton&lt;RuneMode&gt;.Instance, the same way
    /// getEquiptGemProperDic calls its own helpers.
    /// </summary>
    internal class RuneMode : BaseMode<RuneMode>
    {
        /// <summary>
        /// Result of the last checkNeedTips run, returned by ShowTips until a recheck is requested.
        /// </summary>
        private bool _isShowTips;
        /// <summary>
        /// Rune goods from the bag (item type 3), filled lazily by checkEquipCanInlayRune and
        /// emptied at the start of each checkNeedTips pass.
        /// </summary>
        private List<PCustomDataType.PGoods> allRune = new List<PCustomDataType.PGoods>();
        /// <summary>
        /// Codes 1 to 3 are sent by runeTakeOnSuccse, runeTakeOffSuccse and runeUpSuccse so
        /// listeners can tell which change happened.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        /// <summary>
        /// Sent by ShowTips each time the tip state is recomputed.
        /// </summary>
        public readonly int UPDATE_RED_TIPS = 10;
        /// <summary>
        /// Starts true, so the first read of ShowTips computes the state.
        /// </summary>
        private bool _needReCheckTips = true;

        public override bool ShowTips
        {
            get
            {
                // The result is cached until something sets NeedReCheckTips back to true.
                if (this.NeedReCheckTips)
                {
                    this._isShowTips = this.checkNeedTips();
                    this._needReCheckTips = false;
                    // Listeners hear UPDATE_RED_TIPS only on a recompute, not on cached reads.
                    base.DataUpdate(this.UPDATE_RED_TIPS);
                }
                return this._isShowTips;
            }
        }

        /// <summary>
        /// Setting this to true forces the next ShowTips read to recompute the tip and broadcast
        /// UPDATE_RED_TIPS.
        /// </summary>
        public bool NeedReCheckTips
        {
            get
            {
                return this._needReCheckTips;
            }
            set
            {
                this._needReCheckTips = value;
            }
        }

        /// <summary>
        /// Returns false while the feature gated by open-state 52 is locked. Otherwise it returns
        /// true as soon as any equipment position can take a rune.
        /// </summary>
        public bool checkNeedTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState(52, false))
            {
                return false;
            }
            // Clearing here makes the first checkEquipCanInlayRune call in this pass rebuild the
            // rune list from the current bag.
            this.allRune.Clear();
            foreach (PCustomDataType.PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
            {
                if (this.CheckEquiptGemShowTip(pos))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The tip only considers whether a rune can be inlaid; upgradable runes do not raise it
        /// here.
        /// </summary>
        public bool CheckEquiptGemShowTip(PCustomDataType.PEquipPos equipPos)
        {
            return this.checkEquipCanInlayRune(equipPos);
        }

        /// <summary>
        /// An empty gem list gives false. Each socketed rune is tested with isEquip true, so the
        /// socketed copy counts toward the upgrade.
        /// </summary>
        public bool checkEquipHasRuneCanUp(PCustomDataType.PEquipPos equipPos)
        {
            if (equipPos.gemList.Count <= 0)
            {
                return false;
            }
            foreach (uint gemId in equipPos.gemList)
            {
                if (this.checkRuneCanUp(gemId, true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// getCompositeRelations maps a rune id to the item id it upgrades into, and a rune with no
        /// entry cannot upgrade. The required count comes from the next item's formula and the gold
        /// cost from its other field. Worked example: a formula needing 3, an equipped rune
        /// (needCount 2), 2 in the bag and enough gold gives true.
        /// </summary>
        public bool checkRuneCanUp(uint runeId, bool isEquip = true)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(runeId);
            Dictionary<uint, uint> compositeRelations = BaseDataMgr.instance.getCompositeRelations();
            if (!compositeRelations.ContainsKey(runeId))
            {
                return false;
            }
            SysItemVo nextVo = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[runeId]);
            vo = BaseDataMgr.instance.GetDataById<SysItemVo>(runeId);
            int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(runeId);
            // The formula string parses to an int array, and index 1 holds the number of copies
            // required.
            int needCount = StringUtils.GetArrayStringToInt(nextVo.formula)[1];
            ulong gold = MeVo.instance.gold;
            // ulong.Parse throws if other is not a plain unsigned number.
            ulong goldCost = ulong.Parse(nextVo.other);
            if (isEquip)
            {
                // The socketed rune itself is one of the ingredients, so one fewer is needed from
                // the bag.
                needCount--;
            }
            return ((goodsCountInBag >= needCount) && (gold >= goldCost));
        }

        /// <summary>
        /// Returns true when the position has a free unlocked slot, the player owns runes, and one
        /// of those runes has a subtype the equipped item accepts.
        /// </summary>
        public bool checkEquipCanInlayRune(PCustomDataType.PEquipPos equipPos)
        {
            if (this.allRune.Count == 0)
            {
                // GemDic holds other goods too; only items of type 3 are kept as runes.
                foreach (PCustomDataType.PGoods goods in Singleton<GoodsMode>.Instance.GemDic.Values)
                {
                    SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                    if ((goodsVo != null) && (goodsVo.type == 3))
                    {
                        this.allRune.Add(goods);
                    }
                }
            }
            // 10 is the number of entries in slotUnLockLvl, the maximum slot count.
            int openSlotCount = 10;
            // Counts unlocked slots from 10 down: each entry of slotUnLockLvl above the player's
            // level removes one slot, stopping at the first one that is reached. Example: at level
            // 55 the entries 110 down to 60 are skipped (6 slots), so openSlotCount is 4.
            for (int i = slotUnLockLvl.Length; --i > -1; )
            {
                if (slotUnLockLvl[i] > MeVo.instance.Level)
                {
                    openSlotCount--;
                    continue;
                }
                break;
            }
            // A full socket list, or owning no runes at all, means nothing can be inlaid.
            if ((equipPos.gemList.Count >= openSlotCount) || ((this.allRune == null) || (this.allRune.Count == 0)))
            {
                return false;
            }
            // Looks up the item worn at this position in the current equip set. An empty position
            // gives false.
            PCustomDataType.PGoods equipGoods = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);
            if (equipGoods != null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipGoods.goodsId);
                foreach (PCustomDataType.PGoods goods in this.allRune)
                {
                    SysItemVo runeVo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                    // gem_type lists the rune subtypes the item accepts. Runes already socketed
                    // are not checked for duplicates here.
                    if ((runeVo != null) && equipVo.gem_type.Contains(runeVo.subtype))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void runeTakeOnSuccse()
        {
            base.DataUpdate(this.UPDATE_CODE_1);
        }

        public void runeTakeOffSuccse()
        {
            base.DataUpdate(this.UPDATE_CODE_2);
        }

        public void runeUpSuccse()
        {
            base.DataUpdate(this.UPDATE_CODE_3);
        }

        /// <summary>
        /// Sums each socketed rune's value field, parsed as an int, as its level. Ids with no item
        /// data add nothing, and a non-numeric value makes int.Parse throw.
        /// </summary>
        public int getEquipTotalRuneLv(PCustomDataType.PEquipPos equipPos)
        {
            int totalLv = 0;
            foreach (uint gemId in equipPos.gemList)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(gemId);
                if (vo != null)
                {
                    totalLv += int.Parse(vo.value);
                }
            }
            return totalLv;
        }

        /// <summary>
        /// Returns an empty dictionary for a null position or no runes. Each rune's attr string
        /// parses to pairs of property id and amount, and each amount is multiplied by 1 + ratio
        /// and truncated to int before it is summed. Example: a total level of 45 gives a ratio of
        /// 0.2, so an amount of 33 becomes (int)39.6 = 39.
        /// </summary>
        public Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> getEquiptGemProperDic(PCustomDataType.PEquipPos equipPos)
        {
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dictionary = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            if ((equipPos == null) || (equipPos.gemList.Count == 0))
            {
                return dictionary;
            }
            int totalLv = Singleton<RuneMode>.Instance.getEquipTotalRuneLv(equipPos);
            float runeAttrAddRatio = Singleton<RuneMode>.Instance.getRuneAttrAddRatio(totalLv);
            foreach (uint gemId in equipPos.gemList)
            {
                // An id of 0 marks an empty entry and is skipped.
                if (gemId != 0)
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(gemId);
                    int[][] attrPairs = StringUtils.GetArrayStringToInt2(vo.attr);
                    for (int i = 0; i < attrPairs.Length; i++)
                    {
                        Assets.Scripts.com.game.consts.PropertyConst key = (Assets.Scripts.com.game.consts.PropertyConst) attrPairs[i][0];
                        float attrValue = attrPairs[i][1] * (1f + runeAttrAddRatio);
                        if (dictionary.ContainsKey(key))
                        {
                            dictionary[key] += (int) attrValue;
                        }
                        else
                        {
                            dictionary[key] = (int) attrValue;
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Only positions that GoodsConst.IsCommonEquip accepts contribute. Each one's rune
        /// properties are converted by GoodsConst.CalcFightPoint and summed.
        /// </summary>
        public ulong GetAllEquipGemFightPoint()
        {
            ulong fightPoint = 0L;
            foreach (PCustomDataType.PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
            {
                if (GoodsConst.IsCommonEquip(pos.pos))
                {
                    fightPoint += GoodsConst.CalcFightPoint(this.getEquiptGemProperDic(pos), false);
                }
            }
            return fightPoint;
        }

        /// <summary>
        /// Positions come in pairs (1/6, 2/3, 5/7), each with its own message key; the element name
        /// from five fills the placeholder. Any other position gives an empty string.
        /// </summary>
        public string getRuneLimitDesc(int equipPos, int five = 0)
        {
            if ((equipPos == 1) || (equipPos == 6))
            {
                return string.Format(LanguageManager.GetWord("RuneMode_100"), UIUtils.ElementName(five));
            }
            if ((equipPos == 3) || (equipPos == 2))
            {
                return string.Format(LanguageManager.GetWord("RuneMode_200"), UIUtils.ElementName(five));
            }
            if ((equipPos == 7) || (equipPos == 5))
            {
                return string.Format(LanguageManager.GetWord("RuneMode_300"), UIUtils.ElementName(five));
            }
            return string.Empty;
        }

        /// <summary>
        /// Each position pair owns five consecutive subtypes. A five of 0 returns all five, and 1
        /// to 5 picks one: position 3 with five 2 gives [7]. A five outside 0 to 5 returns null,
        /// and a position outside the pairs gives an empty list when five is 0.
        /// </summary>
        public List<byte> getCanUseRuneSubType(int equipPos, int five = 0)
        {
            if ((five > 5) || (five < 0))
            {
                return null;
            }
            List<byte> subTypes = new List<byte>();
            if ((equipPos == 1) || (equipPos == 6))
            {
                subTypes = new List<byte> { 
                    1, 2, 3, 4, 5
                 };
            }
            else if ((equipPos == 3) || (equipPos == 2))
            {
                subTypes = new List<byte> { 
                    6, 7, 8, 9, 10
                 };
            }
            else if ((equipPos == 7) || (equipPos == 5))
            {
                subTypes = new List<byte> { 
                    11, 12, 13, 14, 15
                 };
            }
            return ((five != 0) ? new List<byte> { subTypes[five - 1] } : subTypes);
        }

        public Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> getRuneAttrDic(int equipPos)
        {
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dictionary = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            if ((equipPos == 1) || (equipPos == 6))
            {
                return dictionary;
            }
            return dictionary;
        }

        /// <summary>
        /// Steps the bonus by the summed rune level: 0 below 10, then up 0.05 per tier, with
        /// 10-point tiers up to 80 and 20-point tiers after that. Only exactly 200 reaches 0.7; any
        /// total above 200 falls into the 180 tier at 0.65. Example: 75 gives 0.35.
        /// </summary>
        public float getRuneAttrAddRatio(int totalLv)
        {
            float ratio = 0f;
            if (totalLv == 200)
            {
                ratio = 0.7f;
            }
            else if (totalLv >= 180)
            {
                ratio = 0.65f;
            }
            else if (totalLv >= 160)
            {
                ratio = 0.6f;
            }
            else if (totalLv >= 140)
            {
                ratio = 0.55f;
            }
            else if (totalLv >= 120)
            {
                ratio = 0.5f;
            }
            else if (totalLv >= 100)
            {
                ratio = 0.45f;
            }
            else if (totalLv >= 80)
            {
                ratio = 0.4f;
            }
            else if (totalLv >= 70)
            {
                ratio = 0.35f;
            }
            else if (totalLv >= 60)
            {
                ratio = 0.3f;
            }
            else if (totalLv >= 50)
            {
                ratio = 0.25f;
            }
            else if (totalLv >= 40)
            {
                ratio = 0.2f;
            }
            else if (totalLv >= 30)
            {
                ratio = 0.15f;
            }
            else if (totalLv >= 20)
            {
                ratio = 0.1f;
            }
            else if (totalLv >= 10)
            {
                ratio = 0.05f;
            }
            return ratio;
        }

        /// <summary>
        /// Returns the next level threshold of the getRuneAttrAddRatio table. Example: 75 gives 80,
        /// anything from 180 up gives 200, and below 10 gives 10.
        /// </summary>
        public int GetNextLvl(int lvl)
        {
            int nextLvl = 0;
            if (lvl >= 180)
            {
                nextLvl = 200;
            }
            else if (lvl >= 160)
            {
                nextLvl = 180;
            }
            else if (lvl >= 140)
            {
                nextLvl = 160;
            }
            else if (lvl >= 120)
            {
                nextLvl = 140;
            }
            else if (lvl >= 100)
            {
                nextLvl = 120;
            }
            else if (lvl >= 80)
            {
                nextLvl = 100;
            }
            else if (lvl >= 70)
            {
                nextLvl = 80;
            }
            else if (lvl >= 60)
            {
                nextLvl = 70;
            }
            else if (lvl >= 50)
            {
                nextLvl = 60;
            }
            else if (lvl >= 40)
            {
                nextLvl = 50;
            }
            else if (lvl >= 30)
            {
                nextLvl = 40;
            }
            else if (lvl >= 20)
            {
                nextLvl = 30;
            }
            else if (lvl >= 10)
            {
                nextLvl = 20;
            }
            else
            {
                nextLvl = 10;
            }
            return nextLvl;
        }

        /// <summary>
        /// Gives a subtype's place within its group of five, the same as (subtype - 1) % 5.
        /// Example: 8 gives 2. Unknown subtypes fall back to 0.
        /// </summary>
        public int getRuneHoleIndex(SysItemVo sysRune)
        {
            switch (sysRune.subtype)
            {
                case 1:
                case 6:
                case 11:
                    return 0;

                case 2:
                case 7:
                case 12:
                    return 1;

                case 3:
                case 8:
                case 13:
                    return 2;

                case 4:
                case 9:
                case 14:
                    return 3;

                case 5:
                case 10:
                case 15:
                    return 4;
            }
            return 0;
        }

        /// <summary>
        /// Comparison for List.Sort that orders runes by higher level first, then higher subtype,
        /// then larger stack. Example: A at level 2 and B at level 3 gives a positive result, so B
        /// sorts before A. The level difference is weighted by 100 so it outranks any subtype gap
        /// between 1 and 15.
        /// </summary>
        public static int runeSort(PCustomDataType.PGoods runeA, PCustomDataType.PGoods runeB)
        {
            SysItemVo voA = BaseDataMgr.instance.GetDataById<SysItemVo>(runeA.goodsId);
            SysItemVo voB = BaseDataMgr.instance.GetDataById<SysItemVo>(runeB.goodsId);
            if ((voB.lvl != voA.lvl) || (voB.subtype != voA.subtype))
            {
                return (((voB.lvl - voA.lvl) * 100) + (voB.subtype - voA.subtype));
            }
            return (runeB.count - runeA.count);
        }

        /// <summary>
        /// Builds a fresh list of bag runes whose subtype is in types, sorted by ascending goodsId.
        /// allRune is left untouched.
        /// </summary>
        public List<PCustomDataType.PGoods> GetGemListByPart(int[] types)
        {
            List<PCustomDataType.PGoods> gems = new List<PCustomDataType.PGoods>();
            foreach (PCustomDataType.PGoods goods in Singleton<GoodsMode>.Instance.GemDic.Values)
            {
                SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                if ((goodsVo != null) && ((goodsVo.type == 3) && types.Contains(goodsVo.subtype)))
                {
                    gems.Add(goods);
                }
            }
            gems.Sort((PCustomDataType.PGoods r1, PCustomDataType.PGoods r2) => r1.goodsId.CompareTo(r2.goodsId));
            return gems;
        }

        /// <summary>
        /// Player level required for each slot index. The first two slots are open at any level.
        /// </summary>
        public static int[] slotUnLockLvl = new int[] { 0, 0, 40, 50, 60, 70, 80, 90, 100, 110 };
    }
}

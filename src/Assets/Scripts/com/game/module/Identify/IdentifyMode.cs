/*
 * Holds identification state shared between the identify views: the no-more-tip flags, the
 * auto-identify count and minimum quality kept separately for normal and holy, and pending
 * appraisal results per equipment id. UpdateAppraiseInfo merges result lists into the pending
 * dictionary, and UpdateAppraiseSave drops an entry once it is saved. Each then broadcasts update
 * codes through DataUpdate or DataUpdateWithParam so listeners can refresh. Cost helpers read gold
 * from price data and item counts from the bag before identification is attempted.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyMode : global::com.game.module.test.BaseMode<IdentifyMode>
    {
        public bool nomoreTip = false;
        public bool nomoreTipHoly = false;

        public void resetNoMoreTip()
        {
            nomoreTip = nomoreTipHoly = false;
        }

        /// <summary>
        /// Update codes sent to listeners; UPDATE_IDENTIFY_SUCC carries an equipment id as its
        /// parameter.
        /// </summary>
        public const byte UPDATE_IDENTIFY_SUCC = 24;
        public const byte UPDATE_APPRAISE_INFO = 25;
        public const byte AUTO_APPRAISE_SUCCESS = 26;
        public const byte AUTO_APPRAISE_FAIL = 27;
        public bool AutoBuyTips = true;
        public bool AutoBuyItem = false;

        /// <summary>
        /// Defaults of count 1 and quality 4 match the first entries of the choice lists in
        /// IdentifySelectView, whose setters write these fields.
        /// </summary>
        private int _autoIdentifyNum = 1;
        private int _autoIdentifyQuality = 4;

        private int _autoHolyIdentifyNum = 1;
        private int _autoHolyIdentifyQuality = 4;

        public int GetAutoIdentifyNum(bool isHoly)
        {
            return isHoly ? _autoHolyIdentifyNum : _autoIdentifyNum;
        }

        public void SetAutoIdentifyNum(bool isHoly, int value)
        {
            if(isHoly)
                _autoHolyIdentifyNum = value;
            else
                _autoIdentifyNum = value;
        }

        public int GetAutoIdentifyQuality(bool isHoly)
        {
            return isHoly ? _autoHolyIdentifyQuality : _autoIdentifyQuality;
        }

        public void SetAutoIdentifyQuality(bool isHoly, int value)
        {
            if(isHoly)
                _autoHolyIdentifyQuality = value;
            else
                _autoIdentifyQuality = value;
        }

        /// <summary>
        /// Keys are equipment ids; each dictionary stays null until UpdateAppraiseInfo first runs
        /// for its kind.
        /// </summary>
        public Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>> NewAppraiseAttrs;//鉴定后的属性放这里
        public Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>> NewHolyAppraiseAttrs;//圣灵鉴定后的属性放这里

        public Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>> GetNewAppraiseAttrs(bool isHoly)
        {
            return isHoly ? NewHolyAppraiseAttrs : NewAppraiseAttrs;
        }

        public uint GetItemCost(PGoods pGoods)
        {
            //非物品消耗鉴定  直接返回1
            return 1;
        }

        /// <summary>
        /// Chooses a price record id by identify type, with first as the default, and returns the
        /// first entry of that record's gold array.
        /// </summary>
        public uint GetGoldCost(PGoods pGoods, IdentifyView.IdentifyViewType type = IdentifyView.IdentifyViewType.first)
        {
            uint id = 4603;
            if (type == IdentifyView.IdentifyViewType.again)
            {
                id = 4607;
            }
            else if(type == IdentifyView.IdentifyViewType.holy)
            {
                id = 4609;
            }

            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(id);
            return priceVo.gold[0];
        }

        public void onIdentify(uint equipId)
        {
            DataUpdateWithParam(UPDATE_IDENTIFY_SUCC, equipId);
        }

        /// <summary>
        /// Checks gold first, using the again price for normal and the holy price for holy, and
        /// returns false at once when it is short. It then compares the bag count of the matching
        /// consumable with GetItemCost, which is 1, and opens the guide-to-get view for that item
        /// when the bag has too few.
        /// </summary>
        public bool isEnoughCost(uint equipId, bool isHoly)
        {
            if (!GoodsConst.isGoldEnough((int)IdentifyMode.Instance.GetGoldCost(GoodsConst.GetEquipPGoodsInfoById(equipId), isHoly ? IdentifyView.IdentifyViewType.holy : IdentifyView.IdentifyViewType.again)))
            {
                return false;
            }

            uint id = isHoly ? 100050u : 100077u;
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
            uint need = IdentifyMode.Instance.GetItemCost(GoodsConst.GetEquipPGoodsInfoById(equipId));
            if (count < need)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(id);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps the first equip entry's transLvl to a holy attribute count: below 10 gives 1, 10 to
        /// 14 gives 2, 15 to 19 gives 3, 20 to 29 gives 4, and 30 or more gives 5. For example,
        /// transLvl 22 gives 4. Null or non-equipment gives 0.
        /// </summary>
        public int GetHolyAttrNum(PGoods pGoods)
        {
            if(pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
            {
                return 0;
            }
            if(pGoods.equip[0].transLvl >= 30)
            {
                return 5;
            }
            else if(pGoods.equip[0].transLvl >= 20)
            {
                return 4;
            }
            else if(pGoods.equip[0].transLvl >= 15)
            {
                return 3;
            }
            else if(pGoods.equip[0].transLvl >= 10)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Creates the dictionary for the requested kind on first use. For each incoming entry it
        /// adds the list under a new id, replaces the stored list when isClear is true, or
        /// otherwise appends the new attributes to the stored list. A new id stores the incoming
        /// list object itself. UPDATE_APPRAISE_INFO is sent once after the whole list, even when
        /// the list is empty.
        /// </summary>
        public void UpdateAppraiseInfo(List<PEquipAppraiseList> list, bool isClear, bool isHoly)
        {
            if (!isHoly && NewAppraiseAttrs == null)
            {
                NewAppraiseAttrs = new Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>>();
            }
            if (isHoly && NewHolyAppraiseAttrs == null)
            {
                NewHolyAppraiseAttrs = new Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>>();
            }
            Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>> appraiseAttr = GetNewAppraiseAttrs(isHoly);
            for (int i = 0; i < list.Count; i++)
            {
                if (appraiseAttr.ContainsKey(list[i].id))
                {
                    if (isClear)
                    {
                        appraiseAttr[list[i].id] = list[i].attr;
                    }
                    else
                    {
                        List<PCustomDataType.PEquipAppraiseArray> pendingAttrs = appraiseAttr[list[i].id];

                        foreach (PCustomDataType.PEquipAppraiseArray v in list[i].attr)
                        {
                            pendingAttrs.Add(v);
                        }
                    }
                }
                else
                {
                    appraiseAttr.Add(list[i].id, list[i].attr);
                }
            }

            DataUpdate(UPDATE_APPRAISE_INFO);
        }

        /// <summary>
        /// Removing an absent id does nothing, but both update codes are still sent, the first one
        /// carrying the id.
        /// </summary>
        public void UpdateAppraiseSave(uint id, bool isHoly)
        {
            //鉴定保存了
            Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>> appraiseAttr = GetNewAppraiseAttrs(isHoly);
            if (appraiseAttr.ContainsKey(id))
            {
                appraiseAttr.Remove(id);
            }

            DataUpdateWithParam(UPDATE_IDENTIFY_SUCC, id); //没必要新加UPDATE_APPRAISE_SAVE
            DataUpdate(UPDATE_APPRAISE_INFO);
        }


    }
}

/*
 * Holds the client copy of the player's contracts, keyed by type then level, and works out which
 * level of each type can be filled now. ContractControl writes dic from server replies and sets
 * IsNeedUpdateTips. The ShowTips getter then recomputes through CheckRedPoint, which uses
 * CalcCompMatNeed. For each configured type, it records in redPointDic the first unfilled level
 * whose item is held, or can be merged from bag materials with enough gold. GetGemUpgradeList and
 * GetGoodsLevelDic plan a bulk merge of bag items level by level and total its gold cost.
 */
using com.game;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Proto;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using com.game.data;
using com.game.consts;
using UnityEngine;

namespace com.game.module.Contract
{
    public class ContractMode : BaseMode<ContractMode>
    {
        /// <summary>
        /// 更新合约信息
        /// </summary>
        public const int UPDATE_CONTRACT_INFO = 1000;
        public const int VipLimit = 6;


        /// <summary>
        /// Cached result of CheckRedPoint, valid while IsNeedUpdateTips is false.
        /// </summary>
        private bool _ShowTips = false;

        /// <summary>
        ///  ContractType->Dictionary<int, PContract> lvl->Pcontract
        /// </summary>
        public Dictionary<ContractType, Dictionary<int, PContract>> dic = new Dictionary<ContractType, Dictionary<int, PContract>>();
        /// <summary>
        /// 当前可升级的档位
        /// </summary>
        public Dictionary<ContractType, uint> redPointDic = new Dictionary<ContractType, uint>();
        /// <summary>
        /// Set to true by the network handlers whenever dic changes; the next ShowTips read clears
        /// it and recomputes.
        /// </summary>
        public bool IsNeedUpdateTips = true;

        #region 非生成代码
        public ContractMode() { }
        #endregion

        public override bool ShowTips
        {
            get
            {
                // With function 186 closed, the answer is false, and both the dirty flag and
                // redPointDic are left untouched.
                if (!GameConfig.isFuncOpen(186))
                {
                    return false;
                }
                else
                {
                    if (!IsNeedUpdateTips)
                    {
                        return _ShowTips;
                    }
                    IsNeedUpdateTips = false;
                    _ShowTips = CheckRedPoint();

                    return _ShowTips;
                }
            }
        }

        public bool CheckRedPoint()
        {
            // Iterates the configured contract types and levels rather than the server dic, so
            // types the server has not reported are still checked.
            var dic = BaseDataMgr.instance.GetContractDic();

            bool hasRedPoint = false;
            foreach (var type in dic.Keys)
            {
                // Reset first, so a type with nothing affordable ends at 0, which the views read
                // as no red dot.
                redPointDic[type] = 0;
                var levelVos = dic[type];
                Dictionary<int, PContract> lvlDic = null;
                this.dic.TryGetValue(type, out lvlDic);
                for (int i = 0; i < levelVos.Count; i++)
                {
                    var sysVo = levelVos[i];
                    var info = (lvlDic != null && lvlDic.ContainsKey((int)sysVo.lvl)) ? lvlDic[(int)sysVo.lvl] : null;
                    // Full levels (n equals number) need nothing more and are skipped.
                    if (info != null && info.n == sysVo.number)
                    {
                        continue;
                    }
                    int needMatNum = 0;
                    int money = 0;
                    CalcCompMatNeed(sysVo.goods[0], ref needMatNum, ref money);
                    // needMatNum is 0 when the item is held or the bag covers the merge chain;
                    // money is the gold the merge costs.
                    if (needMatNum == 0 && MeVo.instance.gold >= (ulong)money)
                    {
                        redPointDic[type] = sysVo.lvl;
                        hasRedPoint = true;
                        // Only the first affordable level in config order is recorded per type.
                        break;
                    }
                }
            }
            return hasRedPoint;
        }

        /// <summary>
        /// 按物品类型分组(1件物品，2物品经验，3器灵转换物，4宝石输出，5紫晶石输出)
        /// </summary>
        /// <param name="PGoodsList"></param>
        /// <returns></returns>
        public Dictionary<int, Dictionary<uint, PKeyValue>> GetGoodsLevelDic(List<PGoods> PGoodsList, bool isValue = true)
        {
            // Counts are summed into new PKeyValue objects, so the input PGoods are not changed,
            // and goods sharing an id under one key merge into one entry. With isValue set, the
            // item's value string is parsed as an int, so a non-numeric value throws
            // FormatException.
            Dictionary<int, Dictionary<uint, PKeyValue>> ret = new Dictionary<int, Dictionary<uint, PKeyValue>>();
            for (int i = 0; i < PGoodsList.Count; i++)
            {
                var gg = PGoodsList[i];
                SysItemVo sysVO = BaseDataMgr.instance.GetDataById<SysItemVo>(gg.goodsId);
                int key;
                if (isValue)
                {
                    key = int.Parse(sysVO.value);
                }
                else
                {
                    key = sysVO.lvl;
                }

                if (ret.ContainsKey(key))
                {
                    var goodsById = ret[key];
                    if (goodsById.ContainsKey(gg.goodsId))
                        goodsById[gg.goodsId].val += gg.count;
                    else
                    {
                        var kv = new PKeyValue();
                        kv.key = gg.goodsId;
                        kv.val = gg.count;
                        goodsById.Add(gg.goodsId, kv);
                    }
                }
                else
                {
                    var goodsById = new Dictionary<uint, PKeyValue>();
                    var kv = new PKeyValue();
                    kv.key = gg.goodsId;
                    kv.val = gg.count;

                    goodsById.Add(gg.goodsId, kv);

                    ret.Add(key, goodsById);
                }

            }
            return ret;
        }

        /// <summary>
        /// 返回可以生成新一级物品的 物品列表
        /// </summary>
        /// <param name="PGoodsList">逻辑背包里【宝石】类型的物品列表</param>
        /// <param name="maxLevel">一次最多可以生成到哪一级的物品</param>
        /// <param name="money">生成物品消耗的总金币</param>
        /// <returns></returns>
        public static List<POneKeyGemUpgrade> GetGemUpgradeList(List<PGoods> PGoodsList, int maxLevel, ref ulong money, bool isValue = true)
        {
            List<POneKeyGemUpgrade> ret = new List<POneKeyGemUpgrade>();
            if (PGoodsList.Count == 0)
                return ret;
            // composeList maps a source item id to the id of the item it merges into.
            var composeList = BaseDataMgr.instance.getCompositeRelations();
            var dic = Singleton<ContractMode>.Instance.GetGoodsLevelDic(PGoodsList, isValue);
            // Levels are walked upward so that items produced at one level are already in dic when
            // the next level is visited, letting a chain merge several steps in one pass; targets
            // above maxLevel are recorded but never merged further.
            for (int lvl = 1; lvl <= maxLevel; lvl++)
            {
                var gemDic = dic.ContainsKey(lvl) ? dic[lvl] : null;
                if (gemDic == null)
                {
                    continue;
                }
                foreach (var kv in gemDic.Values)
                {
                    SysItemVo targetVo = null;
                    if (!composeList.ContainsKey(kv.key))
                        continue;

                    targetVo = BaseDataMgr.instance.GetDataById<SysItemVo>(composeList[kv.key]);
                    if (targetVo == null)
                        continue;
                    // Element 1 of the target's formula is how many source items one target needs,
                    // the same element CalcCompMatNeed multiplies by.
                    int a_count = StringUtils.GetArrayStringToInt(targetVo.formula)[1];
                    if (kv.val < a_count)
                        continue;
                    //逻辑背包里【lvl】宝石，可以生成【lvl+1】级宝石
                    var go = new POneKeyGemUpgrade();
                    var gem = new PKeyValue();

                    gem.key = (uint)targetVo.id;
                    // Integer division drops the remainder: for example, 7 sources at 3 each make
                    // 2 targets, and the leftover 1 is not carried anywhere.
                    gem.val = kv.val / (uint)a_count;

                    go.gems.Add(gem);//（key->item表id，val->数量，目标物品）
                    ret.Add(go);


                    //检测目标物品的级别，如果该级别存储过，则累加个数；
                    //若未存储过，则将新生产的物品记入到物品列表中
                    int targetLvl;
                    if (isValue)
                    {
                        targetLvl = int.Parse(targetVo.value);
                    }
                    else
                    {
                        targetLvl = targetVo.lvl;
                    }
                    // The produced targets are added into dic at their own level, keyed by item
                    // id, so a later higher-level pass can merge them again.
                    if (dic.ContainsKey(targetLvl))
                    {//已存储过
                        var value = dic[targetLvl];
                        if (value.ContainsKey(gem.key))
                        {
                            value[gem.key].val += gem.val;
                        }
                        else
                        {
                            // A copy is stored so later additions into dic do not change the gem
                            // already placed in ret.
                            var newGem = gem.DeepCopy();
                            value.Add(newGem.key, newGem);
                        }
                    }
                    else
                    {
                        var newGem = gem.DeepCopy();
                        var value = new Dictionary<uint, PKeyValue>();

                        value.Add(newGem.key, newGem);
                        dic.Add(targetLvl, value);
                    }
                    //金币消耗量增加
                    money += ulong.Parse(targetVo.other) * gem.val;
                }
            }
            return ret;
        }

        public List<POneKeyGemUpgrade> CalcCompMatNeed(uint id, ref int needMatNum, ref int money)
        {
            var ret = new List<POneKeyGemUpgrade>();
            // needMatNum starts as the one target item wanted. It ends as 0 when the bag or the
            // merge chain covers it; otherwise it ends as the shortfall of the lowest material
            // reached.
            needMatNum = 1;
            money = 0;

            // Holding even one of the target ends the check with nothing to merge and no cost.
            int bagCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(id);
            if (bagCount >= needMatNum)
            {
                needMatNum = 0;
                return ret;
            }
            SysItemVo targetVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            int curNeedNum = needMatNum;
            var tempVo = targetVo;
            // Each pass moves one step down the formula chain: the need is multiplied by the
            // per-unit count and reduced by what the bag holds of that material.
            do
            {
                var composeID = StringUtils.GetArrayStringToInt(tempVo.formula);
                // An item with no formula ends the walk; if this happens on the first step,
                // needMatNum stays 1 and ret stays empty.
                if (composeID == null || composeID.Length == 0)
                    break;
                uint matID = (uint)composeID[0];
                int hasCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(matID);
                needMatNum *= composeID[1];
                needMatNum -= hasCount;
                //右侧一级物品数量
                var needGem = new POneKeyGemUpgrade();
                var gem = new PKeyValue();
                gem.key = (uint)tempVo.id;
                gem.val = (uint)curNeedNum;

                needGem.gems.Add(gem);
                // Inserting at the front leaves the list ordered from the lowest material step up
                // to the target.
                ret.Insert(0, needGem);

                // money adds each step's cost: the item's other field times how many of that item
                // must be made.
                money += int.Parse(tempVo.other) * (int)gem.val;
                curNeedNum = needMatNum;
                // Worked example: target T needs 3 A, and A needs 4 B; the bag holds 0 T, 1 A and
                // 8 B. Step 1 needs 1×3−1 = 2 A and records T×1. Step 2 needs 2×4−8 = 0 B and
                // records A×2, so needMatNum is 0 and the list is [A×2, T×1].
                if (needMatNum <= 0)
                {
                    needMatNum = 0;
                    break;
                }
                tempVo = BaseDataMgr.instance.GetDataById<SysItemVo>(matID);

            } while (tempVo != null);
            return ret;

        }
    }
}

/*
 * Decides whether the alchemy window's tabs should show a hint marker, based on the player's gold,
 * bag item counts and equipment positions. ShowTips combines the strengthen check, the rune and
 * polish modes' own flags and the refine check into one answer. The strengthen result is kept in
 * _StrenShowTip and rebuilt only while NeedStrenCheckTips is true. The refine result is rescanned
 * at most every half second and stays false once RefineShowTipOpened is set. AlchemyView reads
 * these flags for its tab markers, and GetPartsUpTipShow picks the per-item check from the tab
 * AlchemyView last selected.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Role;
using Com.Game.Consts;
using com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;

namespace Assets.Scripts.com.game.module.Alchemy
{
    /// <summary>
    /// 装备强化，宝石镶嵌
    /// 
    /// </summary>
    class AlchemyMode : BaseMode<AlchemyMode>
    {

        /// <summary>
        /// With no strengthen-stone buff, equipment is scanned only when the bag holds more than
        /// this many strengthen stones; exactly 50 skips the scan.
        /// </summary>
        public const int StrenGoodsCount_Tips = 50;
        private bool _StrenShowTip;
        public bool NeedStrenCheckTips = true;


        /// <summary>
        /// Set by AlchemyView when the refine tab is opened; from then on CheckRefineShowTip
        /// returns false without scanning.
        /// </summary>
        public bool RefineShowTipOpened;
        public bool RefineShowTip;


        /// <summary>
        /// Time.time of the last full refine scan, used to limit rescans to one every 0.5 seconds.
        /// </summary>
        float lastCheckRefine;


        public AlchemyMode()
        {

        }

        /// <summary>
        /// The || chain short-circuits, so when the strengthen hint is already true the rune,
        /// refine and polish checks are not evaluated on that read.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                //装备强化
                bool willAutoUp = this.StrenShowTip ||
                //符文镶嵌  
                Singleton<RuneMode>.Instance.ShowTips ||
                this.CheckRefineShowTip() ||
                Singleton<PolishMode>.Instance.ShowTips;

                return willAutoUp;
            }
        }


        public bool StrenShowTip
        {
            get
            {
                // The flag is cleared on the first read, so later reads return the cached
                // _StrenShowTip until NeedStrenCheckTips is set true again.
                if (this.NeedStrenCheckTips)
                {
                    NeedStrenCheckTips = false;
                    _StrenShowTip = false;

                    if (Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff() || Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)ItemType.StrangStone) > StrenGoodsCount_Tips)
                    {
                        List<PGoods> quipList = Singleton<RoleMode>.Instance.getCommonEquipList();
                        // Stops at the first equipped item that can be strengthened or upgraded.
                        foreach (PGoods vo in quipList)
                        {
                            PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(vo.pos);
                            if (checkEquipCanStrenOrUp(vo, equipPos))
                            {
                                _StrenShowTip = true;
                                break;
                            }
                        }
                    }
                    //强化界面有倍数变化，所以需要倍数变化的时候强制刷新
                    Singleton<StrengthenMode>.Instance.DataUpdateWithParam(10000);
                }
                return _StrenShowTip;
            }
        }

        /// <summary>
        /// 检查装备能否强化或者升级
        /// 检查条件为金币是否足够，且魔法石是否足够（如果没有符文的话,不检查武魂还有符文石的话）
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public bool checkEquipCanStrenOrUp(PGoods vo, PEquipPos equipPos)
        {
            //等级满了，不会出现强化提升
            if (Singleton<StrengthenMode>.Instance.isCurStrenMax(equipPos.stren))
                return false;

            // An upgrade step costs only gold; an ordinary strengthen step costs gold plus
            // strengthen stones, and the stones are not needed while the buff is active.
            if (Singleton<StrengthenMode>.Instance.IsUp(equipPos))
            {
               return MeVo.instance.gold >=  (ulong)Singleton<StrengthenMode>.Instance.GetUpCost(vo, equipPos);
            }
            else
            {
                ulong cost = (ulong)Singleton<StrengthenMode>.Instance.GetStrenGoldCost(vo, equipPos);
                //优先已装备的武魂
                if (Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff())
                {
                    return MeVo.instance.gold >= cost;
                }
                else
                {
                    int comunt = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)ItemType.StrangStone);
                    // !(count < need) means count >= need; for example 5 stones against a need of
                    // 5 passes.
                    return MeVo.instance.gold >= cost && !(comunt < Singleton<StrengthenMode>.Instance.GetStrenItemCost(vo, equipPos));
                }
            }
        }



        /// <summary>
        /// Returns false for null parts and for any selected tab other than strengthen, rune or
        /// polish.
        /// </summary>
        public bool GetPartsUpTipShow(PGoods parts,PEquipPos equipPos)
        {
            if (parts == null)
                return false;

            switch (Singleton<AlchemyView>.Instance.currentClickNavID)
            {
                case AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY:
                    return checkEquipCanStrenOrUp(parts, equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_Gem:
                    return Singleton<RuneMode>.Instance.CheckEquiptGemShowTip(equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_POLISH:
                    return Singleton<PolishMode>.Instance.checkEquipIsCanPolish(equipPos);

            }

            return false;
        }



        public bool  CheckRefineShowTip()
        {
            if (!OpenLevelLimitManager.CheckOpenState((int)FuncOpenDefine.FuncId.XinmaiDuan_3050, false))
            {
                return false;
            }
            if (RefineShowTipOpened)
            {
                return false;
            }
           
            // Within 0.5 seconds of the last scan the cached answer is returned; for example, a
            // scan at 10.0s followed by a call at 10.3s reuses it, and a call at 10.6s rescans.
            if (Time.time - lastCheckRefine < 0.5f)
            {
                return RefineShowTip;
            }
            lastCheckRefine = Time.time;
            foreach (PEquipPos pequip in Singleton<RoleMode>.Instance.equipPos)
            {
                
                if (CheckEquiptRefineShowTip(pequip))
                {
                    RefineShowTip = true;
                    return RefineShowTip;
                }                
            }

            RefineShowTip = false;
            return RefineShowTip;
        }


        public bool CheckEquiptRefineShowTip(PEquipPos equipPos)
        {

            // Affordability is judged for the next refine level, one above the current one.
            uint nextLvl = equipPos.refine + 1u;
            int costMoney = Singleton<RefineMode>.Instance.GetCostMoney(nextLvl);
            // 道具
            uint[] itemCost = Singleton<RefineMode>.Instance.GetItemCost(nextLvl); //道具Id,数量

            int itemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemCost[0]);
            ulong playerMoney = MeVo.instance.gold;
            // Needs gold at least the money cost, a positive item requirement, and strictly more
            // items in the bag than required; holding exactly 3 items against a need of 3 gives
            // false.
            if (playerMoney >= (ulong)costMoney && itemNum > itemCost[1] && itemCost[1] > 0)
            {
              
                return true;
            }

            return false;
        }

    }
}

/*
 * Holds the client-side guard state and turns server replies into events for the guard views.
 * guardInfo is the shared store: GuardSpriteControl replaces it on the info reply, and the Update
 * methods here change guards inside it. Each Update method then raises one of the UPDATE_ codes
 * through DataUpdate or DataUpdateWithParam. ApplyGuard and ApplySublimation send requests
 * directly, and lookup and summary helpers read guardInfo.activeList. Cast changes arrive either
 * as increments or as totals, and both paths publish increments under UPDATE_ZHUXIN.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using Proto;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using com.net;
using System.IO;
using System.Linq;
using com.game.Public;
using com.game.module.effect;
using com.game.module.fight.arpg;
using UnityEngine;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteMode : BaseMode<GuardSpriteMode>
    {
        public const int UPDATE_GUARD_INFO = 1001;

        public const int UPDATE_GUARD_ACTIVE = 1002;

        public const int UPDATE_GUARD_EQUIPT = 1003;

        public const int UPDATE_GUARD_REFINE = 1004;

        public const int UPDATE_GUARD_SUBLIMATION = 1005;
        
        public const int UPDATE_UPGRADE_RESULT = 1006;
        public const int UPDATE_ZHUXIN_COST_INFO = 1007;
        public const int UPDATE_ZHUXIN = 1008;
        public const int UPDATE_ZHUXIN_AUTO_STOP = 1009;
        /// 保持升星自动购买
        public bool AutoBuyGuardStar;
		/// 保持锁定自动购买
        public bool AutoBuyGuardLock;
        /// <summary>
        /// Shared guard state; GuardSpriteControl writes into it directly, so every helper here
        /// reads its current contents.
        /// </summary>
        public GuardInfoMsg_63_1 guardInfo = new GuardInfoMsg_63_1();
        public Dictionary<ParticleSystem, float[]> Particles = new Dictionary<ParticleSystem, float[]>();
        public int[] LockLvl = new int[]{ 0, 10, 20, 30, 50 };
        public List<PGuardCastCost> ListZhuxinCostInfo;

        string IsShowGuardKey = "IsShowGuardKey";

        /// <summary>
        /// The stored flag is the negation, so setting true writes false, and reading returns true
        /// whenever the stored bool is false.
        /// </summary>
        public bool isShowGuard
        {
            get
            {
                return !LocalVarManager.GetBool(IsShowGuardKey);
            }
            set
            {
                LocalVarManager.SetBool(IsShowGuardKey, !value);
            }
        }

        public void UpdateGuardRefine(GuardRefreshRefineMsg_63_5 msg)
        {
            DataUpdateWithParam(UPDATE_GUARD_REFINE, msg);
        }

        public void ApplyGuard(byte guardId, byte pos, List<uint> lockIds, bool autostar, bool autolock, bool isAuto, int color)
        {
            MemoryStream stream = new MemoryStream();
            // Each bool is sent as a byte of 1 or 0, and the colour is narrowed to a byte.
            Module_63.write_63_5(stream, guardId, pos, (byte)(isAuto ? 1 : 0), (byte)color, lockIds, (byte)(autostar ? 1 : 0), (byte)(autolock ? 1 : 0));
            AppNet.gameNet.send(stream, 63, 5);
        }

        public void UpdateSublimationInfo(GuardSublimateMsg_63_6 msg)
        {
            PGuard guard = GetGuardByID(msg.guardId);
            // The skill level is compared before it is overwritten. An unchanged level plays
            // effect "30010" and a changed one plays "30002".
            if (guard.skillLvl == msg.skillLvl)
            {
                EffectMgr.Instance.CreateUIEffect("30010", Vector3.zero, null, true, o =>
                {
                    NGUITools.SetLayer(o, LayerMask.NameToLayer("Mode"));
                });
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, null, true, o =>
                {
                    NGUITools.SetLayer(o, LayerMask.NameToLayer("Mode"));
                });
            }
            guard.skillId = msg.skillId;
            guard.skillLvl = msg.skillLvl;
            DataUpdate(UPDATE_GUARD_SUBLIMATION);
        }

        public void ApplySublimation(byte guardId)
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_6(stream, guardId);
            AppNet.gameNet.send(stream, 63, 6);
        }

        public PGuard GetGuardByID(uint id)
        {
            return guardInfo.activeList.Find(kv => kv.id == id);
        }

        public PGuard GetGuardByIndex(int index)
        {
            List<PGuard> activeList = guardInfo.activeList;
            // Sorts guardInfo.activeList itself by id, so the shared list stays reordered for
            // every other reader.
            activeList.Sort((l, r) =>
            {
                return l.id.CompareTo(r.id);
            });
            // The index is clamped into range. An empty list still throws at activeList[0].
            if (index >= activeList.Count)
            {
                index = activeList.Count - 1;
            }
            if (index < 0)
            {
                index = 0;
            }
            return activeList[index];
        }

        public List<PGuard> GetGuardList()
        {
            List<PGuard> activeList = guardInfo.activeList;
            // Returns the shared list after sorting it in place, not a copy, so changes made by
            // callers reach guardInfo.
            activeList.Sort((l, r) =>
            {
                return l.id.CompareTo(r.id);
            });
            return activeList;
        }

        /// <summary>
        /// Adds up, per property, the first base attribute of each active guard plus its level-up
        /// bonus, and converts the totals with GoodsConst.CalcFightPoint.
        /// </summary>
        public ulong GetFightPoint()
        {
            Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();
            foreach (var kv in guardInfo.activeList)
            {
                SysGuardVo vo = BaseDataMgr.instance.GetDataById<SysGuardVo>(kv.id);
                int[][] attr = StringUtils.GetArrayStringToInt2(vo.attr);
                // Only the first row of the base attribute table is counted. Column 0 is the
                // property and column 2 the amount.
                if (dict.ContainsKey((PropertyConst)attr[0][0]))
                {
                    dict[(PropertyConst)attr[0][0]] += attr[0][2];
                }
                else
                {
                    dict[(PropertyConst)attr[0][0]] = attr[0][2];
                }

                // Level 1 has no bonus. Level n uses row n - 2 of lvlup_attr, so level 3 reads
                // lvlup_attr[1].
                if (kv.lvl >= 2)
                {
                    if (dict.ContainsKey((PropertyConst)vo.lvlup_attr[kv.lvl - 2][0]))
                    {
                        dict[(PropertyConst)vo.lvlup_attr[kv.lvl - 2][0]] += (int)vo.lvlup_attr[kv.lvl - 2][2];
                    }
                    else
                    {
                        dict[(PropertyConst)vo.lvlup_attr[kv.lvl - 2][0]] = (int)vo.lvlup_attr[kv.lvl - 2][2];
                    }
                }
            }
            return GoodsConst.CalcFightPoint(dict);
        }
        
        public bool CheckCanZhuxin(PGuard guard)
        {
            // A guard qualifies as soon as any refine slot holds at least one attribute id.
            for (int j = 0; j < guard.refineList.Count; j++)
            {
                if (guard.refineList[j].attrIds.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public List<PGuard> GetZhuxinList()
        {
            List<PGuard> zhuxinList = new List<PGuard>();
            for (int i = 0; i < guardInfo.activeList.Count; i++)
            {
                if (CheckCanZhuxin(guardInfo.activeList[i]))
                {
                    zhuxinList.Add(guardInfo.activeList[i]);
                }
            }
            return zhuxinList;
        }

        internal void UpdateZhuxinCostInfo(List<PGuardCastCost> costList)
        {
            // The list is stored as received, and views read it after UPDATE_ZHUXIN_COST_INFO.
            ListZhuxinCostInfo = costList;
            DataUpdate(UPDATE_ZHUXIN_COST_INFO);
        }

        public void StopAutoZhuxin()
        {
            DataUpdate(UPDATE_ZHUXIN_AUTO_STOP);
        }

        public void UpdateZhuxin(byte id, byte pos, List<uint> castAdds)
        {
            var guard = GetGuardByID(id);
            // pos is 1-based.
            var refine = guard.refineList[pos - 1];
            // Increments are added element by element, and extra entries are appended. Example:
            // the existing [5, 2] plus [1, 1, 3] becomes [6, 3, 3].
            for (int i = 0; i < castAdds.Count; i++)
            {
                if (i >= refine.castAddList.Count)
                {
                    refine.castAddList.Add(castAdds[i]);
                }
                else
                {
                    refine.castAddList[i] += castAdds[i];
                }
            }

            DataUpdateWithParam(UPDATE_ZHUXIN, new com.game.Public.core.Tuple<byte, byte, List<uint>>
            {
                item1 = id,
                item2 = pos,
                item3 = castAdds,
            });
        }

        public void UpdateZhuxinOnekey(GuardOneKeyCastMsg_63_9 msg)
        {
            var guard = GetGuardByID(msg.guardId);
            var refine = guard.refineList[msg.pos - 1];
            // The reply holds totals, so increments are worked out against the old values.
            // Example: an old [6, 3] and new totals [8, 3, 1] give [2, 0, 1].
            var addList = new List<uint>();
            for(int i = 0; i < msg.castAddList.Count; i++)
            {
                if (i >= refine.castAddList.Count)
                {
                    addList.Add(msg.castAddList[i]);
                }
                else
                {
                    addList.Add(msg.castAddList[i] - refine.castAddList[i]);
                }
            }
            // The old list is replaced only after the increments are computed, because computing
            // them needs the old values.
            refine.castAddList = msg.castAddList;
            DataUpdateWithParam(UPDATE_ZHUXIN, new com.game.Public.core.Tuple<byte, byte, List<uint>>
            {
                item1 = msg.guardId,
                item2 = msg.pos,
                item3 = addList,
            });
        }
    }
}

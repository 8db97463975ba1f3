/*
 * Recomputes a role's attributes from its buffs. CalcAttr first restores base attributes from a
 * source chosen by role type. It then sums the attribute changes of the attribute buffs, writes
 * base plus sum back (floored at 0), and rebuilds the state flag from state buffs. Players get
 * their base from a snapshot held by the mode of the current map. On other maps, or when no base
 * is found, the role is left as it is.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using com.u3d.bases.display;
using System.Linq;
using com.game.module.map;
using Com.Game.Utils;
using Com.Game.Module.Guild;
using Com.Game;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using com.game.module.fight;
using com.game.module.ShenMoDian;
using Assets.Scripts.com.game.module.GuildRift;
using com.game.module.PVPLd;
using Assets.Scripts.com.game.module.King;
using Assets.Scripts.com.game.module.StateLevel;
using Com.Game.Module.GuardShengZong;

namespace Com.Game.Module.Buff
{
    public class BuffAttr : Singleton<BuffAttr>
    {
        public void CalcAttr(BaseRoleVo roleVo)
        {
            bool bRet = false;
            if (roleVo.Type == 400)
            {
                bRet = Singleton<com.game.module.map.MapMode>.Instance.GetMonsterBaseAttr(roleVo as MonsterVo);
            }
            else if (roleVo.Type == 402)
            {
                bRet = Singleton<Buff.BuffMode>.Instance.GetTrumpBaseAttr(roleVo as TrumpVo);
            }
            else
            {
                bRet = GetPlayerBaseAttr(roleVo as PlayerVo);
            }
            // When no base can be restored, the role is left untouched and nothing below runs.
            if (!bRet)
            {
                return;
            }

            Dictionary<int, int> addAttrs = new Dictionary<int, int>();
            uint buffStateFlag = 0;


            // 计算种附加属性
            for (int i = 0; i < roleVo.BufferCount; i++)
            {
                var buff = roleVo.GetBuff(i);
                // Buffs of type 5 and 6 never change attributes or state here.
                if (buff.type == 5 || buff.type == 6)
                    continue;
                var buffConfig = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                int[] values = buffConfig.valueArray;
                // valueArray is read as [attribute or state id, mode, amount], and shorter arrays
                // are skipped.
                if (values == null || values.Count() < 3)
                    continue;
                var id = values[0];
                // Ids of 100 and up are states whose flag bits are OR-ed together. They change no
                // attribute, whatever the config type.
                if (id >= 100)
                {
                    uint stateFlag = Singleton<BuffMode>.Instance.GetBuffStateFlag(id);
					if (stateFlag > 0)
					{
						buffStateFlag |= stateFlag;
					}
                }
				else if (buffConfig.type == 1)
				{
                    int addValue = values[2];
					// Mode 1 is a share of the base value in parts per 10000. For example, base
					// 2000 with amount 1500 gives 2000/10000*1500 = 300. Any other mode adds the
					// amount as it is.
					if (values[1] == 1)
                    {
                        // Base values are read before any buff is written back at the end, so
                        // percentages never compound across buffs.
                        int baseAttrValue = (int)VoUtils.GetAttrValueById(roleVo, id);
                        addValue = (int)((baseAttrValue / 10000.0f) * values[2]);
					}
					if (buff.pBuff.isDebuff == 1)
					{
                        addValue = -addValue;
					}
                    ChangeAttrDic(addAttrs, id, addValue);
				}
            }

            // Each attribute's sum is applied once. A debuff larger than the base stops at 0
            // instead of going negative into the uint.
            foreach(var pair in addAttrs)
            {
                int baseAttrValue = (int)VoUtils.GetAttrValueById(roleVo, pair.Key);
                uint newAttrValue = (uint)Math.Max(baseAttrValue + pair.Value, 0);
                roleVo.SetAttrById(pair.Key, newAttrValue);
            }
            
            // The flag is replaced, not merged, so with no state buffs left it becomes 0.
            if (roleVo.StateFlag != buffStateFlag)
            {
                roleVo.StateFlag = buffStateFlag;
            }

        }


        /// <summary>
        /// Adds value to the attribute's running sum, or starts the sum at value for a new id.
        /// </summary>
        private void ChangeAttrDic(Dictionary<int, int> addAttrs, int attrId, int value)
        {
            if (addAttrs.ContainsKey(attrId))
            {
                addAttrs[attrId] = addAttrs[attrId] + value;
            }
            else
            {
                addAttrs.Add(attrId, value);
            }
        }

        /// <summary>
        /// Takes the first matching map rule, so order matters where a map matches more than one. A
        /// null playerVo, including a role that is not a PlayerVo, returns false.
        /// </summary>
        private bool GetPlayerBaseAttr(PlayerVo playerVo)
        {
            if(playerVo == null)
            {
                return false;
            }
            PlayerVo playerAttrVo = null;

            if (MapParser.Instance.MapVo.subtype == 7)
            {
                playerAttrVo = Singleton<AdventureMode>.Instance.baseVsPlayerAttr;
            }
            else if (MapParser.Instance.MapId == 60001)
            {
                playerAttrVo = Singleton<ArenaMode>.Instance.baseVsPlayerAttr;
            }
            else if (MapParser.Instance.IsShenMoDian)
            {
                playerAttrVo = Singleton<ShenMoDianMode>.Instance.baseVsPlayerAttr;
            }
            else if (MapParser.Instance.IsGuildRift)
            {
                playerAttrVo = Singleton<GuildRiftMode>.Instance.baseVsPlayerAttr;
            }
            else if (MapParser.Instance.MapId == 60004)
            {
                playerAttrVo = Singleton<KingMode>.Instance.baseVsPlayerAttr;
            }
            else if (MapParser.Instance.MapVo.type == 2 && MapParser.Instance.MapVo.subtype == 18)
            {
                playerAttrVo = Singleton<StateLevelModel>.Instance.DevilMeBaseAttrVo;
            }
            else if (Singleton<GuardMode>.Instance.bGuardMap)
            {
                playerAttrVo = Singleton<GuardMode>.Instance.GetBaseAttr(playerVo.Id);
            }
            else if (MapParser.Instance.IsLuanDouMini)
            {
                // The map is keyed by the PlayerVo object itself. With no entry, playerAttrVo
                // stays null and the method returns false.
                Singleton<LuanDouMiniMode>.Instance.playerVoMap.TryGetValue(playerVo, out playerAttrVo);
            }

            if (playerAttrVo == null) 
            {
                return false;
            }
            playerVo.setAttr(playerAttrVo);
            return true;
        }
    }
}

/*
 * Tracks crystal shields placed by skills, at most one per player, and decides whether a hit on
 * that player is absorbed. addShield reads the skill's spcArg values into a new CrystalShieldItem
 * and spawns its effect. execute, at most every 0.5 s, drops shields whose owner has gone or whose
 * lifetime has run out. CheckAbsorb tests the owner set, finds the item and lets it check range
 * and, on unsynchronized maps, deduct the damage from its HP. Removals go through RemoveItem,
 * which keeps the list and owner set in step and clears the effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.module.effect;
using com.game.manager;
using com.game.data;
using com.game.vo;

namespace com.game.module.map
{
    public class CrystalShieldItem
    {
        public ulong PlayerId;
        public long CurHp;
        public ulong MaxHp;

        /// <summary>
        /// Lifetime in seconds, from spcArg[1] in milliseconds; for example, 5000 becomes 5 s.
        /// </summary>
        public float _delay;
        private float _startTime;

        public uint skillId;
        /// <summary>
        /// Radius in thousandths of a world unit, compared against distance * 1000.
        /// </summary>
        private float _range;
        public Vector3 pos;

        private EffectControler effectController;

        public void SetData(uint skillId,Vector3 pos, ulong roleId)
        {
            this.pos = pos;
            this.PlayerId = roleId;
            this.skillId = skillId;

            var bData = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            var args = bData.spcArg;
            // With fewer than four values, every field but pos, PlayerId and skillId stays zero
            // and no effect is made. The next check then treats the item as expired once Time.time
            // is past zero.
            if (args.Length < 4)
            {
                return;
            }
            this.MaxHp = (ulong)args[0];
            this.CurHp = args[0];
            this._delay = args[1] / 1000f;
            this._startTime = Time.time;
            this._range = args[2];
            EffectMgr.Instance.CreateMainEffect(args[3].ToString(), pos, true, null, loadFinishCallback: (effectObj) =>
             {
                 effectController = effectObj.GetComponent<EffectControler>();
                 // If Clear already zeroed PlayerId before loading finished, there was no
                 // controller to clear then, so the effect is cleared here as soon as it exists.
                 if (this.PlayerId == 0)
                 {
                     effectController.Clear();
                 }
             });
        }

        public bool CheckCanRemove()
        {
            // A remote owner no longer known to PlayerMgr ends the shield without notifying
            // SkillMode.
            if (PlayerId != MeVo.instance.Id && PlayerMgr.instance.getPlayer(PlayerId) == null)
            {
                return true;
            }
            if (Time.time - this._startTime > this._delay)
            {
                // On synchronized maps, expiry is also reported through SkillMode.
                if (MapParser.Instance.NeedSyn)
                {
                    SkillMode.Instance.RemoveCrystalShield();
                }
                return true;
            }
            return false;
        }

        public void Clear()
        {
            this.PlayerId = 0;

            if (effectController != null)
            {
                effectController.Clear();
                effectController = null;
            }
        }

        public bool CheckAbsorb(Vector3 playerPos,ulong hurt)
        {
            var dis = Vector3.Distance(playerPos, pos);
            // For example, with _range 3000 a hit 2.5 units away (2500) is absorbed and one 3.5
            // units away (3500) is not.
            if (dis*1000 > _range)
            {
                return false;
            }
            // HP is tracked here only on unsynchronized maps; on synchronized maps the hit is
            // absorbed with no local deduction.
            if (!MapParser.Instance.NeedSyn)
            {
                CurHp -= (long)hurt;
                if (CurHp <= 0)
                {
                    // The hit that takes HP to zero or below is still absorbed, since true is
                    // returned after removal.
                    CrystalShieldMgr.instance.removeShield(PlayerId);
                }
            }
            return true;
        }
    }


    public class CrystalShieldMgr
    {
        public static CrystalShieldMgr instance = new CrystalShieldMgr();

        private readonly List<CrystalShieldItem> shieldList;
        /// <summary>
        /// Owner ids mirroring shieldList, giving CheckAbsorb a hashed membership test before the
        /// linear getItem search. It is static but reset by every constructor call.
        /// </summary>
        private static HashSet<ulong> playerList;

        private bool isRuning;
        private float nextCheckTime;

        public CrystalShieldMgr()
        {
            this.shieldList = new List<CrystalShieldItem>();
            playerList = new HashSet<ulong>();
        }

        internal CrystalShieldItem addShield(ulong playerId, uint skillId,Vector3 pos)
        {
            // Rejecting unknown remote players, and owners who already have a shield, keeps at
            // most one shield per player.
            if (playerId != MeVo.instance.Id && PlayerMgr.instance.getPlayer(playerId) == null)
            {
                return null;
            }
            if (this.getItem(playerId) != null)
            {
                return null;
            }
            var item = new CrystalShieldItem();
            item.SetData(skillId,pos,playerId);
            shieldList.Add(item);
            playerList.Add(playerId);
            return item;
        }

        internal void removeShield(ulong playerId)
        {
            // Walking from the end lets RemoveItem delete entries without skipping the one that
            // follows.
            for (int i = shieldList.Count-1; i >=0 ; i--)
            {
                var item = shieldList[i];
                if(item.PlayerId == playerId)
                {
                    RemoveItem(i);
                }
            }
        }

        internal CrystalShieldItem getItem(ulong playerId)
        {
            for (int i = 0; i < this.shieldList.Count; i++)
            {
                if (this.shieldList[i].PlayerId == playerId)
                {
                    return this.shieldList[i];
                }
            }
            return null;
        }

        public void Clear()
        {
            for (int i = 0; i < shieldList.Count; i++)
            {
                shieldList[i].Clear();
            }
            shieldList.Clear();
            playerList.Clear();
        }

        public void execute()
        {
            // Expiry is checked at most once every 0.5 s, however often execute runs.
            if (Time.time >= this.nextCheckTime)
            {
                this.nextCheckTime = Time.time + 0.5f;
                for (int i = this.shieldList.Count - 1; i >= 0; i--)
                {
                    var item = this.shieldList[i];
                    if (item.CheckCanRemove())
                    {
                        RemoveItem(i);
                    }
                }
            }
        }

        private void RemoveItem(int index)
        {
            // PlayerId is read before Clear sets it to 0, so the right owner leaves the set.
            playerList.Remove(shieldList[index].PlayerId);
            shieldList[index].Clear();
            this.shieldList.RemoveAt(index);
        }

        public bool CheckAbsorb(ulong playerId, Vector3 pos, ulong hurt)
        {
            if (!playerList.Contains(playerId))
            {
                return false;
            }
            var item = this.getItem(playerId);
            if (item == null)
            {
                return false;
            }
            if (item.CheckAbsorb(pos,hurt))
            {
                return true;
            }
            return false;
        }
    }
}

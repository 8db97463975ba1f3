/*
 * Keeps the client-side state of a timed blessing event: its type, accumulated experience,
 * remaining blessing seconds, and whether the player has the couple bonus. Server data comes in
 * through UpdateState and UpdateInfo. These store the values, raise data-update codes for
 * listening views, and start or stop two named vp_Timer loops: a one-second countdown of
 * blessLeftTime and a half-second experience tick. Each experience tick adds up the bonuses the
 * player qualifies for and adds the total to exp. GetAdd prices each bonus from a record chosen by
 * the event type. The area helpers send the player into a fixed rectangle on one map, or test
 * whether the player is already inside it.
 */
using Com.Game.Module.Role;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.Public.Hud;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.controler;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightMode : BaseMode<GoddessLightMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate; GoddessLightView reacts only to UPDATE_INFO and UPDATE_EXP.
        /// </summary>
        public const int UPDATE_INFO = 0;
        public const int UPDATE_EXP = 1;
        public const int UPDATE_BLESS_STATE = 2;
        public const int UPDATE_STATE = 3;

        private byte couple;
        private byte blessState;
        private SysPriceVo priceVo;
        private SysPriceVo priceVoSpecial;

        /// <summary>
        /// Over means no event is running; IsBegin treats any other value as started.
        /// </summary>
        public enum Type : byte
        {
            Over = 0,
            Normal = 1,
            Special = 2
        }
        /// <summary>
        /// Each value is also the index into the price record's gold array read by GetAdd, so the
        /// numbering must match that table.
        /// </summary>
        public enum AddType : byte
        {
            Godness =0,
            Mount =1,
            LegendPet = 2,
            Couple = 3,
            Lv = 4,
        }

        /// <summary>
        /// Bounds of the target rectangle in x and z; GoArea picks a point from them and IsInArea
        /// tests against them.
        /// </summary>
        public const int AREA_X_1 = 20;
        public const int AREA_X_2 = 35;
        public const int AREA_Z_1 = 25;
        public const int AREA_Z_2 = 40;
        public const uint MAP_ID_AREA = 10000;
        public const string EFFECT_ID = "20060";
        public const string GODDESS_EFFECT_ID = "20059";

        public Type type { get; private set; }
        public uint exp { get; private set; }
        public uint endTime { get; private set; }

        public uint blessLeftTime { get; private set; }

        internal void UpdateState(byte type, uint leftTime)
        {
            this.type = (Type)type;
            // Turns the relative seconds into an absolute time: 300 seconds left at timestamp 1000
            // gives an endTime of 1300.
            this.endTime = leftTime+(uint)ServerTime.Instance.Timestamp;
            this.DataUpdate(UPDATE_STATE);
        }

        

        internal void UpdateInfo(byte type, uint leftTime, uint exp, byte blessState,byte couple)
        {
            this.type = (Type)type;
            this.blessLeftTime = leftTime;
            this.exp = exp;
            this.blessState = blessState;
            this.couple = couple;
            this.DataUpdate(UPDATE_INFO);
            this.DataUpdate(UPDATE_BLESS_STATE);

            // The countdown runs only while the blessing is active in a Normal event. In every
            // other case it is stopped, leaving blessLeftTime as the server sent it.
            if (IsBlessBegin() && this.type == Type.Normal)
            {
                // beginTimeR 减少数字显示
                this.beginTimeR();
            }
            else
            {
                this.endTimeR();
            }

            updateExpAdd(IsBlessBegin());
        }

        private void updateExpAdd(bool isBlessBegin)
        {
            if (isBlessBegin)
            {
                // Cancelling by method name first keeps repeated UpdateInfo calls from stacking
                // several experience ticks.
                vp_Timer.CancelAll("godessExpAdd");
                vp_Timer.In(0.5f, godessExpAdd, 999999999, null);
            }
            else
            {
                vp_Timer.CancelAll("godessExpAdd");
            }
            
        }
        
        private void godessExpAdd()
        {
            uint add =
                (HasGodnessAdd() ? GetAdd(AddType.Godness) : 0) +
                (HasMountAdd() ? GetAdd(AddType.Mount) : 0) +
                (HasLegendPetAdd() ? GetAdd(AddType.LegendPet) : 0) +
                (HasCoupleAdd() ? GetAdd(AddType.Couple) : 0) +
                (HasLvAdd() ?GetAdd(AddType.Lv):0);

            this.updateExp(add);
        }
        
        private void beginTimeR()
        {
            vp_Timer.CancelAll("godnessLightTimeReduce");
            vp_Timer.In(1, godnessLightTimeReduce, 100000000, null);
        }

        private void endTimeR()
        {
            vp_Timer.CancelAll("godnessLightTimeReduce");
        }

        private void godnessLightTimeReduce()
        {
            // Stops at zero before decrementing, since decrementing a uint at zero would wrap to
            // its maximum value.
            if (blessLeftTime == 0)
            {
                endTimeR();
                return;
            }
            blessLeftTime--;
        }

        private void updateExp(uint addValue)
        {
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                // The floating "+n" text is shown only while the player's display object and
                // controller exist; exp is added either way.
                HeadInfoItemManager.Instance.ShowDropTextByTarget(AppMap.Instance.me, HeadInfoItemType.Exp, "+" + addValue);
            }
            this.exp += addValue;
                this.DataUpdate(UPDATE_EXP);
           
        }

        public bool HasCoupleAdd()
        {
            return couple == 1;
        }

        public bool HasLvAdd()
        {
            return true;
        }

        public bool HasGodnessAdd()
        {
            return true;
        }

        public bool HasMountAdd()
        {
            return MeVo.instance.MountId != 0;
        }

        public bool HasLegendPetAdd()
        {
            return MeVo.instance.HasLegendPet();
        }

        public bool IsBlessBegin()
        { 
           return blessState==1;
        }

        public bool IsEnoughLv()
        {
            int lv = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(161).lvl;
            return MeVo.instance.Level>=lv;
        }

        public bool NeedShowEffectId()
        {
            return MapParser.Instance.MapId==MAP_ID_AREA && IsBegin()  && IsEnoughLv();
        }

        public bool HasLeftBlessTime()
        {
           return blessLeftTime != 0;
        }

        public uint GetAdd(AddType at)
        {
            SysPriceVo vo = null;
            // Normal and Special read different price records, each loaded once and then cached.
            // For Over no record is chosen, so every bonus is 0.
            if (this.type == Type.Normal)
            {
                priceVo = priceVo ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4705);
                vo = priceVo;
            }
            else if (this.type == Type.Special)
            {
                priceVoSpecial = priceVoSpecial ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4708);
                vo = priceVoSpecial;
            }
            if (vo == null)
            {
                return 0;
            }
            //// 等级加成要特殊处理
            uint gold = 0;
            // The level bonus scales with level: level times the table entry, divided by 10000 and
            // rounded up. For example, level 50 with an entry of 300 gives 1.5, which becomes 2.
            if (at == AddType.Lv)
            {
                float goldFloat = MeVo.instance.Level*vo.gold[(byte)at]/10000f;
                gold =(uint)Math.Ceiling(goldFloat);
            }
            else
            {
                gold = vo.gold[(byte)at];
            }
            // The raw value is passed through RoleMode.GetExpAdd before it is returned.
            return (uint)Singleton<RoleMode>.Instance.GetExpAdd(gold);
        }

        internal bool IsBegin()
        {
            return this.type != Type.Over;
        }

        public bool IsShowMainViewIcon()
        {
            return IsBegin() && IsEnoughLv();
        }

        internal void GoArea()
        {
            
            // Unity's integer Random.Range excludes its upper bound, so x falls in 20..34 and z in
            // 25..39 before both are multiplied by the constant.
            int x = UnityEngine.Random.Range(AREA_X_1, AREA_X_2);
            int z = UnityEngine.Random.Range(AREA_Z_1, AREA_Z_2);
            AutoRoad.intance.moveTo(new RunPathVo(MAP_ID_AREA, x * 1.6070609f, z * 1.6070609f), null, false, false);
        }

        public bool IsInArea(Vector3 v)
        {
            // Compares the raw position against the bounds, and only on the area map; both edges
            // count as inside.
            if (MapParser.Instance.MapId == MAP_ID_AREA && v.x <= AREA_X_2 && v.x >= AREA_X_1 && v.z <= AREA_Z_2 && v.z >= AREA_Z_1)
            {
                return true;
            }
            return false;
        }

        public bool IsInArea()
        {
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                return IsInArea(AppMap.Instance.me.Controller.transform.position);
            }
            return false;
        }
    }

}

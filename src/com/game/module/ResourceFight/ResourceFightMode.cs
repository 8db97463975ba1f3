/*
 * Holds client state for resource rob, treasure rob, crystal double and sky drop, set from module
 * 80 messages. Each public open flag needs both the server flag and OpenLevelLimitManager's level
 * check to be true. Open or close changes are pushed to ExperienceMode as code 1 with an
 * ExperienceActBtnUpdateEvent. Data changes are raised with the UPDATE_* codes, some carrying a
 * parameter.
 */
using System;
using com.game.module.test;
using System.Collections.Generic;
using PCustomDataType;
using com.game.data;
using Proto;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.ResourceFight;
namespace com.game.module.ResourceFight
{
    class ResourceFightMode : BaseMode<ResourceFightMode>
    {
        public bool IsResoureRobOpen
        {
            // Even with the server flag set, this returns false until the player meets the level
            // limit for the system.
            get { return _IsResoureRobOpen && OpenLevelLimitManager.CheckOpenState(Convert.ToInt32(SystemOpenEnum.ResourceRob), false); ; }
            private set { _IsResoureRobOpen = value; }
        }
        public bool IsTreasureRobOpen
        {
            get { return _IsTreasureRobOpen && OpenLevelLimitManager.CheckOpenState(Convert.ToInt32(SystemOpenEnum.TreasureRob), false); }
            private set { _IsTreasureRobOpen = value; }
        }

        public bool IsCrystalOpen
        {
            get { return _IsCrystalOpen && OpenLevelLimitManager.CheckOpenState((int)SystemOpenEnum.drawCrystalTips,false); }
            private set { _IsCrystalOpen = value; }
        }
        public bool IsSkyDropItemOpen
        {
            get { return isSkyDropItemOpen && OpenLevelLimitManager.CheckOpenState((int)SystemOpenEnum.SkyDrop, false); }
            private set { isSkyDropItemOpen = value; }
        }

        public byte LeftTime { get; private set; }
        public PResourceRob InfoVo { get; private set; }

        public byte CrystalCount;

        #region Out Call


        internal void UpdateInfo(List<PResourceRob> robInfos)
        {
            // Only the first entry is kept, and an empty list throws ArgumentOutOfRangeException.
            InfoVo = robInfos[0];
            count = InfoVo.count;

            DataUpdate(UPDATE_INFO);
        }
        public bool HasCrystalCount()
        {
            return CrystalCount > 0;
        }
        internal void UpdateDraw(List<PKeyValue> drawRewards, byte count)
        {

            this.count = count;
            // Only resource draws use up materials. Each needed resource above zero drops by one
            // locally, so 2 becomes 1 and 0 stays 0. Money draws leave the counts as they are.
            if (drawType == DrawType.Resource)
            {
                foreach (var item in InfoVo.needResource)
                {
                    if (item.num > 0)
                        item.num--;
                }
            }

            DataUpdateWithParam(UPDATE_DRAW, drawRewards);
        }

        public bool HasCount()
        {
            return count > 0;
        }

        public bool HasAllItem()
        {
            // True when no needed resource has num of 0 or less. Example: nums [1, 0] give false,
            // and an empty list gives true.
            return InfoVo.needResource.Find(e => e.num <= 0) == null;
        }
        #endregion

        public byte TreasureRobID { get; private set; }

        public void OnResourceRobStart(ResourceRobStartMsg_80_10 msg)
        {
            // A type of 1 means resource rob, and any other value is treated as treasure rob.
            if (msg.type == 1)
            {
                IsResoureRobOpen = true;
                // The property getter is passed, which includes the level check, so the activity
                // button stays hidden for players below the limit.
                UpdateActBtnState((int)SystemOpenEnum.ResourceRob, IsResoureRobOpen);
            }
            else
            {
                IsTreasureRobOpen = true;
                TreasureRobID = msg.id;
                UpdateActBtnState((int)SystemOpenEnum.TreasureRob, IsTreasureRobOpen);
            }


        }
        public void OnResourceRobStop(ResourceRobStopMsg_80_11 msg)
        {
            if (msg.type == 1)
            {
                IsResoureRobOpen = false;
                UpdateActBtnState((int)SystemOpenEnum.ResourceRob, false);
            }
            else
            {
                IsTreasureRobOpen = false;
                UpdateActBtnState((int)SystemOpenEnum.TreasureRob, false);
            }

        }

        public void OnCrystalOpen(ResourceRobCrystalDoubleMsg_80_7 msg)
        {
            IsCrystalOpen = msg.state == 1 ;
            UpdateActBtnState((int)SystemOpenEnum.drawCrystalTips, IsCrystalOpen);
        }

        public void OnResourceRobItemState(ResourceRobItemStateMsg_80_4 msg)
        {
            // Only the first state element is forwarded to listeners.
            DataUpdateWithParam(UPDATE_STATE, msg.state[0]);
        }
        public void OnCrystal(ResourceRobCrystalCountMsg_80_6 msg)
        {
            CrystalCount = msg.count;
            DataUpdateWithParam(UPDATE_CRYSTAL, msg.count);
        }

        private void UpdateActBtnState(int type, bool isShow)
        {
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(type, isShow));
        }

        public void OnReConnect()
        {
            // Clears the server-open flags so the getters return false until fresh start messages
            // arrive after reconnecting.
            _IsResoureRobOpen = false;
            _IsCrystalOpen = false;
            _IsTreasureRobOpen = false;
        }

        bool _IsResoureRobOpen, _IsTreasureRobOpen, _IsCrystalOpen;
        bool isSkyDropItemOpen;

        internal void UpdateSkyDropItem(byte state)
        {
            // A state of 1 means open, and any other value means closed.
            isSkyDropItemOpen = state == 1 ;
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent((int)SystemOpenEnum.SkyDrop, IsSkyDropItemOpen));
        }
        public enum DrawType
        {
            Resource = 1, Money = 2
        }

        public const Byte UPDATE_INFO = 0;
        public const Byte UPDATE_DRAW = 1;
        public const Byte UPDATE_STATE = 2;
        public const Byte UPDATE_CRYSTAL = 3;
        /// <summary>
        /// Remaining draw count, set by UpdateInfo and by each successful draw reply, and read by
        /// HasCount.
        /// </summary>
        byte count;
        public DrawType drawType;
    }
}

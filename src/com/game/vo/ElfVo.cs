/*
 * Player data for a convoy escort entity. It adds rob tracking and an escort table row fetched by
 * ElfId. Its HP setter notifies the convoy module when this entity's Id matches the local player's
 * Id.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Convoy;
using com.game.module.test;

namespace com.game.vo
{
    class ElfVo : PlayerVo
    {
        /// <summary>
        /// 当前自动掠夺了我几次
        /// </summary>
        public byte RobbedTimes;

        /// <summary>
        /// 自动掠夺的玩家ID
        /// </summary>
        public List<ulong> robRoles = new List<ulong>();

        /// <summary>
        /// demon的id
        /// </summary>
        public uint ElfId;

        /// <summary>
        /// 运镖表数据
        /// </summary>
        private ConvoyVo convoyVo;

        public ConvoyVo ConvoyVo
        {
            get
            {
                // Re-fetches the row whenever ElfId no longer matches the cached row's id. A
                // missing row is re-fetched on every read.
                if (convoyVo == null || ElfId != convoyVo.id)
                {
                    convoyVo = BaseDataMgr.instance.GetDataById<ConvoyVo>(ElfId);
                }
                return convoyVo;
            }
        }

        public override ulong CurHp
        {
            set
            {
                if (Id == MeVo.instance.Id)
                {
                    // This reads the getter before base.CurHp is assigned, so it stores the HP
                    // value from before the update.
                    Singleton<ConvoyMode>.Instance.MyElfLastHp = (uint) CurHp;
                }

                base.CurHp = value;

                if (Id == MeVo.instance.Id)
                {
                    Singleton<ConvoyMode>.Instance.DataUpdate(6);
                }

                // The HP update event fires for every instance, not only the local player's.
                DataUpdate(DATA_HP_UPDATE);
            }

            get { return base.CurHp; }
        }
    }
}

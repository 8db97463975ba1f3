/*
 * Holds auto-hang state shared by the control, fight and view classes: the latest invite received
 * and whether the player owns the current dungeon map. Setting isMyCopyMap always raises
 * UPDATE_ISMYCOPYMAP with the new value, even when the value is unchanged.
 */
using System.Reflection;
using System.Resources;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Proto;

namespace Com.Game.Module.MPAutomaticKill
{
    /// <summary>
    /// 地下城挂机数据
    /// </summary>
    class MPAutomaticKillMode : BaseMode<MPAutomaticKillMode>
    {
        public const int UPDATE_ISMYCOPYMAP = 1;    // 是否团队首领

        public bool BeInvite { get; set; }
        public ulong inviteId;
        public string inviteName;

        private bool _isMyCopyMap;
        public bool isMyCopyMap
        {
            get { return _isMyCopyMap; }
            set
            {
                _isMyCopyMap = value;
                DataUpdateWithParam(UPDATE_ISMYCOPYMAP, value);
            }
        }

        public void OnInvite(DungeonHangInviteMsg_8_53 msg)
        {
            // Each invite overwrites the previous one, so SendEnter can only target the latest
            // inviter.
            BeInvite = true;
            inviteId = msg.inviteId;
            inviteName = msg.inviteName;
        }
    }
}

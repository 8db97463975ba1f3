/*
 * Builds one flat record of a player for the friend and chat screens from any of six server or
 * local data shapes. dataType tags the kind of record: 1, 2 and 3 for PRelationInfo,
 * PRelationApply and PStranger data. The chat, nearby and ChatBasicInfoReqMsg_10_10 constructors
 * pick 1, 2 or 3 by looking the role id up in FriendMode. That lookup uses the friend list first,
 * then the apply list. Fields that the source does not carry get fixed defaults.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Friend
{
    public class TalkVo
    {
        public ulong roleId;
        public byte job;
        public ushort lvl;
        public bool isOnline;
        public byte vip;
        public uint intimate;
        public ulong fightpoint;
        public byte dataType;
        public string name = string.Empty;

        public TalkVo(PCustomDataType.PRelationInfo data)
        {
            dataType = 1;
            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            // The source stores online state as a number; any non-zero value counts as online.
            isOnline = data.isOnline == 0 ? false : true;
            vip = data.vip;
            intimate = data.intimate;
            fightpoint = data.fightpoint;
        }

        public TalkVo(PCustomDataType.PRelationApply data)
        {
            dataType = 2;
            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            // Apply records carry no online flag, so they are always shown as online, and intimacy
            // starts at 0.
            isOnline = true;
            vip = data.vip;
            intimate = 0;
            fightpoint = data.fightpoint;
        }

        public TalkVo(PCustomDataType.PStranger data)
        {
            dataType = 3;
            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            isOnline = data.isOnline;
            vip = data.vip;
            intimate = 0;
            fightpoint = data.fightPoint;
        }

        public TalkVo(Chat.ChatVo data)
        {
            // A role id found in both the friend list and the apply list gets dataType 1, because
            // the friend lookup is checked first.
            PCustomDataType.PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(data.senderId);
            if (info != null)
            {
                dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.senderId) != null)
            {
                dataType = 2;
            }
            else
            {
                dataType = 3;
            }
            roleId = data.senderId;
            name = data.senderName;
            job = data.senderJob;
            lvl = data.senderLvl;
            isOnline = true;
            vip = data.senderVip;
            // Intimacy and fight point are taken from the friend record when there is one, and are
            // 0 otherwise; chat data itself supplies neither value.
            intimate = (uint)(info == null ? 0 : info.intimate);
            fightpoint = (ulong)(info == null ? 0 : info.fightpoint);
        }

        public TalkVo(PCustomDataType.PRelationNear data)
        {
            PCustomDataType.PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (info != null)
            {
                dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                dataType = 2;
            }
            else
            {
                dataType = 3;
            }
            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            // Nearby entries are always marked online, but unlike the chat constructor the fight
            // point comes from the nearby data itself, not from the friend record.
            isOnline = true;
            vip = data.vip;
            intimate = (uint)(info == null ? 0 : info.intimate);
            fightpoint = data.fightpoint;
        }

        public TalkVo(Proto.ChatBasicInfoReqMsg_10_10 data)
        {
            PCustomDataType.PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (info != null)
            {
                dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                dataType = 2;
            }
            else
            {
                dataType = 3;
            }
            roleId = data.roleId;
            name = data.roleName;
            job = data.roleJob;
            lvl = data.roleLvl;
            // This constructor takes online state and fight point straight from the message and
            // only uses the friend record for intimacy.
            isOnline = data.isOnline;
            vip = data.roleVip;
            intimate = (uint)(info == null ? 0 : info.intimate);
            fightpoint = data.fightPoint;
        }

    }
}

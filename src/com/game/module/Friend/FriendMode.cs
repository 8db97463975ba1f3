/*
 * Holds the player's friend rows, the pending friend requests and the nearby-player search
 * results, each matched by roleId. UpdateFriends, UpdateAskList and UpdateSearch replace a whole
 * list. The other methods add, replace, edit in place or remove single rows. Every change ends
 * with DataUpdate and one of the codes below, so listeners re-read the lists after it. The request
 * list raises the same code as the friend list, so a listener cannot tell those two apart by code
 * alone.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// The friend list, the friend requests to answer and the last search result, filled by
    /// FriendControl. dataUpdated codes: 1 list changed, 4 friend removed, 6 search result,
    /// 10 a friend's details changed.
    /// </summary>
    public class FriendMode : BaseMode<FriendMode>
    {
        public const int UPDATE_LIST = 1;
        public const int UPDATE_DELETE = 4;
        public const int UPDATE_SEARCH = 6;
        public const int UPDATE_FRIEND_INFO = 10;

        public List<PRelationInfo> friendsList = new List<PRelationInfo>();
        public List<PRelationApply> askList = new List<PRelationApply>();
        public List<PRelationNear> searchResultList = new List<PRelationNear>();
        /// <summary>True once the server has sent the friend list.</summary>
        public bool IsFriendListInit;
        /// <summary>Shows every friend row at once instead of revealing them while scrolling.</summary>
        public bool DeleteFriendFlag;

        /// <summary>
        /// Each find method returns the first row with that roleId, or null when no row matches.
        /// </summary>
        public PRelationInfo findFriend(ulong roleId)
        {
            return friendsList.Find(f => f.roleId == roleId);
        }

        public PRelationApply findApplyList(ulong roleId)
        {
            return askList.Find(a => a.roleId == roleId);
        }

        public PRelationNear findSearchResult(ulong roleId)
        {
            return searchResultList.Find(r => r.roleId == roleId);
        }

        public void UpdateFriends(List<PRelationInfo> friends)
        {
            // The given list is kept by reference, not copied, so later edits made here also
            // change the caller's list object.
            friendsList = friends;
            IsFriendListInit = true;
            DataUpdate(UPDATE_LIST);
        }

        /// <summary>Adds a friend, or replaces the row of one already listed; an answered request goes.</summary>
        public void AddFriend(PRelationInfo info)
        {
            // Removing any row with the same roleId first keeps one row per friend. A friend who
            // is added again moves to the end of the list.
            friendsList.RemoveAll(f => f.roleId == info.roleId);
            friendsList.Add(info);
            // Dropping the request with the same roleId keeps a player from showing both as a
            // friend and as a request to answer.
            askList.RemoveAll(a => a.roleId == info.roleId);
            DataUpdate(UPDATE_LIST);
        }

        public void UpdateFriend(PRelationInfo info)
        {
            int i = friendsList.FindIndex(f => f.roleId == info.roleId);
            // A friend who is not already listed is ignored, and no update is raised for that
            // call.
            if (i >= 0)
            {
                friendsList[i] = info;
                DataUpdate(UPDATE_FRIEND_INFO);
            }
        }

        public void UpdateOnline(ulong roleId, uint isOnline)
        {
            PRelationInfo info = findFriend(roleId);
            if (info != null)
            {
                // The row is changed in place, so anything holding this same PRelationInfo object
                // sees the new value too.
                info.isOnline = isOnline;
                DataUpdate(UPDATE_FRIEND_INFO);
            }
        }

        public void UpdateLevel(ulong roleId, ushort lvl)
        {
            PRelationInfo info = findFriend(roleId);
            if (info != null)
            {
                info.lvl = lvl;
                DataUpdate(UPDATE_FRIEND_INFO);
            }
        }

        public void UpdateIntimate(ulong roleId, uint intimate)
        {
            PRelationInfo info = findFriend(roleId);
            if (info != null)
            {
                info.intimate = intimate;
                DataUpdate(UPDATE_FRIEND_INFO);
            }
        }

        public void RemoveFriend(ulong roleId)
        {
            friendsList.RemoveAll(f => f.roleId == roleId);
            // UPDATE_DELETE is raised even when no row had that roleId.
            DataUpdate(UPDATE_DELETE);
        }

        public void UpdateAskList(List<PRelationApply> applies)
        {
            askList = applies;
            DataUpdate(UPDATE_LIST);
        }

        public void AddAsk(PRelationApply apply)
        {
            // A repeated request from the same roleId replaces the old one and moves to the end of
            // the list.
            askList.RemoveAll(a => a.roleId == apply.roleId);
            askList.Add(apply);
            DataUpdate(UPDATE_LIST);
        }

        public void RemoveAsk(ulong roleId)
        {
            askList.RemoveAll(a => a.roleId == roleId);
            DataUpdate(UPDATE_LIST);
        }

        public void UpdateSearch(List<PRelationNear> nearRoles)
        {
            searchResultList = nearRoles;
            DataUpdate(UPDATE_SEARCH);
        }
    }
}
